// Stand-in for Unity's UnityEngine.TouchScreenKeyboard: the host has no on-screen keyboard.
namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		public static bool visible
		{
			get { return false; }
		}
	}
}
