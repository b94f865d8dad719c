/*
 * When debug info is enabled in Config, creates one persistent "DebugInfo" GameObject with a
 * Charts component, fed by the device info from InitPluginsTask and the FPS meter. It then
 * completes at once, whether or not anything was created.
 */
using Elravan.Common;
using Rambo.Configuration;
using Rambo.Initialization.Tasks;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
	public class InitDebugChartsTask : ITask<ILoadingTask>, ILoadingTask
	{
		private readonly InitPluginsTask _initPluginsTask;
		private readonly FpsMeter _fpsMeter;

		/// <summary>
		/// Static, so the overlay is built only once per process: a later instance of this task
		/// finds it already set and skips creation.
		/// </summary>
		private static Charts _charts;

		public InitDebugChartsTask(InitPluginsTask initPluginsTask, FpsMeter fpsMeter)
		{
			_initPluginsTask = initPluginsTask;
			_fpsMeter = fpsMeter;
		}

		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }
		public string ErrorCode { get { return "IDEC"; } }
		public int Priority { get; private set; }
		public int Weight { get { return 0; } }
		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }

		public void Start()
		{
			if (Config.Instance.ShowDebugInfo && _charts == null)
			{
				var debugState = new GameObject("DebugInfo");
				_charts = debugState.AddComponent<Charts>();
				_charts.Setup(_initPluginsTask.DeviceInfo, _fpsMeter);
				// Keeps the debug object alive across scene loads, so the static reference keeps
				// pointing at a live object.
				Object.DontDestroyOnLoad(debugState);
			}

			if (Complete != null)
			{
				Complete(this);
			}
		}

		public void Stop() {}
	}
}
