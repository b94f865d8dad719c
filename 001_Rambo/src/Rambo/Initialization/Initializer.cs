using System;
using Elravan.Gui;
using Elravan.Resources;
using Elravan.Server;
using Elravan.Audio;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers;
using Rambo.Mellano;
using Rambo.Initialization.Tasks;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Initialization
{
    /// <summary>
    /// Starts the game: runs the loading tasks in the order their inputs need (each task takes the
    /// tasks it reads from), under the loading screen, then shows the player's base. Reports the
    /// failed task through Error, and the processing queue and shared logic through
    /// ProcessingQueueInited as soon as both exist.
    /// </summary>
    public class Initializer
    {
        private LoadingQueue _queue;
        private ScreenLoading _screenLoading;

        private LoadLocaleTask _localeTask;
        private AuthTask _authTask;
        private InitSharedLogicTask _sharedLogicTask;
        private InitDataCenterTask _dataCenterTask;
        private GetWorldTask _getWorldTask;
        private InitWorldTask _initWorldTask;

        public event Action Done;
        public event Action<ILoadingTask> Error;
        public event Action ProcessingQueueInited;

        public ISharedLogic SharedLogic
        {
            get { return _sharedLogicTask != null ? _sharedLogicTask.Logic : null; }
        }

        public ProcessingQueue ProcessingQueue
        {
            get { return _authTask != null ? _authTask.ProcessingQueue : null; }
        }

        public DataCenter DataCenter
        {
            get { return _dataCenterTask != null ? _dataCenterTask.DataCenter : null; }
        }

        public string SessionId
        {
            get { return _getWorldTask != null ? _getWorldTask.SessionId : null; }
        }

        public GuiManager GuiManager { get; private set; }

        public void Init(GameObject globalMap, FpsMeter fpsMeter)
        {
            // The GUI works from the start, so the loading screen and an error dialog can be shown
            // before the resources are loaded; InitGuiTask gives it the loaded resources later.
            GuiManager = new GuiManager(StaticCanvas.Instance.transform);
            GuiManager.Init(new GuiFactory(ResourceStorage.Instance, new GuiMap()));
            GameStateManager.SetGuiManager(GuiManager);

            _queue = new LoadingQueue();

            _queue.Add(new InitConfigTask());
            _queue.Add(new InitNetworkTask());
            var pluginsTask = new InitPluginsTask();
            _queue.Add(pluginsTask);
            _queue.Add(new TestNetworkTask(pluginsTask));
            _queue.Add(new InitLocalesTask());
            _queue.Add(new InitPermissionsTask());
            _queue.Add(new InitDebugChartsTask(pluginsTask, fpsMeter));
            _queue.Add(new GetStatusTask());
            // Statistics go to the mellanoUrl the status routes give.
            _queue.Add(new InitMellanoTask(pluginsTask));
            var manifestTask = new LoadManifestTask();
            _queue.Add(manifestTask);
            var assetsManifestTask = new LoadAssetsManifestTask();
            _queue.Add(assetsManifestTask);
            _queue.Add(new InitResourcesTask(manifestTask));
            _localeTask = new LoadLocaleTask();
            _queue.Add(_localeTask);

            _authTask = new AuthTask(GuiManager, pluginsTask);
            _queue.Add(_authTask);
            _sharedLogicTask = new InitSharedLogicTask(_authTask);
            _queue.Add(_sharedLogicTask);
            _getWorldTask = new GetWorldTask(_sharedLogicTask, _authTask, _authTask);
            _queue.Add(_getWorldTask);
            _queue.Add(new LoadDefinitionsTask(_sharedLogicTask, _getWorldTask));
            var paymentsTask = new InitPaymentsTask(pluginsTask, _sharedLogicTask, _authTask, _getWorldTask);
            _queue.Add(paymentsTask);
            _dataCenterTask = new InitDataCenterTask(_sharedLogicTask, GuiManager);
            _queue.Add(_dataCenterTask);
            // The world map's level is laid out before the world's data comes in: the map view takes
            // the open cells as the data creates them.
            _queue.Add(new InitCameraTask());
            _queue.Add(new InitGlobalMapViewTask(_dataCenterTask, globalMap));
            _initWorldTask = new InitWorldTask(_sharedLogicTask, _dataCenterTask, _getWorldTask, paymentsTask);
            _queue.Add(_initWorldTask);
            _queue.Add(new InitAdvertisingIds(_sharedLogicTask));
            var playerInfoTask = new InitPlayerInfoTask(_sharedLogicTask);
            _queue.Add(playerInfoTask);
            _queue.Add(new InitHelpshiftTask(_sharedLogicTask));
            _queue.Add(new InitGuiTask(GuiManager, _dataCenterTask, _sharedLogicTask, paymentsTask, playerInfoTask, _authTask, pluginsTask));

            _queue.Add(new LoadBundlesTask());
            _queue.Add(new LoadAudioTask(RamboAudioBundleLoader.Bundle.AudioCommon));
            _queue.Add(new LoadAudioTask(RamboAudioBundleLoader.Bundle.AudioBase));
            _queue.Add(new LoadLocationViewTask(_dataCenterTask));
            _queue.Add(new LoadMapItemViewsTask(_dataCenterTask));
            _queue.Add(new InitFacebookOpenGraphTask(_sharedLogicTask, _dataCenterTask, assetsManifestTask));
            _queue.Add(new FacebookReplayTask(_dataCenterTask, _sharedLogicTask, GuiManager, _queue));
            _queue.Add(new InitLocationFpsMeterTask());
            _queue.Add(new MagicTask());

            _queue.TaskComplete += OnTaskComplete;
            _queue.Complete += OnQueueComplete;
            _queue.Error += OnQueueError;

            _screenLoading = GuiManager.Show<ScreenLoading>(DisplayMode.FullscreenModal);
            _screenLoading.SetProgressProvider(_queue);

            _queue.Start();
        }

        /// <summary>
        /// Stops whatever is still loading; the initializer is not used again.
        /// </summary>
        public void Uninit()
        {
            if (_queue != null)
            {
                _queue.TaskComplete -= OnTaskComplete;
                _queue.Complete -= OnQueueComplete;
                _queue.Error -= OnQueueError;
                _queue.StopImmediately();
                _queue = null;
            }
        }

        private void OnTaskComplete(ILoadingTask task)
        {
            // Social sign-in starts before the player signs in to the server, whose auth manager
            // links the signed-in accounts; loading does not wait for it.
            if (task == _localeTask)
            {
                new InitSocialTask().Start();
            }

            if (task == _sharedLogicTask && ProcessingQueueInited != null)
            {
                ProcessingQueueInited();
            }

            // Statistics events carry the player's data from here on.
            if (task == _initWorldTask)
            {
                MellanoStats.InitWithData(SharedLogic, DataCenter, _getWorldTask.AbGroup);
            }
        }

        /// <summary>
        /// Shows the player's base, as a switch to the location does, then reports Done.
        /// </summary>
        private void OnQueueComplete(LoadingQueue queue)
        {
            _queue = null;

            DataCenter.GlobalMapView.SetEnabled(false);
            DataCenter.ClanGlobalMapView.SetEnabled(false);
            DataCenter.LocationView.SetEnabled(true);
            CameraManager.Instance.SetActiveCamera(CameraType.LocalIsland);
            DataCenter.LocationView.Initialize();

            GuiManagerTools.ShowGui(GuiManager, DataCenter);

            if (_screenLoading != null)
            {
                GuiManager.Close(_screenLoading);
                _screenLoading = null;
            }

            if (Done != null)
            {
                Done();
            }
        }

        private void OnQueueError(ILoadingTask task)
        {
            _queue = null;

            if (Error != null)
            {
                Error(task);
            }
        }
    }
}
