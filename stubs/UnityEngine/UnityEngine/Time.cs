// Stand-in for Unity's UnityEngine.Time: game time, advanced by the EngineLoop each frame.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Counts from when Time is first initialized, not from application start.
		/// </summary>
		private static readonly Stopwatch Clock = Stopwatch.StartNew();

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float realtimeSinceStartup
		{
			get { return (float)Clock.Elapsed.TotalSeconds; }
		}
	}
}
