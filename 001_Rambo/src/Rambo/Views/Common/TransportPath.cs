/*
 * Holds a transport route as serialized marker objects and a departure direction; PickupsPath is
 * the concrete route looked up for pickups.
 */
using System;
using Rambo.Views.Behaviours;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Rambo.Views.Common
{
    public abstract class TransportPath : MonoBehaviour
    {
        [SerializeField]
        private GizmoCube[] _path;
        [SerializeField]
        private Vector3 _departureDirection;

        #region Public

        /// <summary>
        /// Returns the markers' local positions in marker order, one per marker.
        /// </summary>
        public virtual Vector3[] GetPath()
        {
            Vector3[] result = new Vector3[_path.Length];

            for (int i = 0; i < _path.Length; i++)
                result[i] = _path[i].transform.localPosition;

            return result;
        }

        public virtual Vector3 DepartureDirection
        {
            get { return _departureDirection; }
        }

        #endregion
    }

    public class PickupsPath : TransportPath{}

    public class Transport : MonoBehaviour
    {
    }
}
