/*
 * Creates a PlayerInfoManager, initializes it with the shared logic from InitSharedLogicTask, and
 * completes at once. InitGuiTask reads the PlayerInfoManager property later, so this task must
 * finish first.
 */
using Elravan.Common;
using Rambo.Social;

namespace Rambo.Initialization.Tasks
{
	public class InitPlayerInfoTask : ITask<ILoadingTask>, ILoadingTask
	{
		private readonly InitSharedLogicTask _initSharedLogicTask;

		public InitPlayerInfoTask(InitSharedLogicTask initSharedLogicTask)
		{
			_initSharedLogicTask = initSharedLogicTask;
		}

		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }
		public int Priority { get; private set; }
		public int Weight { get { return 0; } }
		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "IPI"; } }

		/// <summary>
		/// Null until Start runs.
		/// </summary>
		public PlayerInfoManager PlayerInfoManager { get; private set; }

		public void Start()
		{
			PlayerInfoManager = new PlayerInfoManager();
			PlayerInfoManager.Init(_initSharedLogicTask.Logic);

			if (Complete != null)
			{
				Complete(this);
			}
		}

		public void Stop() {}
	}
}
