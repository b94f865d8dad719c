/*
 * Calls LocationChangeEvent.InitFpsMeter and completes right away; the task takes no inputs and
 * keeps no state.
 */
using Elravan.Common;
using Rambo.Mellano.Events;

namespace Rambo.Initialization.Tasks
{
	public class InitLocationFpsMeterTask : ITask<ILoadingTask>, ILoadingTask
	{
		public InitLocationFpsMeterTask() { }

		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }
		public string ErrorCode { get { return "ILFMT"; } }
		public int Priority { get; private set; }
		public int Weight { get { return 0; } }
		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }

		public void Start()
		{
			LocationChangeEvent.InitFpsMeter();

			if (Complete != null)
			{
				Complete(this);
			}
		}

		public void Stop() {}
	}
}
