/*
 * Emits particles on a Unity ParticleSystem and lets callers move single particles later, using
 * each particle's color as its identifier. Each Emit advances a counter, packs it into a Color32
 * and returns that color to the caller. SetParticlePosition queues a new position under that
 * color. Update applies every queued position to live particles with a matching color and then
 * clears the queue, so a particle's owner must resend its position each frame.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Rambo.Battle
{
    public class ProjectileParticleSystem : MonoBehaviour
    {
        private ParticleSystem _particleSystem;
        private uint _currentId;

        private Dictionary<Color32, Vector3> _particlePositions = new Dictionary<Color32, Vector3>();

        private void Awake()
        {
            _currentId = 0;
            // Uses the ParticleSystem from the component's particleSystem property; when that is
            // null only an error is logged.
            if (particleSystem != null)
            {
                _particleSystem = particleSystem;
            }
            else
            {
                Debug.LogError("ParticleSystem should be defined");
            }
        }

        public Color32 Emit(ParticleSystem.Particle particle)
        {
            UpdateCurrentUniqueId();
            // Any color set by the caller is overwritten with the id color.
            particle.color = UintToColor32(_currentId);
            _particleSystem.Emit(particle);
            return particle.color;
        }

        public Color32 Emit(Vector3 startPos, Vector3 velocity, float size, float lifetime)
        {
            UpdateCurrentUniqueId();
            Color32 c = UintToColor32(_currentId);
            _particleSystem.Emit(startPos, velocity, size, lifetime, c);
            return c;
        }

        private void UpdateCurrentUniqueId()
        {
            // Ids start at 1, and after uint.MaxValue the counter wraps to 0, so ids can repeat on
            // very long runs.
            if (_currentId < uint.MaxValue)
            {
                _currentId++;
            }
            else
            {
                _currentId = 0;
            }
        }

        private Color32 UintToColor32(uint id)
        {
            // Packs the 32 bits into channels as r = bits 16-23, g = bits 8-15, b = bits 0-7 and a
            // = bits 24-31; e.g. id 1 gives (0, 0, 1, 0).
            byte a = (byte)(id >> 24);
            byte b = (byte)(id >> 16);
            byte c = (byte)(id >> 8);
            byte d = (byte)(id);
            return new Color32(b, c, d, a);
        }

        /// <summary>
        /// Устанавливает новую позицию для частицы по её уникальному ID.
        /// </summary>
        public void SetParticlePosition(Color32 colorId, Vector3 position)
        {
            if (!_particlePositions.ContainsKey(colorId))
            {
                _particlePositions.Add(colorId, position);
            }
            else
            {
                _particlePositions[colorId] = position;
            }
        }

        private void Update()
        {
            if (_particlePositions.Count > 0)
            {
                // Live particles are copied out, the matching ones are repositioned, and the whole
                // set is written back.
                var particles = new ParticleSystem.Particle[_particleSystem.particleCount];
                _particleSystem.GetParticles(particles);
                for (int i = 0; i < particles.Length; i++)
                {
                    if (_particlePositions.ContainsKey(particles[i].color))
                    {
                        particles[i].position = _particlePositions[particles[i].color];
                    }
                }
                _particleSystem.SetParticles(particles, particles.Length);
                // Cleared every frame, so a particle is moved here only in frames where a new
                // position was queued for it.
                _particlePositions.Clear();
            }
        }
    }
}
