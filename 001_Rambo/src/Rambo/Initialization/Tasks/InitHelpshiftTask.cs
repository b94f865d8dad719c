/*
 * Installs the Helpshift SDK and logs in the current player by user id and player name from the
 * shared logic, then completes even if that throws. It also listens for social logins, so that
 * after a Google sign-in the player name and Google e-mail are passed to Helpshift.
 */
using Helpshift;
using Elravan.Common;
using Elravan.SharedLogic;
using Elravan.Social;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
	public class InitHelpshiftTask : ITask<ILoadingTask>, ILoadingTask
	{
		private readonly InitSharedLogicTask _initLogicTask;

		/// <summary>
		/// Cached in Start and read later by OnLogin, which therefore relies on Start having run.
		/// </summary>
		private ISharedLogic _logic;
		private HelpshiftSdk _help;

		public InitHelpshiftTask(InitSharedLogicTask initLogicTask)
		{
			_initLogicTask = initLogicTask;
		}

		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }
		public int Weight { get; private set; }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get; private set; }
		public float Progress { get { return 0; } }
		public string LoadingText { get; private set; }
		public int Priority { get; private set; }

		public void Start()
		{
			SocialManager.Instance.LoggedIn += OnLogin;
			_logic = _initLogicTask.Logic;
			_help = HelpshiftSdk.getInstance();

			try
			{
				_help.install();
				_help.login(_logic.Data.self.userId, _logic.Data.self.player.name, null);
			}
			catch (System.Exception e)
			{
				// Helpshift failures are only logged, and the task still completes, so loading
				// goes on without it.
				Debug.LogError("Error initializing helpshift:\n" + e);
			}

			if (Complete != null)
			{
				Complete(this);
			}
		}

		private void OnLogin(SocialPlatform platform)
		{
			// Ignores other platforms, and also Google events when the manager does not report an
			// active Google login.
			if (platform != SocialPlatform.Google || !SocialManager.Instance.IsLoggedIn(SocialPlatform.Google))
			{
				return;
			}

			// A null or empty name and a null e-mail are both sent as empty strings.
			var playerName = string.IsNullOrEmpty(_logic.Data.self.player.name) ? string.Empty : _logic.Data.self.player.name;
			var email = SocialManager.Instance.GetUserEmail(SocialPlatform.Google) ?? string.Empty;
			_help.setNameAndEmail(playerName, email);
		}

		public void Stop() {}
	}
}
