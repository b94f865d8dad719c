// Stand-in for Unity's UnityEngine.GUI (immediate-mode GUI, called from OnGUI): a button is clicked when the left button is released on it this frame.
namespace UnityEngine
{
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;

		/// <summary>True when the left mouse button is released inside the rect (GUI space: y down from the top).</summary>
		public static bool Button(Rect position, string text)
		{
			Vector3 mouse = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
		}

		public static void Label(Rect position, string text)
		{
		}
	}
}
