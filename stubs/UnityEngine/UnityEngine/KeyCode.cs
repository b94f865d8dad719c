// Stand-in for Unity's UnityEngine.KeyCode: the keys the code asks for (Escape is Android's back button).
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}
}
