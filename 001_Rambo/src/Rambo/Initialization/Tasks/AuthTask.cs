using System;
using Elravan.Auth;
using Elravan.Server;
using Elravan.Social;
using Rambo.Auth;
using Rambo.Gui;
using Rambo.Utils;

namespace Rambo.Initialization.Tasks
{
    /// <summary>
    /// Signs the player in: the auth manager loads the saved credentials or registers this device
    /// with the server, and the processing queue is opened with them. A change of account later
    /// (a social link choosing another player's progress) reloads the game. Social accounts are
    /// linked by the auth manager a moment after loading goes on.
    /// </summary>
    public class AuthTask : IAuthMangerTask, IProcessingProvider, IServerErrorProvider
    {
        private readonly GuiManager _guiManager;
        private readonly InitPluginsTask _pluginsTask;

        public AuthTask(GuiManager guiManager, InitPluginsTask pluginsTask)
        {
            _guiManager = guiManager;
            _pluginsTask = pluginsTask;
        }

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }
        public int Priority { get; private set; }
        public int Weight { get { return 10; } }
        public float Progress { get { return -1f; } }
        public string LoadingText { get { return null; } }
        public string ErrorMsg { get; private set; }
        public string ErrorCode { get { return "AT"; } }
        public ServerError ServerError { get; private set; }

        public IAuthManager AuthManager { get; private set; }
        public ProcessingQueue ProcessingQueue { get; private set; }

        public void Start()
        {
            AuthManager = new AuthManager(_pluginsTask.DeviceInfo, SocialManager.Instance, new AuthUiFactory(_guiManager), new AuthChangedReloader());
            AuthManager.Init(OnAuthDone, OnAuthError);
        }

        public void Stop()
        {
        }

        private void OnAuthDone()
        {
            ProcessingQueue = new ProcessingQueue(AuthManager.AuthData.UserId, AuthManager.AuthData.AuthKey);
            AuthorizationCoroutine.Create(AuthManager);

            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void OnAuthError(ServerError error)
        {
            ServerError = error;
            ErrorMsg = "Auth failed: " + error;

            if (Error != null)
            {
                Error(this);
            }
        }
    }
}
