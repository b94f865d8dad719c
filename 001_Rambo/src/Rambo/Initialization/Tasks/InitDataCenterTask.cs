/*
 * Builds the DataCenter from the shared logic of InitSharedLogicTask and the GUI manager, then
 * reports completion at once. The GUI, global map view and Open Graph tasks read the DataCenter
 * property afterwards, so this must run after the shared logic task and before them.
 */
using Elravan.Common;
using Rambo.Gui;
using Rambo.Initialization;

namespace Rambo.Initialization.Tasks
{
	public class InitDataCenterTask: ITask<ILoadingTask>, ILoadingTask
	{
		private readonly InitSharedLogicTask _sharedLogic;
		private readonly GuiManager _guiManager;

		public InitDataCenterTask(InitSharedLogicTask sharedLogic, GuiManager guiManager)
		{
			_sharedLogic = sharedLogic;
			_guiManager = guiManager;
		}

		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }
		public int Priority { get; private set; }
		public int Weight { get { return 0; } }
		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "IDC"; } }

		/// <summary>
		/// Null until Start runs; dependent tasks may read it only after this task has completed.
		/// </summary>
		public DataCenter DataCenter { get; private set; }

		public void Start()
		{
			DataCenter = new DataCenter(_sharedLogic.Logic, _guiManager);
			if (Complete != null)
			{
				Complete(this);
			}
		}

		public void Stop() {}
	}
}
