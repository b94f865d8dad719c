/*
 * Wires up the GUI layer. It initializes the GuiManager it was given with a factory over the
 * shared resource storage and a GUI map, then hands it the outputs of six other loading tasks:
 * data center, shared logic, payments, player info, auth and device info. Last, it initializes the
 * dynamic canvas with the DataCenter. Each of those tasks must have completed before Start,
 * because their properties are read directly.
 */
using Elravan.Common;
using Elravan.Gui;
using Elravan.Native.DeviceInfo;
using Elravan.Payments;
using Elravan.Social;
using Rambo.Configuration;
using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Social;

namespace Rambo.Initialization.Tasks
{
	public class InitGuiTask : ITask<ILoadingTask>, ILoadingTask
	{
		private readonly InitSharedLogicTask _logicTask;
		private readonly InitDataCenterTask _dataTask;
		private readonly InitPaymentsTask _paymentsTask;
		private readonly InitPlayerInfoTask _playerInfoTask;
		private readonly AuthTask _authTask;
		private readonly InitPluginsTask _pluginsTask;

		public InitGuiTask(GuiManager guiManager, InitDataCenterTask dataTask, InitSharedLogicTask logicTask, InitPaymentsTask paymentsTask, InitPlayerInfoTask playerInfoTask, AuthTask authTask, InitPluginsTask pluginsTask)
		{
			GuiManager = guiManager;

			_dataTask = dataTask;
			_logicTask = logicTask;
			_paymentsTask = paymentsTask;
			_playerInfoTask = playerInfoTask;
			_authTask = authTask;
			_pluginsTask = pluginsTask;
		}

		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }
		public int Priority { get; private set; }
		public int Weight { get { return 0; } }
		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "IGT"; } }

		/// <summary>
		/// Assigned in the constructor rather than in Start, so it holds the manager even before
		/// this task runs.
		/// </summary>
		public GuiManager GuiManager { get; private set; }

		public void Start()
		{
			GuiManager.Init(new GuiFactory(Elravan.Resources.ResourceStorage.Instance, new GuiMap()));
			GuiManager.SetEnvironment(_dataTask.DataCenter, _logicTask.Logic, _paymentsTask.PaymentManager, _playerInfoTask.PlayerInfoManager, _authTask.AuthManager, _pluginsTask.DeviceInfo);

			DynamicCanvas.Instance.Init(_dataTask.DataCenter);

			if (Complete != null)
			{
				Complete(this);
			}
		}

		public void Stop() {}
	}
}
