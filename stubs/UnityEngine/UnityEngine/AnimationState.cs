// Stand-in for Unity's UnityEngine.AnimationState: the state of one clip of a legacy Animation.
namespace UnityEngine
{
	public class AnimationState
	{
		private float _speed = 1f;
		private float _time;
		private float _timeSetAt;
		private bool _enabled;

		public string name { get; internal set; }
		public float speed { get { return _speed; } set { time = time; _speed = value; } }
		public float length { get; set; } = 1f;
		/// <summary>While the state is enabled (playing), its time runs with its speed against Time.time.</summary>
		public float time
		{
			get { return _enabled ? _time + (Time.time - _timeSetAt) * _speed : _time; }
			set { _time = value; _timeSetAt = Time.time; }
		}
		public float weight { get; set; }
		public bool enabled { get { return _enabled; } set { time = time; _enabled = value; } }
		public WrapMode wrapMode { get; set; }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 1f; }
			set { time = value * length; }
		}
	}
}
