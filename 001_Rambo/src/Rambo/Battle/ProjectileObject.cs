/*
 * Moves a projectile from start to end over the flight time, either in a straight line or along a
 * parabola through a raised midpoint, and can drag a single tail particle along with it. Init
 * derives direction, distance and speed, and Launch resets progress and prepares the arc and tail.
 * Update places the object each frame from the elapsed time and pushes the same position to
 * ProjectileParticleSystem under the tail particle's color id.
 */
using Assets.Rambo.Utils;
using EditorShared;
using UnityEngine;

namespace Rambo.Battle
{
    public class ProjectileObject : ProjectileBase
    {
        [SerializeField]
        private ConditionalFloat _parabolicHeight = null;

        [SerializeField]
        private ConditionalFloat _tailSize = null;

        /// <summary>
        /// Units per second, used only to look one frame ahead along the arc.
        /// </summary>
        private float _speed;

        private float _curDistance;
        private float _maxDistance;
        private Vector4 _parabolicAbc;
        private Vector3 _dir;

        private bool _done;

        /// <summary>
        /// Color returned by ProjectileParticleSystem.Emit; it identifies the tail particle when
        /// its position is updated.
        /// </summary>
        private Color32 _uniqueParticleColor;

        public override void Init(Vector3 startPos, Vector3 endPos, int hitDelay)
        {
            base.Init(startPos, endPos, hitDelay);
            _dir = (endPos - _startPos).normalized;
            _maxDistance = (endPos - _startPos).magnitude;
            // hitDelay is still in milliseconds here, hence the factor 1000: a distance of 10 over
            // 500 ms gives 20 units per second.
            _speed = 1000f * _maxDistance / hitDelay;
        }

        public override void Launch()
        {
            base.Launch();

            _curDistance = 0;
            _done = false;
            if (_parabolicHeight.Condition)
            {
                Vector3 halfPos = _startPos + _dir * (_maxDistance / 2f);
                // The apex is lifted by a fraction of the whole distance, e.g. a distance of 10
                // and a Value of 0.3 put the midpoint 3 units above the straight line.
                halfPos.y += _maxDistance * _parabolicHeight.Value;
                _parabolicAbc = ParabolicUtils.GetParabolicAbc(_startPos, halfPos, _endPos);
            }

            if (_tailSize.Condition)
            {
                // One particle lives exactly as long as the flight; Emit replaces its white color
                // with the unique id color.
                var particle = new ParticleSystem.Particle
                {
                    startLifetime = _hitDelay,
                    lifetime = _hitDelay,
                    size = _tailSize.Value,
                    position = _startPos,
                    velocity = Vector3.zero,
                    color = Color.white,
                };

                if (_particleSystem != null)
                {
                    _uniqueParticleColor = _particleSystem.Emit(particle);
                }
                else
                {
                    Debug.LogError("Particle system is undefined. Invoke SetParticles() before.");
                }
            }

            transform.forward = _dir;
        }

        // Нагоняет снаряд цели.
        public void Update()
        {
            if (_done || !_launched)
            {
                return;
            }

            // Progress is elapsed time over flight time, e.g. 0.25 s into a 0.5 s flight gives
            // 0.5, which is 5 units of a 10-unit path; it is clamped to 1 so the last frame lands
            // exactly on the end point.
            float unit = (Time.time - _shotTime) / _hitDelay;
            _done = unit >= 1;
            unit = !_done ? unit : 1;
            _curDistance = unit * _maxDistance;

            Vector3 pos, nextPos = Vector3.zero;
            if (_parabolicHeight.Condition)
            {
                pos = ParabolicUtils.GetParabolicPosByLength(_startPos, _endPos, _parabolicAbc, _curDistance);
                // A second point, one smoothed frame further along, is sampled only to turn the
                // projectile along the curve's tangent.
                nextPos = ParabolicUtils.GetParabolicPosByLength(_startPos, _endPos, _parabolicAbc, _curDistance + Time.smoothDeltaTime * _speed);
                transform.forward = (nextPos - pos).normalized;
            }
            else
            {
                pos = _startPos + _dir * _curDistance;
            }

            transform.position = pos;

            if (_particleSystem != null && _tailSize.Condition)
            {
                // Positions are only queued by color here; the particle system applies them in its
                // own Update.
                _particleSystem.SetParticlePosition(_uniqueParticleColor, transform.position);
            }

            // The end position is set before destruction, so a projectile that is not reused still
            // reaches the target; a reused one stays there until it is launched again.
            if (_done && !Reuse)
            {
                Destroy(gameObject);
            }
        }
    }
}
