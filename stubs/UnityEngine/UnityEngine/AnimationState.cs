// Stand-in for Unity's UnityEngine.AnimationState: the state of one clip of a legacy Animation.
namespace UnityEngine
{
	public class AnimationState
	{
		public string name { get; internal set; }
		public float speed { get; set; } = 1f;
		public float length { get; set; } = 1f;
		public float time { get; set; }
		public float weight { get; set; }
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 1f; }
			set { time = value * length; }
		}
	}
}
