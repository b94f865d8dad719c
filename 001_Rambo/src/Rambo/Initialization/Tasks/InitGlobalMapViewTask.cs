/*
 * Initializes the DataCenter's global map view on the given GameObject and completes only when the
 * view raises Initialized. Unlike most tasks here, completion can therefore come after Start has
 * returned.
 */
using Elravan.Common;
using Rambo.Initialization;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
	public class InitGlobalMapViewTask : ITask<ILoadingTask>, ILoadingTask
	{
		private readonly InitDataCenterTask _initDataCenterTask;
		private readonly GameObject _globalMap;

		public InitGlobalMapViewTask(InitDataCenterTask initDataCenterTask, GameObject globalMap)
		{
			this._globalMap = globalMap;
			_initDataCenterTask = initDataCenterTask;
		}

		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }
		public int Priority { get; private set; }
		public int Weight { get { return 10; } }
		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "GMV"; } }

		public void Start()
		{
			// The handler is subscribed before Init is called, so completion is still seen if Init
			// raises Initialized synchronously.
			_initDataCenterTask.DataCenter.GlobalMapView.Initialized += OnViewInitialized;
			_initDataCenterTask.DataCenter.GlobalMapView.Init(_globalMap);
		}

		private void OnViewInitialized()
		{
			// Unsubscribing first means a later Initialized event cannot complete the task a
			// second time.
			_initDataCenterTask.DataCenter.GlobalMapView.Initialized -= OnViewInitialized;

			if (Complete != null)
			{
				Complete(this);
			}
		}

		public void Stop() {}
	}
}
