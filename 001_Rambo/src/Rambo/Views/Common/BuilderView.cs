using System;
using UnityEngine;

namespace Rambo.Views.Common
{
    /// <summary>
    /// A builder figure: walks from where it starts to the building it works on, and when the work
    /// ends walks back to the builders' base and waits there for the next job. With no base to go
    /// back to it is released and removed.
    /// </summary>
    public class BuilderView : MonoBehaviour
    {
        [SerializeField]
        private float _speed = 4f;

        private Transform _destination;

        /// <summary>
        /// The building the builder works on, or the base it waits at.
        /// </summary>
        public int MapItemId { get; private set; }

        public event Action<BuilderView> Released;

        /// <summary>
        /// A builder given no start place sets off from where it stands.
        /// </summary>
        public void StartWork(IMapItemView target, IMapItemView start)
        {
            MapItemId = target.ItemId;
            if (start != null)
            {
                transform.position = start.transform.position;
            }
            _destination = target.transform;
        }

        public void EndWork(IMapItemView buildersBase)
        {
            if (buildersBase == null)
            {
                if (Released != null)
                {
                    Released(this);
                }
                Destroy(gameObject);
                return;
            }
            MapItemId = buildersBase.ItemId;
            _destination = buildersBase.transform;
        }

        private void Update()
        {
            if (_destination == null)
            {
                return;
            }
            var target = _destination.position;
            var position = transform.position;
            if (target != position)
            {
                transform.LookAt(new Vector3(target.x, position.y, target.z));
                var step = _speed * Time.deltaTime;
                var distance = Vector3.Distance(position, target);
                transform.position = distance <= step ? target : position + (target - position) * (step / distance);
            }
        }
    }
}
