// Stand-in for Unity's UnityEngine.Screen: a fixed screen of the host.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get; set; } = 160f;
	}
}
