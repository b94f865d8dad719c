/*
 * Configures the shared web request factory from Config: first the loader type, cache provider and
 * log callback, then the optional proxy URL and timeouts. Finally it moves the uncaught-exception
 * pause flag into its cached copy and tries to log a pending crash report, then completes.
 */
using Elravan.Network.WebRequestBridge;
using Elravan.Utils;
using Elravan.Common;
using Rambo.Configuration;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
	public class InitNetworkTask : ITask<ILoadingTask>, ILoadingTask
	{
		public InitNetworkTask() {}

		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }
		public int Priority { get; private set; }
		public int Weight { get { return 0; } }
		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "INT"; } }

		public void Start()
		{
			WebRequestFactory.Init(Config.Instance.NetworkLoaderType, new CacheProvider(), GameStateManager.OnLogCallback);
			// Only a non-empty configured URL replaces the factory's ProxiUrl.
			if (!string.IsNullOrEmpty(Config.Instance.ProxyUrl))
			{
				WebRequestFactory.ProxiUrl = Config.Instance.ProxyUrl;
			}

			WebRequestFactory.UseProxy = true;

			// A timeout of zero or below keeps whatever value the factory already has; only
			// positive values override it.
			if (Config.Instance.RequestTimeout > 0)
			{
				WebRequestFactory.RequestTimeout = Config.Instance.RequestTimeout;
			}

			if (Config.Instance.BundleRequestTimeout > 0)
			{
				WebRequestFactory.BundleRequestTimeout = Config.Instance.BundleRequestTimeout;
			}

			// Сохраним значение PausedBeforeExit для корректного логирования в случае, если пользовать откроет лаунчер через паузу
			UncaughtExceptionManager.PausedBeforeExitCached = UncaughtExceptionManager.PausedBeforeExit;
			// The copy above has to be taken before this reset; after it, the previous value
			// exists only in PausedBeforeExitCached.
			UncaughtExceptionManager.PausedBeforeExit = false;

			UncaughtExceptionManager.TryLogCrashReport();

			if (Complete != null)
			{
				Complete(this);
			}
		}

		public void Stop() {}
	}
}
