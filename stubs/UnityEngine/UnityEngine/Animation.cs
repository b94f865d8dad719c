// Stand-in for Unity's UnityEngine.Animation: legacy clips by name, played against game time; nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		private readonly Dictionary<string, AnimationClip> _clips = new Dictionary<string, AnimationClip>();

		private AnimationState _playing;

		public WrapMode wrapMode { get; set; }
		public bool playAutomatically { get; set; } = true;
		// Serialized as in Unity, so a blank prefab's animation has a (blank) clip to play.
		[SerializeField] private AnimationClip m_Clip;

		public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; } }

		public AnimationState this[string name]
		{
			get
			{
				if (!_states.TryGetValue(name, out AnimationState state))
				{
					state = new AnimationState { name = name, wrapMode = wrapMode };
					_states[name] = state;
				}
				return state;
			}
		}

		/// <summary>True while a clip plays; a clip played Once stops (rewound) when its time reaches its length, or 0 played backwards.</summary>
		public bool isPlaying
		{
			get
			{
				if (_playing == null)
				{
					return false;
				}
				WrapMode mode = _playing.wrapMode != WrapMode.Default ? _playing.wrapMode : wrapMode;
				if ((mode == WrapMode.Once || mode == WrapMode.Default) && (_playing.speed < 0f ? _playing.time <= 0f : _playing.time >= _playing.length))
				{
					Stop();
					return false;
				}
				return true;
			}
		}

		public AnimationClip GetClip(string name)
		{
			AnimationClip clip;
			return _clips.TryGetValue(name, out clip) ? clip : null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			_clips[newName] = clip;
			this[newName].length = clip == null ? 0f : clip.length;
		}

		public bool IsPlaying(string name)
		{
			return isPlaying && _playing.name == name;
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		/// <summary>Plays on from the state's time, as Unity does; another clip playing is stopped.</summary>
		public bool Play(string animation)
		{
			if (!isPlaying || _playing != this[animation])
			{
				Stop();
			}
			_playing = this[animation];
			_playing.enabled = true;
			return true;
		}

		public void CrossFade(string animation, float fadeLength = 0.3f)
		{
			Play(animation);
		}

		/// <summary>Stops the clip playing and rewinds it, as Unity does.</summary>
		public void Stop()
		{
			if (_playing != null)
			{
				_playing.enabled = false;
				_playing.time = 0f;
				_playing = null;
			}
		}

		public void Stop(string name)
		{
			if (_playing != null && _playing.name == name)
			{
				Stop();
			}
		}

		public IEnumerator GetEnumerator()
		{
			return _states.Values.GetEnumerator();
		}
	}
}
