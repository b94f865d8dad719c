// Stand-in for Unity's UnityEngine.AnimationClip: a named clip with a length; nothing moves.
namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}
}
