using System;
using System.Collections.Generic;
using Rambo.Fx;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Views.Common
{
    /// <summary>
    /// Effects of a resource carrier (a transport, a pickup), one per resource it carries: each
    /// resource has its own effect point, and each effect type its prefab. The effects go through
    /// the location's EffectsController, set once the carrier is placed.
    /// </summary>
    public class ResourceEffectsController : MonoBehaviour
    {
        [Serializable]
        private class ResourcePoint : IEffectDataProvider
        {
            public string Resource;
            public Transform Point;

            [NonSerialized]
            public ResourceEffectsController Owner;

            public string GetPrefabName(EffectType type)
            {
                return Owner.GetPrefabName(type);
            }

            public Transform GetParent(EffectType type)
            {
                return Point != null ? Point : Owner.transform;
            }
        }

        [Serializable]
        private class EffectPrefab
        {
            public EffectType Type;
            public string PrefabName;
        }

        [SerializeField]
        private ResourcePoint[] _points = new ResourcePoint[0];
        [SerializeField]
        private EffectPrefab[] _prefabs = new EffectPrefab[0];

        private EffectsController _fxController;

        /// <summary>
        /// Fills the "+amount" label of a collected resource that flies to the interface.
        /// </summary>
        public static void PlayGrabResourceGuiEffect(GameObject effect, string resourceType, int amount)
        {
            var guiEffect = effect.GetComponentInChildren<GrabResourceGuiEffect>(true);
            if (guiEffect != null)
            {
                guiEffect.Init(resourceType, "+" + amount);
            }
        }

        public void SetFxController(EffectsController fxController)
        {
            _fxController = fxController;
        }

        /// <summary>
        /// One effect of the type at the point of each resource; the callback gets each effect once
        /// it is loaded. Nothing happens before the carrier is given its EffectsController.
        /// </summary>
        public void CreateEffect(EffectType type, IEnumerable<string> resourceTypes, Action<GameObject> callback = null)
        {
            if (_fxController == null || resourceTypes == null)
            {
                return;
            }
            foreach (var resource in resourceTypes)
            {
                _fxController.CreateEffect(GetPoint(resource), type, callback);
            }
        }

        public void DestroyEffect(EffectType type, IEnumerable<string> resourceTypes)
        {
            if (_fxController == null || resourceTypes == null)
            {
                return;
            }
            foreach (var resource in resourceTypes)
            {
                var point = GetPoint(resource);
                _fxController.DestroyEffect(point.GetParent(type), type);
            }
        }

        private string GetPrefabName(EffectType type)
        {
            foreach (var prefab in _prefabs)
            {
                if (prefab.Type == type)
                {
                    return prefab.PrefabName;
                }
            }
            return null;
        }

        /// <summary>
        /// A resource without a point of its own uses the carrier itself.
        /// </summary>
        private ResourcePoint GetPoint(string resource)
        {
            foreach (var point in _points)
            {
                if (point.Resource == resource)
                {
                    point.Owner = this;
                    return point;
                }
            }
            return new ResourcePoint { Resource = resource, Owner = this };
        }

        private void OnDestroy()
        {
            if (_fxController == null)
            {
                return;
            }
            foreach (var point in _points)
            {
                point.Owner = this;
                foreach (var prefab in _prefabs)
                {
                    _fxController.DestroyEffect(point.GetParent(prefab.Type), prefab.Type);
                }
            }
        }
    }
}
