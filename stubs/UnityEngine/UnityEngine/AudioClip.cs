// Stand-in for Unity's UnityEngine.AudioClip: sound data; nothing is decoded, a clip keeps the length set on it.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}
}
