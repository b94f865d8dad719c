// Stand-in for Unity's UnityEngine.QualitySettings.
namespace UnityEngine
{
	public static class QualitySettings
	{
		/// <summary>
		/// Starts at 2, not at a project's default level.
		/// </summary>
		private static int _level = 2;

		public static int GetQualityLevel()
		{
			return _level;
		}

		public static void SetQualityLevel(int index)
		{
			_level = index;
		}
	}
}
