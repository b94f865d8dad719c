/*
 * Requests the Android external-storage write permission with a localized explanation and button
 * label. The task completes when the permission callback fires, whether the permission was granted
 * or not.
 */
using System;
using Elravan.Common;
using Rambo.Gui;
using Rambo.Gui.Data;
using Rambo.Tools;
using UnityEngine;
using Elravan.Locale;


namespace Rambo.Initialization.Tasks
{
	public class InitPermissionsTask: ITask<ILoadingTask>, ILoadingTask
	{
		private string _loadingTextLocale;

		public InitPermissionsTask()
		{
		}

		public void Stop()
		{
		}

		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }
		public int Priority { get; private set; }
		public int Weight { get { return 100; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "GPT"; } }
		public float Progress { get { return 0; } }
		public string LoadingText { get { return string.Empty; } }

		public void Start()
		{
			Debug.Log("start getting external storage permission");
			// The handler is attached before the request, so a callback raised during
			// GrantPermission is not missed.
			PermissionsTool.PermissionRequestCallback += PermissionRequestCallback;
			PermissionsTool.GrantPermission(PermissionsTool.AndroidPermission.WRITE_EXTERNAL_STORAGE, Locale.TryGet("needPermissionKey"), Locale.TryGet("OK"));
		}

		private void PermissionRequestCallback(bool b)
		{
			// The result flag is ignored; unsubscribing here means only the first callback
			// completes the task.
			PermissionsTool.PermissionRequestCallback -= PermissionRequestCallback;
			if (Complete != null) Complete(this);
		}
	}
}
