// Stand-in for Unity's UnityEngine.GUILayout: laid out top to bottom from the screen's corner, as buttons 20 pixels high.
namespace UnityEngine
{
	public static class GUILayout
	{
		private static float _y;

		internal static void BeginFrame()
		{
			_y = 0f;
		}

		public static void Space(float pixels)
		{
			_y += pixels;
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			var rect = new Rect(0f, _y, Screen.width, 20f);
			_y += rect.height;
			return GUI.Button(rect, text);
		}

		public static GUILayoutOption MinWidth(float minWidth)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption MinHeight(float minHeight)
		{
			return new GUILayoutOption();
		}
	}
}
