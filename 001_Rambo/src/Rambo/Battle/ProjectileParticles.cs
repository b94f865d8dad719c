/*
 * Draws a projectile as one free-flying particle. It is emitted at the start with a speed that
 * covers the distance in the flight time, e.g. 6 units over 0.5 s gives 12, and its lifetime
 * equals that time, so it expires on arrival with no further updates.
 */
using UnityEngine;

namespace Rambo.Battle
{
    public class ProjectileParticles : ProjectileBase
    {
        [SerializeField]
        private float _size = 0.17f;

        public override void Launch()
        {
            base.Launch();
            Vector3 velocity, dir = _endPos - _startPos;
            dir = dir.normalized;
            float speed = (_endPos - _startPos).magnitude / _hitDelay;
            velocity = dir * speed;

            if (_particleSystem != null)
            {
                _particleSystem.Emit(_startPos, velocity, _size, _hitDelay);
            }
            else
            {
                Debug.LogError("ProjectileParticles on GameObject : " + name + " hasn't got particleSystem");
            }
        }
    }
}
