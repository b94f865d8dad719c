/*
 * Passes campaign and source values saved in PlayerPrefs to the shared logic as tracking ids, then
 * completes synchronously. Each key is deleted as soon as it is read, so a stored value is sent at
 * most once.
 */
using Elravan.Common;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
	public class InitAdvertisingIds : ITask<ILoadingTask>, ILoadingTask
	{
		private readonly InitSharedLogicTask _sharedLogicTask;

		public InitAdvertisingIds(InitSharedLogicTask sharedLogicTask)
		{
			_sharedLogicTask = sharedLogicTask;
		}

		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }

		public int Priority { get; protected set; }
		public int Weight { get { return 1; } }

		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "IAI"; } }

		public void Start()
		{
			var campaing = string.Empty;
			var source = string.Empty;
			if (PlayerPrefs.HasKey("afCampaign"))
			{
				campaing = PlayerPrefs.GetString("afCampaign");
				PlayerPrefs.DeleteKey("afCampaign");
			}
			if (PlayerPrefs.HasKey("afSource"))
			{
				source = PlayerPrefs.GetString("afSource");
				PlayerPrefs.DeleteKey("afSource");
			}
			// Ids are sent when either value is non-empty; the missing one is passed as an empty
			// string.
			if (!string.IsNullOrEmpty(campaing) || !string.IsNullOrEmpty(source))
			{
				_sharedLogicTask.Logic.Commands.SetTrackingId(campaing, source);
			}
			if (Complete != null)
				Complete(this);
		}

		public void Stop()
		{
		}
	}
}
