/*
 * Groups scene objects under one lazily created root per GoType, exposed through a static
 * instance. The instance is set in Start and cleared in OnDestroy, so it is null before Start has
 * run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rambo
{
    public class GameObjectManager : MonoBehaviour
    {
        private Dictionary<GoType, Transform> _parents = new Dictionary<GoType, Transform>();

        public static GameObjectManager Instance { get; private set; }

        void Start()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            _parents.Clear();
            Instance = null;
        }

        public void MoveToParent(GoType goType, Transform obj)
        {
            // The first request for a type creates a root at the world origin named after the
            // type; later requests reuse it.
            if (_parents.ContainsKey(goType))
            {
                obj.SetParent(_parents[goType]);
            }
            else
            {
                var go = new GameObject(goType.ToString());
                go.transform.position = Vector3.zero;
                _parents.Add(goType, go.transform);
                obj.SetParent(_parents[goType]);
            }
        }

        /// <summary>
        /// Returns null, and SetEnabled does nothing, for a type that has never been used with
        /// MoveToParent.
        /// </summary>
        public Transform GetParent(GoType goType)
        {
            if (_parents.ContainsKey(goType))
            {
                return _parents[goType];
            }
            return null;
        }

        public void SetEnabled(GoType goType, bool enabled)
        {
            if (_parents.ContainsKey(goType))
            {
                _parents[goType].gameObject.SetActive(enabled);
            }
        }
    }
}
