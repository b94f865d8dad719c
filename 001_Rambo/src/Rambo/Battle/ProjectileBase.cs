/*
 * Holds the flight state shared by projectile behaviours. Init stores the start, end and flight
 * time, Launch marks the projectile as flying from the current Time.time, and subclasses read
 * these fields to move the object or emit particles. Launch must follow Init, and SetParticles
 * attaches the particle system that subclasses draw through.
 */
using UnityEngine;

namespace Rambo.Battle
{
    public class ProjectileBase : MonoBehaviour
    {
        /// <summary>
        /// When false, ProjectileObject destroys its GameObject once the flight ends.
        /// </summary>
        [SerializeField]
        private bool _reuse = false;
        public bool Reuse { get { return _reuse; } }

        protected Vector3 _startPos;
        protected Vector3 _endPos;
        protected float _hitDelay;
        protected bool _inited = false;
        protected bool _launched = false;
        protected float _shotTime;

        protected ProjectileParticleSystem _particleSystem;

        public void SetParticles(ProjectileParticleSystem particleSystem)
        {
            _particleSystem = particleSystem;
        }

        /// <summary>
        /// Перезапуск снаряда.
        /// </summary>
        /// <param name="startPos">Старт перелёта снаряда.</param>
        /// <param name="endPos">Конец перелёта снаряда.</param>
        /// <param name="hitDelay">Время перелёта.</param>
        public virtual void Init(Vector3 startPos, Vector3 endPos, int hitDelay)
        {
            _startPos = startPos;
            _endPos = endPos;
            // hitDelay arrives in milliseconds and is stored in seconds, e.g. 750 becomes 0.75.
            _hitDelay = hitDelay / 1000f;
            _inited = true;
        }

        /// <summary>
        /// Запуск снаряда.
        /// </summary>
        public virtual void Launch()
        {
            // Without Init the positions and flight time are unset, so the launch is refused and
            // _launched stays false.
            if (!_inited)
            {
                Debug.LogWarning("Call ProjectileBase Launch before Init");
                return;
            }
            _launched = true;
            _shotTime = Time.time;
        }

        private void OnDestroy()
        {
            _particleSystem = null;
        }
    }
}
