/*
 * Sets up Facebook Open Graph with a fixed app name, an app link and the assets URI provider from
 * LoadAssetsManifestTask. It then starts an event dispatcher built from the shared logic and the
 * DataCenter, and completes immediately. The shared logic, data center and assets manifest tasks
 * therefore have to finish first.
 */
using Elravan.Common;
using Rambo.Common;
using Rambo.Initialization;
using Rambo.Social;

namespace Rambo.Initialization.Tasks
{
	public class InitFacebookOpenGraphTask : ITask<ILoadingTask>, ILoadingTask
	{
		private readonly InitSharedLogicTask _initSharedLogicTask;
		private readonly InitDataCenterTask _initDataCenterTask;
		private readonly LoadAssetsManifestTask _loadAssetsManifestTask;

		public InitFacebookOpenGraphTask(InitSharedLogicTask initSharedLogicTask, InitDataCenterTask initDataCenterTask, LoadAssetsManifestTask loadAssetsManifestTask)
		{
			_initSharedLogicTask = initSharedLogicTask;
			_initDataCenterTask = initDataCenterTask;
			_loadAssetsManifestTask = loadAssetsManifestTask;
		}

		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }
		public int Priority { get; private set; }
		public int Weight { get { return 0; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get; private set; }
		public float Progress { get; private set; }
		public string LoadingText { get; private set; }

		public void Start()
		{
			FacebookOpenGraph.Init("army-of-heroes", "https://fb.me/APP_LINK_ID", _loadAssetsManifestTask.AssetsUriProvider);
			var openGraphEventDispatcher = new OpenGraphEventDispatcher(_initSharedLogicTask.Logic, _initDataCenterTask.DataCenter);
			// The dispatcher lives only in this local variable, and this task keeps no reference
			// to it after Init, so Stop has nothing to release.
			openGraphEventDispatcher.Init();

			if (Complete != null)
			{
				Complete(this);
			}
		}

		public void Stop() {}
	}
}
