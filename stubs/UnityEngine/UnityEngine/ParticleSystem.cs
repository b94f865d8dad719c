// Stand-in for Unity's UnityEngine.ParticleSystem: keeps the particles set on it; nothing is simulated or drawn.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public float lifetime { get; set; }
			public float startLifetime { get; set; }
			public float size { get; set; }
			public float rotation { get; set; }
			public Color32 color { get; set; }
			public uint randomSeed { get; set; }
		}

		private Particle[] _particles = new Particle[0];
		private bool _playing;
		private bool _paused;

		public bool enableEmission { get; set; } = true;
		public bool loop { get; set; } = true;
		public float duration { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public float startLifetime { get; set; } = 5f;
		public Color startColor { get; set; } = Color.white;

		public bool isPlaying { get { return _playing && !_paused; } }
		public int particleCount { get { return _particles.Length; } }

		/// <summary>
		/// withChildren is ignored by Play, Stop, Pause and Clear, unlike Unity, which applies them
		/// to child systems.
		/// </summary>
		public void Play(bool withChildren = true)
		{
			_playing = true;
			_paused = false;
		}

		public void Stop(bool withChildren = true)
		{
			_playing = false;
			_paused = false;
		}

		public void Pause(bool withChildren = true)
		{
			_paused = true;
		}

		public void Clear(bool withChildren = true)
		{
			_particles = new Particle[0];
		}

		public void Emit(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Emit(new Particle { position = transform.position, size = startSize, lifetime = startLifetime, startLifetime = startLifetime, color = startColor });
			}
		}

		public void Emit(Particle particle)
		{
			// Emitted particles never age or die, because nothing is simulated.
			Array.Resize(ref _particles, _particles.Length + 1);
			_particles[_particles.Length - 1] = particle;
		}

		public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color32 color)
		{
			Emit(new Particle { position = position, velocity = velocity, size = size, lifetime = lifetime, startLifetime = lifetime, color = color });
		}

		public int GetParticles(Particle[] particles)
		{
			int count = Math.Min(particles.Length, _particles.Length);
			Array.Copy(_particles, particles, count);
			return count;
		}

		public void SetParticles(Particle[] particles, int size)
		{
			_particles = new Particle[size];
			Array.Copy(particles, _particles, size);
		}
	}
}
