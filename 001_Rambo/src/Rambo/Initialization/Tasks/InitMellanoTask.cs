/*
 * Configures MellanoStats with device info and starts its initialization without a user id, then
 * completes at once without waiting. When MellanoStats later signals InitDone, a one-time
 * session-start event carrying the client version is sent.
 */
using Elravan.Common;
using Elravan.Native.DeviceInfo;
using Rambo.Configuration;
using Rambo.Mellano;
using Rambo.Mellano.Events;

namespace Rambo.Initialization.Tasks
{
	public class InitMellanoTask: ITask<ILoadingTask>, ILoadingTask
	{
		private readonly InitPluginsTask _initPluginsTask;

		public InitMellanoTask(InitPluginsTask initPluginsTask)
		{
			_initPluginsTask = initPluginsTask;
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
			// If there is no plugins task, Setup receives null device info instead of this line
			// failing.
			MellanoStats.Setup(_initPluginsTask == null ? null : _initPluginsTask.DeviceInfo);
			MellanoStats.InitDone += SendMellanoInitEvent;
			MellanoStats.InitWithUserId(null);

			if (Complete != null)
			{
				Complete(this);
			}
		}

		private void SendMellanoInitEvent()
		{
			// Unsubscribing at once means the session event goes out only once, even if InitDone
			// fires again.
			MellanoStats.InitDone -= SendMellanoInitEvent;

			TrackEventRequest evt;
			if (MellanoStats.IsFirstSession)
			{
				evt = MellanoStats.CreateEvent<SessionFirstInitEvent>(true);
			}
			else
			{
				evt = MellanoStats.CreateEvent<SessionInitEvent>(true);
			}

			evt.ClientVersion = Config.Instance.Version;

			MellanoStats.SendEvent(evt, null);
		}

		public void Stop()
		{
			// Removes the handler in case the task is stopped before InitDone has fired.
			MellanoStats.InitDone -= SendMellanoInitEvent;
		}
	}
}
