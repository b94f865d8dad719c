/*
 * Creates the native platform services through their factories (native dialogs, device info
 * provider and payment manager) and completes at once. Later tasks read these properties: the
 * debug charts, Mellano and GUI tasks use DeviceInfo, and the payments task takes PaymentManager.
 */
using Elravan.Common;
using Rambo.Configuration;
using Elravan.Native.DeviceInfo;
using Elravan.Native.Dialogs;
using Elravan.Payments;

namespace Rambo.Initialization.Tasks
{
	public class InitPluginsTask : ITask<ILoadingTask>, ILoadingTask
	{
		public InitPluginsTask() {}

		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }
		public int Priority { get; private set; }
		public int Weight { get { return 1; } }
		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "IPT"; } }

		public INativeDialogManager NativeDialogs { get; private set; }
		public IDeviceInfoProvider DeviceInfo { get; private set; }
		/// <summary>
		/// Only created here; InitPaymentsTask initializes it and subscribes to its purchase
		/// events.
		/// </summary>
		public PaymentManager PaymentManager { get; private set; }

		public void Start()
		{
			NativeDialogs = NativeDialogManagerFactory.Create();
			DeviceInfo = DeviceInfoProviderFactory.Create();
			PaymentManager = PaymentManager.Create();

			if (Complete != null)
			{
				Complete(this);
			}
		}

		public void Stop() {}
	}
}
