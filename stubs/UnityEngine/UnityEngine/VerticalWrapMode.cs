// Stand-in for Unity's UnityEngine.VerticalWrapMode.
namespace UnityEngine
{
	public enum VerticalWrapMode
	{
		Truncate,
		Overflow
	}
}
