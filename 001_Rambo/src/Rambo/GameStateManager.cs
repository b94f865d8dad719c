using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens;

using Fabric.Crashlytics;

using GameAnalyticsSDK;

using Elravan.Audio;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Notifications;
using Elravan.Resources;
using Elravan.Server;
using Elravan.Social;

using Rambo.Ads;
using Rambo.Battle;
using Rambo.Battle.Initialization;
using Rambo.Common;
using Rambo.Common.Tasks;
using Rambo.Configuration;
using Rambo.GlobalMap;
using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.PreviewScreens;

using Rambo.Initialization;
using Rambo.Initialization.Tasks;
using Rambo.Models;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.Server;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Tools;
using Rambo.Utils;
using Rambo.Views.Common;

using rambo.battle;


using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo
{
    public static class GameStateManager
    {
        /// <summary>
        /// Taken from Logger.Instance on the first InitLogger call; OnInitializerDone applies the
        /// file limits from Config and ReloadApp disposes it but keeps the reference.
        /// </summary>
        static Logger _logger;

        /// <summary>
        /// Created by InitGame; supplies GuiManager, DataCenter, SharedLogic and ProcessingQueue,
        /// and is uninitialized and set to null in ReloadApp.
        /// </summary>
        static Initializer _initializer;

        /// <summary>
        /// At most one battle or replay manager at a time; DoStartBattle refuses to start while
        /// this is set, and UninitBattleManager clears it.
        /// </summary>
        static IBattleManager _battleManager;

        /// <summary>
        /// Most transitions below dereference this without a null check, so they rely on
        /// SetInitializerData having run.
        /// </summary>
        static DataCenter _dataCenter;

        static GuiManager _guiManager;

        /// <summary>
        /// Set by OnProcessingInited or SetData; the batch handlers and SendBatch go through it.
        /// </summary>
        static ProcessingQueue _processingQueue;

        static ISharedLogic _sharedLogic;

        /// <summary>
        /// Copied from the DataCenter in SetInitializerData; stays null if the initializer produced
        /// no DataCenter.
        /// </summary>
        static GlobalMapView _globalMapView;

        /// <summary>
        /// Created in OnInitializerDone with the configured ping and online timeouts; its ReloadApp
        /// and SendPing events are routed back here until ClearProcessingListener detaches it.
        /// </summary>
        static ProcessingListener _processingListener;

        /// <summary>
        /// Backing field of GameState; write through the property so the change event and canvas
        /// refresh happen.
        /// </summary>
        static GameState _gameState;

        /// <summary>
        /// Current loading screen; transitions reuse an already open one via TryGet before showing
        /// a new one, and clear this after closing it.
        /// </summary>
        static ScreenLoading _screenLoading;

        /// <summary>
        /// Queue of the transition in progress; completion handlers set it to null and ReloadApp
        /// stops it immediately if still running.
        /// </summary>
        static LoadingQueue _queue;

        /// <summary>
        /// Throttling state for OnLogCallback: the text of the last error, the frame it came on,
        /// and how many direct repeats followed.
        /// </summary>
        static string _lastError;
        static int _lastErrorFrame;
        static int _successiveErrorsLogged;

        /// <summary>
        /// Set just before the scene reload so any further ReloadApp call returns early; InitGame
        /// sets it back to false.
        /// </summary>
        static bool _levelReloading;
        
        /// <summary>
        /// Set by ReloadAppDialog so SendBatch returns null while the error dialog is up; ReloadApp
        /// clears it.
        /// </summary>
        static bool _sendBatchDisabled;

        /// <summary>
        /// Only the first OpenGlobalMap of a process applies the initial zoom.
        /// </summary>
        static bool _firstTimeGlobalMapOpen = true;

        /// <summary>
        /// Raised by ReloadAppDialog when a GUI manager exists, after which all its handlers are
        /// dropped, so each subscription fires at most once.
        /// </summary>
        public static event Action ReloadAppRequest;

        /// <summary>
        /// Raised with the battle visualizer by OnSwitchBattleComplete and with null by
        /// ShowLocation; AddOnSwitchCompleteCallback attaches handlers that remove themselves after
        /// one call.
        /// </summary>
        public static event Action<BattleVisualizer> SwitchComplete;

        /// <summary>
        /// ReloadApp removes every subscriber before the scene reload, because static events
        /// outlive the scene.
        /// </summary>
        public static event Action<GameState> GameStateChanged;

        /// <summary>
        /// A pinned message that could not be shown yet; only the latest one is kept and it is
        /// replayed at the end of OnInitializerDone.
        /// </summary>
        static string _defferedPinnedMessageText;

        /// <summary>
        /// Absolute target time on the same clock as _sharedLogic.TimeProvider.GetTime(), in
        /// milliseconds judging by the subtraction in DisplayPinnedMessage.
        /// </summary>
        static long _defferedPinnedMessageTime;

        /// <summary>
        /// Setting a value equal to the current one does nothing; otherwise listeners are told
        /// first, then the persistent canvas is refreshed and the change logged.
        /// </summary>
        public static GameState GameState
        {
            get { return _gameState; }
            private set
            {
                if (_gameState == value)
                    return;

                _gameState = value;

                if (GameStateChanged != null)
                {
                    GameStateChanged(_gameState);
                }

                // The dynamic canvas may not exist yet, for example during InitGame, so the
                // refresh is skipped then.
                if (DynamicCanvas.Instance != null)
                    DynamicCanvas.Instance.UpdatePersistent(LocationMode.Normal);

                Debug.Log("Game State changed to " + _gameState);
            }
        }

        /// <summary>
        /// First call takes the logger singleton; later calls, such as after a scene reload, start
        /// a new session on the kept instance. Unity's RegisterLogCallback holds a single handler,
        /// so registering again replaces rather than stacks OnLogCallback.
        /// </summary>
        public static void InitLogger()
        {
            if (_logger != null)
            {
                _logger.StartNewSession();
            }
            else
            {
                _logger = Logger.Instance;
            }

            Crashlytics.Log("RegisterLogCallback");
            Application.RegisterLogCallback(OnLogCallback);
        }

        /// <summary>
        /// Subscribes all three initializer events before Init so none can be missed, and starts in
        /// the Location state with the reload guard cleared.
        /// </summary>
        public static void InitGame(GameObject globalMap, FpsMeter fpsMeter)
        {
            _levelReloading = false;

            GameState = GameState.Create(GameState.State.Location);

            _initializer = new Initializer();
            _initializer.Done += OnInitializerDone;
            _initializer.Error += OnInitializerError;
            _initializer.ProcessingQueueInited += OnProcessingInited;

            _initializer.Init(globalMap, fpsMeter);
        }

        /// <summary>
        /// Copies the shared logic and processing queue when the initializer reports the queue
        /// ready; later handlers read them from these fields.
        /// </summary>
        private static void OnProcessingInited()
        {
            _sharedLogic = _initializer.SharedLogic;
            _processingQueue = _initializer.ProcessingQueue;
        }

        private static void ProcessingListenerOnSendPing()
        {
            _processingQueue.SendPing();
        }

        /// <summary>
        /// The listener is detached first so it raises no more reload or ping events while the
        /// timeout dialog is showing.
        /// </summary>
        private static void ProcessingListenerOnReloadApp()
        {
            ClearProcessingListener();
            ReloadAppDialog(new ComplexErrorCode(GameErrorCode.GameTimeout), "timeout_title");
        }

        /// <summary>
        /// Unsubscribes, detaches from the processing queue and disposes the listener; does nothing
        /// when none exists, so calling it twice is harmless.
        /// </summary>
        private static void ClearProcessingListener()
        {
            if (_processingListener == null)
            {
                return;
            }

            _processingListener.ReloadApp -= ProcessingListenerOnReloadApp;
            _processingListener.SendPing -= ProcessingListenerOnSendPing;
            _processingQueue.SetProcessingListener(null);
            _processingListener.Dispose();
            _processingListener = null;
        }

        /// <summary>
        /// Handlers run in subscription order, so per batch the plain changes are applied before
        /// services and then clan changes. Each call adds another set, so calling twice would run
        /// each handler twice; OnInitializerError and ReloadApp remove them.
        /// </summary>
        public static void EnableUsingServices()
        {
            _processingQueue.BatchTaskComplete += ProcessChanges;
            _processingQueue.BatchTaskComplete += UseServices;
            _processingQueue.BatchTaskComplete += ProcessClanChanges;
        }

        /// <summary>
        /// Only Error and Exception entries take part in throttling. Example with one error text on
        /// frames 10, 11, 12, 13: frame 10 resets the count to 0 and logs; 11 counts 1 and logs; 12
        /// counts 2, logs an extra "Error in update..." line and the error; 13 counts 3 and is
        /// dropped entirely. A gap of more than one frame resets the count.
        /// </summary>
        public static void OnLogCallback(string condition, string stackTrace, LogType type)
        {
            var notSkip = true;
            if (type == LogType.Error || type == LogType.Exception)
            {
                if (_lastError != condition)
                {
                    _successiveErrorsLogged = 0;
                }
                else
                {
                    ++_successiveErrorsLogged;
                    if (Time.frameCount <= _lastErrorFrame + 1)
                    {
                        if (_successiveErrorsLogged == 2)
                        {
                            HandleLog("Error in update...", stackTrace, LogType.Log);
                        }
                        else if (_successiveErrorsLogged > 2)
                        {
                            notSkip = false;
                        }
                    }
                    else
                    {
                        _successiveErrorsLogged = 0;
                    }
                }

                // Updated even for dropped entries, so an error repeating every frame stays
                // suppressed until it stops or changes text.
                _lastError = condition;
                _lastErrorFrame = Time.frameCount;
            }

            if (!notSkip)
            {
                return;
            }

            //Logging
            HandleLog(condition, stackTrace, type);

            if (type == LogType.Error || type == LogType.Exception)
            {
                var ev = MellanoStats.CreateEvent<SessionErrorEvent>();
                // When the stats event cannot be created, neither the stats event nor the
                // Crashlytics custom exception is sent.
                if (ev != null)
                {
                    var err = condition + stackTrace;

                    // The code is the hash of message plus stack trace, so identical failures
                    // share a code.
                    ev.ErrorCode = err.GetHashCode().ToString();
                    ev.LastWindow = GuiManager.LastOpenedGui;

                    // The message is cut to the first 100 characters; a 250-character text keeps
                    // 100, a 40-character one stays whole.
                    var size = Math.Min(100, err.Length);
                    ev.ErrorMessage = err.Substring(0, size);

                    MellanoStats.SendEvent(ev);

                    Crashlytics.RecordCustomException(ev.ErrorCode, err, stackTrace);
                }
            }

            // The statistics system gets every error that was not throttled, even when the stats
            // event above could not be created.
            if (type == LogType.Error || type == LogType.Exception)
            {
                StatisticSystem.ErrorEvent(type, condition, stackTrace);
            }
        }

        /// <summary>
        /// Builds "Type - condition" and, for errors, appends the stack trace on a new line with
        /// every line indented by a tab; the Logger and GameAnalytics receive the raw parts
        /// instead.
        /// </summary>
        static void HandleLog(string condition, string stackTrace, LogType type)
        {
            var log = string.Concat(type, " - ", condition);
            if (type == LogType.Error || type == LogType.Exception)
            {
                log += System.Environment.NewLine + "\t" + stackTrace.Replace("\n", "\n\t");
            }

            Crashlytics.Log(log);

            Logger.Instance.OnLogging(condition, stackTrace, type);
            GA_Debug.HandleLog(condition, stackTrace, type);
        }

        /// <summary>
        /// Lets the queue and shared logic be supplied directly instead of through
        /// OnProcessingInited.
        /// </summary>
        public static void SetData(ISharedLogic logic, ProcessingQueue queue)
        {
            _processingQueue = queue;
            _sharedLogic = logic;
        }

        /// <summary>
        /// Also installs a ServerDialogHandler as the common HTTP handler; ReloadApp clears it with
        /// null.
        /// </summary>
        public static void SetGuiManager(GuiManager mgr)
        {
            _guiManager = mgr;

            HttpRequest.SetCommonHandler(new ServerDialogHandler(_guiManager));
        }

        /// <summary>
        /// Called on both the success and the error path, so the error dialog has a GUI manager
        /// even when initialization failed.
        /// </summary>
        static void SetInitializerData()
        {
            _guiManager = _initializer.GuiManager;
            _dataCenter = _initializer.DataCenter;
            if (_dataCenter != null)
            {
                _globalMapView = _dataCenter.GlobalMapView;
            }
        }

        /// <summary>
        /// Drops the initializer subscriptions and any batch handlers added by EnableUsingServices,
        /// takes whatever the initializer built, then shows a reload dialog. Tasks that carry a
        /// server error include it in the error code.
        /// </summary>
        private static void OnInitializerError(ILoadingTask error)
        {
            _initializer.Done -= OnInitializerDone;
            _initializer.Error -= OnInitializerError;
            _initializer.ProcessingQueueInited -= OnProcessingInited;

            if (_processingQueue != null)
            {
                _processingQueue.BatchTaskComplete -= ProcessChanges;
                _processingQueue.BatchTaskComplete -= UseServices;
                _processingQueue.BatchTaskComplete -= ProcessClanChanges;
            }

            SetInitializerData();

            Debug.LogError("Initialization Error : " + error.ErrorMsg + ". " + error.GetType().Name);

            if (error is IServerErrorProvider)
            {
                ReloadAppDialog(new ComplexErrorCode(GameErrorCode.InitializationError,
                    ((IServerErrorProvider)error).ServerError, error.ErrorCode));
            }
            else
            {
                ReloadAppDialog(new ComplexErrorCode(GameErrorCode.InitializationError, error.ErrorCode));
            }
        }

        /// <summary>
        /// Reads the "message" field as the timer length; a missing or non-numeric value leaves it
        /// at 0 because TryParse fails, while a non-string value makes the cast throw.
        /// </summary>
        public static void ShowUnderAttackMessage(IProcessingTask task)
        {
            var interval = 0;
            int.TryParse((string)task.Response["message"], out interval);

            ShowUnderAttackMessage(interval);
        }

        /// <summary>
        /// Falls back to the initializer's GUI manager when called before initialization finished.
        /// Both closing the dialog and the timer run OnUnderAttackMessageReload; the second
        /// ReloadApp call returns early on _levelReloading.
        /// </summary>
        public static void ShowUnderAttackMessage(int timeLeft)
        {
            var guiManager = _guiManager ?? _initializer.GuiManager;
            SimpleDialog warningMessage = guiManager.Show<SimpleDialog>();
            warningMessage.IsModal = false;
            warningMessage.OnCloseCallback += OnUnderAttackMessageReload;
            warningMessage.InitOkDialogWithTimer(
                Locale.TryGet("under_attack_title"),
                Locale.TryGet("under_attack_body"),
                Locale.TryGet("ok_button"),
                timeLeft,
                OnUnderAttackMessageReload);
        }

        private static void OnUnderAttackMessageReload()
        {
            ReloadApp("Under Attack Reload");
        }

        /// <summary>
        /// SetInitializerData has to run before the uses of _guiManager and _dataCenter further
        /// down. After the listener and logger limits are set up, it subscribes the task-error and
        /// notification handlers, starts audio and start-up dialogs, wires the Core components and
        /// ads, replays a deferred pinned message, and finally hands the session id to the
        /// DataCenter.
        /// </summary>
        private static void OnInitializerDone()
        {
            _initializer.Done -= OnInitializerDone;
            _initializer.Error -= OnInitializerError;

            _processingListener = new ProcessingListener(Config.Instance.PingTimeout, Config.Instance.OnlineTimeout);
            _processingListener.ReloadApp += ProcessingListenerOnReloadApp;
            _processingListener.SendPing += ProcessingListenerOnSendPing;

            _processingQueue.SetProcessingListener(_processingListener);

            SetInitializerData();

            _logger.MaxLogFileSize = Config.Instance.LogMaxFileSize;
            _logger.MaxLogFiles = Config.Instance.LogMaxFiles;

            Debug.Log("Initializing done");

            _processingQueue.ProcessingTaskError += OnProcessingTaskError;
            _processingQueue.BatchTaskComplete += UseNotifications;

            MusicSystem.Instance.PlayJingle(AudioLibrary.Jingle_start);
            MusicSystem.Instance.PlayMusic(AudioLibrary.Music_base);

            _guiManager.DisableBackButtonProcessing(false);

            OfferDialog.TryToShowForcedDialog(_sharedLogic, _dataCenter, _guiManager);

            TopDialog.TryShowTournamentDialogAtStart(_dataCenter, _guiManager);

            // The Core object carries the queue watcher and the local notification manager; if it
            // is missing only an error is logged and start-up continues.
            var core = GameObject.Find("Core");
            if (core != null)
            {
                ProcessingQueueWatcher queueWatcher = core.GetComponent<ProcessingQueueWatcher>();
                queueWatcher.Init(_processingQueue, _guiManager);
                core.GetComponent<LocalNotificationManager>().Init(_sharedLogic, _dataCenter);
            }
            else
            {
                Debug.LogError("Cant find Core in scene");
            }

            ScreenMain screen = _guiManager.TryGet<ScreenMain>();
            if ( screen != null )
            {
                screen.OnInitializerDone();
            }

            LocationChangeEvent.ResetFpsMeter();

            AdsManager.Instance.Init(_sharedLogic, _dataCenter, _guiManager);

            // Notifications that arrived before the GUI existed were stored by
            // DisplayPinnedMessage and are shown here.
            TryShowDefferedPinnedMessage();

            _dataCenter.OnInitializerDone(_initializer.SessionId, _processingQueue);
        }

        /// <summary>
        /// Failures of ServerCommandTask are ignored. UnderAttack reloads at once without a dialog;
        /// every other error shows the reload dialog with BatchError.
        /// </summary>
        private static void OnProcessingTaskError(IProcessingTask task)
        {
            /* Ignoring a posibility of ServerCommandTask error. */
            if (task is ServerCommandTask)
            {
                return;
            }

            switch (task.Result.Error)
            {
                case ServerError.UnderAttack:
                    ReloadApp(new ComplexErrorCode(GameErrorCode.UnderAttack, task.Result.Error));
                    break;
                default:
                    ReloadAppDialog(new ComplexErrorCode(GameErrorCode.BatchError, task.Result.Error));
                    break;
            }
        }

        public static void OpenGlobalMap()
        {
            MapItemBase.ClearSelection();

            MellanoStats.SendLocationChangeEvent();

            UninitBattleManager();

            // Audio loads asynchronously; the state check inside runs when loading completes,
            // against the state current then.
            var audioTask = new LoadAudioTask(RamboAudioBundleLoader.Bundle.AudioBase);
            audioTask.Complete += a =>
            {
                if (GameState.IsFight)
                {
                    MusicSystem.Instance.PlayMusic(AudioLibrary.Music_base);
                }
            };
            audioTask.Start();

            // The state changes before ClearViews so listeners see GlobalMap while the views
            // switch.
            GameState = GameState.Create(GameState.State.GlobalMap);

            ClearViews();

            _globalMapView.SetEnabled(true);
            CameraManager.Instance.SetActiveCamera(CameraType.GlobalMap);

            if (_firstTimeGlobalMapOpen)
            {
                _firstTimeGlobalMapOpen = false;
                // Only on the first opening is the zoom set, with float.MinValue passed to the
                // camera manager.
                CameraManager.Instance.SetZoom(float.MinValue);
            }

            CameraManager.Instance.SetFogData(_globalMapView.FogData);

            GuiManagerTools.ShowGui(_guiManager, _dataCenter);

            _dataCenter.GlobalMapView.PlayEffects();

            LocationChangeEvent.ResetFpsMeter();
        }

        /// <summary>
        /// Every transition calls this before enabling its own view: all three views are disabled,
        /// and the camera is reset unless the global map camera is the active one.
        /// </summary>
        private static void ClearViews()
        {
            _dataCenter.GlobalMapView.SetEnabled(false);
            _dataCenter.ClanGlobalMapView.SetEnabled(false);
            _dataCenter.LocationView.SetEnabled(false);
            if (CameraManager.Instance.ActiveGameCamera != CameraManager.Instance.GetCamera(CameraType.GlobalMap))
        {
            CameraManager.Instance.ResetCamera();
            }
        }
        
        /// <summary>
        /// Shows or reuses the loading screen, then fetches the clan info asynchronously and
        /// continues with the ClanDataBase overload once it arrives.
        /// </summary>
        public static void GoToCarrier(string clanId, Action callback = null)
        {
            _screenLoading = _guiManager.TryGet<ScreenLoading>() ?? _guiManager.Show<ScreenLoading>(DisplayMode.FullscreenModal);
            _dataCenter.ClanManager.GetClanInfo(clanId, false, info =>
                {
                    GoToCarrier(info.clanData, callback);
                });
        }

        /// <summary>
        /// When already on the own carrier the callback runs at once without any loading; otherwise
        /// the player's own clan is opened.
        /// </summary>
        public static void GoToOurCarrier(Action callback = null)
        {
            if (GameState.IsOurCarrier)
            {
                if (callback != null)
                    callback();
            }
            else
                GoToCarrier(_sharedLogic.Clan, callback);
        }

        /// <summary>
        /// Picks the state from the clan: with own clan "A" at war with "B", "A" gives OurCarrier,
        /// "B" gives ClanWarCarrierPreview and "C" gives PeaceCarrierPreview. The back button type
        /// is taken before GameState changes, and the callback waits for SwitchComplete.
        /// </summary>
        public static void GoToCarrier(ClanDataBase clanData, Action callback = null)
        {
            ScreenClanPreview.PreInit(clanData.id, null, LocalScreenBackButton.GetFromGameState());

            if ((_sharedLogic.Clan != null) && (clanData.id == _sharedLogic.Clan.id))
            {
                GameState = GameState.Create(GameState.State.OurCarrier);
            }
            else if ((_sharedLogic.Clan != null) && (_sharedLogic.Clan.war != null) &&
                (_sharedLogic.Clan.war.enemyClanId == clanData.id))
            {
                GameState = GameState.Create(GameState.State.ClanWarCarrierPreview);
            }
            else
            {
                GameState = GameState.Create(GameState.State.PeaceCarrierPreview);
            }

            _globalMapView.ClearSelection();

            ResourceStorage.Instance.ClearCounters();

            if (callback != null)
            {
                AddOnSwitchCompleteCallback(callback);
            }

            SwitchToMap(clanData, clanData.clanBaseLocation);
        }

        /// <summary>
        /// Without a clan, or when the clan is not in war, it goes home instead. Otherwise audio
        /// and the clan map load behind a loading screen, and the state changes only after loading
        /// completes.
        /// </summary>
        public static void OpenClanGlobalMap()
        {
            if (_sharedLogic.Clan == null || !_sharedLogic.Clan.InWar)
            {
                ReturnHome();
                return;
            }

            MapItemBase.ClearSelection();

            MellanoStats.SendLocationChangeEvent();
            
            UninitBattleManager();

            _screenLoading = _guiManager.TryGet<ScreenLoading>() ?? _guiManager.Show<ScreenLoading>(DisplayMode.FullscreenModal);

            _queue = new LoadingQueue();

            var loadTask = new LoadAudioTask(RamboAudioBundleLoader.Bundle.AudioBase);
            _queue.Add(loadTask);

            var mapTransitTask = new LoadClanGlobalMapTask(_dataCenter.ClanGlobalMapView);
            _queue.Add(mapTransitTask);

            // The view is shown first, then the queue reference is cleared and the loading screen
            // closed.
            _queue.Complete += a =>
            {
                ShowClanGlobalMapAfterLoading();
                _queue = null;

                if (_screenLoading != null)
                {
                    _guiManager.Close(_screenLoading);
                    _screenLoading = null; 
                }
            };

            _screenLoading.SetProgressProvider(_queue);
            _queue.Start();
        }

        private static void ShowClanGlobalMapAfterLoading()
        {
            GameState = GameState.Create(GameState.State.ClanGlobalMap);

            ClearViews();

            _dataCenter.ClanGlobalMapView.SetEnabled(true);
            CameraManager.Instance.SetActiveCamera(CameraType.ClanGlobalMap);

            CameraManager.Instance.SetFogData(_dataCenter.ClanGlobalMapView.FogData);

            GuiManagerTools.ShowGui(_guiManager, _dataCenter);

            LocationChangeEvent.ResetFpsMeter();

            MusicSystem.Instance.PlayMusic(AudioLibrary.Music_base);
        }

        /// <summary>
        /// Whether the shield warning applies depends on the open cell's AttackRemovesShield; -1 is
        /// passed as the report id.
        /// </summary>
        public static void StartCellBattle(string cellId, string mapId)
        {
            StartBattle(cellId, -1, mapId, _dataCenter.GlobalMapModel.GetOpenCell(cellId).AttackRemovesShield());
        }

        /// <summary>
        /// Battles from a battle report always run the shield check.
        /// </summary>
        public static void StartBattleReportBattle(int battleReportId, string mapId)
        {
            StartBattle(null, battleReportId, mapId, true);
        }

        /// <summary>
        /// Cancelling releases the manager, a started battle sets Fight, and the end returns to the
        /// clan global map. With both enemyId and mapId non-empty it attacks a member base;
        /// otherwise it initializes the enemy carrier.
        /// </summary>
        public static void StartClanBattle(string enemyId, string mapId)
        {
            var battleManager = new ClanBattleManager(_processingQueue, _sharedLogic, _guiManager, _dataCenter);
            _battleManager = battleManager;

            _battleManager.BattleCanceled += () =>
            {
            	UninitBattleManager();
            };

            _battleManager.BattleStarted += () => 
	        { 
	            GameState = GameState.Create(GameState.State.Fight);
	        }; 

            battleManager.End += OpenClanGlobalMap;

            if (!string.IsNullOrEmpty(enemyId) && !string.IsNullOrEmpty(mapId))
            {
                battleManager.InitClanMember(enemyId, mapId);
            }
            else
            {
                battleManager.InitEnemyCarrier();
            }
        }

        /// <summary>
        /// Gates before the battle: with no units a dialog offers to go home and focus the first
        /// training ground; with an active "shield" buff and checkShield a confirmation recalls
        /// this method with checkShield false; otherwise the attack cost is charged through
        /// ResourceSpendTool.
        /// </summary>
        static void StartBattle(string cellId, int battleReportId, string mapId, bool checkShield)
        {
            PlanNotifications();

            _globalMapView.ClearSelection();

            if (_dataCenter.MapModel.IsPrimaryOwnedMap())
            {
                _sharedLogic.Commands.UpdateAllSquads();
            }

            if (!HasUnits())
            {
                SimpleDialog dlg = _guiManager.Show<SimpleDialog>();
                dlg.InitYesNoDialog(
                    "battle_no_units_dialog_title", 
                    "battle_no_units_dialog_text", 
                    "goto_button", 
                    "cancel_button"
                    );

                // The focusing runs as a SwitchComplete callback, after the home location has
                // loaded and its views exist.
                dlg.OnYesCallback += () =>
                {
                    ReturnHome(() =>
                    {
                        List<TrainingGroundModel> models = _dataCenter.MapModel.GetMapItems<TrainingGroundModel>();

                        if (models.Count > 0)
                        {
                            TrainingGroundModel model = models[0];
                            Vector3 position = _dataCenter.LocationView.LevelData.GetSlotPosition(model.SlotId).position;

                            CameraManager.Instance.SetLookPoint(position);
                            _dataCenter.MapView.GetMapItemView(model.ItemId).SetSelected();
                        }
                        else
                        {
                            Debug.LogWarning("There is no training grounds! o_O !");
                        }
                    });
                };

                return;
            }

            if (checkShield && _dataCenter.BuffModel.IsBuffOfTypeActive("shield"))
            {
                SimpleDialog dlg = _guiManager.Show<SimpleDialog>();
                dlg.InitYesNoDialog(
                    "dialog_attack_with_shield_title",
                    "dialog_attack_with_shield_description",
                    "start_battle",
                    "stop_button"
                );

                dlg.OnYesCallback += () => StartBattle(cellId, battleReportId, mapId, false);

                return;
            }

            // Example: AttackCost 50 gives {"bucks": 50}; the success callback inverts its enough
            // flag into spendReal for DoStartBattle.
            var spentResources = PlayerResources.Create(new Dictionary<string, int> {{"bucks", _dataCenter.PlayerModel.AttackCost}});

            ResourceSpendTool.Process(
                spentResources,
                _guiManager,
                _dataCenter.PlayerModel.GetResourcesCost,
                _dataCenter.PlayerModel.Resources,

                (enough, builders) => DoStartBattle(cellId, battleReportId, mapId, !enough),

                () =>
                {
                    // The second callback is the market path: after the market closes it brings
                    // back ScreenGlobal on the global map, or reinitializes the last preview
                    // screen when in a preview.
                    _guiManager.TryGet<ScreenMarket>(screenMarket =>
                    {
                        if (GameState.IsGlobalMap)
                        {
                            screenMarket.CloseCallback += () =>
                            {
                                _guiManager.Show<ScreenGlobal>(DisplayMode.MainMenu).Init();
                            };
                        }
                        else if (GameState.IsPreview)
                        {
                            screenMarket.CloseCallback += () =>
                            {
                                var type = ScreenPreview.LastScreenPrivewType();
                                ((ScreenPreview)_guiManager.Show(type, DisplayMode.MainMenu)).Reinit();
                            };
                        }
                    });
                }

            );

            }

        /// <summary>
        /// Refuses, with an error log, while another battle manager exists. The end route depends
        /// on the input: mine cells go to the mine on victory and to the global map otherwise,
        /// other cells go to the global map, and report battles (no cellId) go home.
        /// </summary>
        static void DoStartBattle(string cellId, int battleReportId, string mapId, bool spendReal)
        {
            MellanoStats.SendLocationChangeEvent();

            if (_battleManager != null)
            {
                Debug.LogError("try to start second battle");
                return;
            }

            var bm = new BattleManager(_processingQueue, _sharedLogic, _guiManager, _dataCenter);
            _battleManager = bm;

            _battleManager.BattleCanceled += () =>
            {
            	UninitBattleManager();
            };

            // The location view and camera switch only when the battle actually starts, so a
            // cancelled battle leaves the current view in place.
            _battleManager.BattleStarted += () => 
	        { 
	            ClearViews();
				
				_dataCenter.LocationView.SetEnabled(true);
				CameraManager.Instance.SetActiveCamera(CameraType.LocalIsland); 

	            GameState = GameState.Create(GameState.State.Fight);
	        }; 

            bm.SwitchBattleComplete += OnSwitchBattleComplete;

            if (!string.IsNullOrEmpty(cellId))
            {
                if (_sharedLogic.Defs.globalMap.cells[cellId] is GlobalMapCellMineDef)
                {
                    bm.End += () =>
                    {
                        // The battle result is read when End fires, not when the handler is
                        // attached.
                        if (State.instance.result.victory)
                        {
                            GoToMine(mapId, cellId);
                        }
                        else
                        {
                            OpenGlobalMap();
                        }
                    };
                }
                else
                {
                    bm.End += OpenGlobalMap;
                }
            }
            else
            {
                bm.End += ReturnHome;
            }

            bm.Init(cellId, battleReportId, mapId, spendReal);
        }

        /// <summary>
        /// Passes the visualizer to every SwitchComplete handler and then drops all of them,
        /// including ones that would not remove themselves.
        /// </summary>
        private static void OnSwitchBattleComplete(BattleVisualizer battleVisualizer)
        {
            if (SwitchComplete != null)
            {
                SwitchComplete(battleVisualizer);
            }

            SwitchComplete = null;
        }

        /// <summary>
        /// True as soon as one squad is not empty; with no squads at all the result is false.
        /// </summary>
        private static bool HasUnits()
        {
            foreach (var pair in _dataCenter.SquadsModel.Squads)
            {
                if (!pair.Value.IsEmpty())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Safe to call repeatedly; a second call finds the field null and does nothing.
        /// </summary>
        private static void UninitBattleManager()
        {
            if(_battleManager != null)
            {
                _battleManager.Uninit();
                _battleManager = null;
            }
        }

        /// <summary>
        /// Chooses where to go after the replay before the state becomes Fight: from our carrier
        /// back to it, from the clan global map back there, otherwise home with the replay flag set
        /// for the location-change stat.
        /// </summary>
        public static void WatchReplay(BattleReport report, IReplayDataProvider replayData)
        {
            MellanoStats.SendLocationChangeEvent();

            PlanNotifications();

            ClearViews();
				
            _dataCenter.LocationView.SetEnabled(true);
            CameraManager.Instance.SetActiveCamera(CameraType.LocalIsland); 

            Action cb = () => ReturnHome(true);
            if (GameState.IsOurCarrier)
            {
                cb = () => GoToOurCarrier();
            }
            else if (GameState.IsClanGlobalMap)
            {
                cb = () => OpenClanGlobalMap();
            }

			GameState = GameState.Create(GameState.State.Fight);
            var battleManager = new ReplayManager(_guiManager, _dataCenter, _sharedLogic);
            _battleManager = battleManager;

            battleManager.End += () => OnReplayFinished(cb);
            // The replay manager gets the localized "go_home" label and the aggressor's name from
            // the report.
            battleManager.Init(replayData, Locale.TryGet("go_home"), report.aggressorName);
        }

        /// <summary>
        /// Releases the replay manager and, on the primary owned map, rebuilds the map view and
        /// model before running the chosen return callback.
        /// </summary>
        static void OnReplayFinished(Action cb)
        {
            UninitBattleManager();

            if (_sharedLogic.Queries.IsPrimaryOwnedMap())
            {
                _dataCenter.MapView.Init(false, true);

                _dataCenter.MapModel.Reinit();
            }

            cb();
        }

        public static void ReturnHome()
        {
            ReturnHome(false);
        }

        /// <summary>
        /// The callback runs once, at the next SwitchComplete.
        /// </summary>
        public static void ReturnHome(Action cb)
        {
            AddOnSwitchCompleteCallback(cb);
            ReturnHome(false);
        }

        /// <summary>
        /// The previous state is captured before being replaced by LocationLoading. Coming from the
        /// global map with the primary owned map still loaded, the location is shown directly with
        /// no loading; otherwise it loads through SwitchToMap with map id "-1".
        /// </summary>
        static void ReturnHome(bool fromReplay)
        {
            MellanoStats.SendLocationChangeEvent(fromReplay);

            UninitBattleManager();

            var wasInGlobalMap = GameState.IsGlobalMap;

            GameState = GameState.Create(GameState.State.LocationLoading);

            _globalMapView.ClearSelection();

            if (wasInGlobalMap && _sharedLogic.Queries.IsPrimaryOwnedMap())
            {
                ShowLocation(GameState.State.Location);
            }
            else
            {
                SwitchToMap("-1", null, GameState.State.Location);
            }
        }

        /// <summary>
        /// A self-removing wrapper: the variable is declared null first so the lambda can refer to
        /// itself. Wrappers run in the order added, so in GoToMine the caller's callback runs
        /// before ApplyMineCapture.
        /// </summary>
        static void AddOnSwitchCompleteCallback(Action cb)
        {
            Action<BattleVisualizer> onSwitchComplete = null;
            onSwitchComplete = _ =>
            {
                SwitchComplete -= onSwitchComplete;

                cb();
            };

            SwitchComplete += onSwitchComplete;
        }

        /// <summary>
        /// Shows OurMineLoading during the load and OurMine afterwards; ApplyMineCapture runs after
        /// each mine switch completes.
        /// </summary>
        public static void GoToMine(string mineMapId, string cellId, Action cb = null)
        {
            MellanoStats.SendLocationChangeEvent();

            UninitBattleManager();

            GameState = GameState.Create(GameState.State.OurMineLoading);

            _globalMapView.ClearSelection();

            if (cb != null)
            {
                AddOnSwitchCompleteCallback(cb);
            }

            AddOnSwitchCompleteCallback(_dataCenter.MapModel.ApplyMineCapture);

            SwitchToMap(mineMapId, cellId, GameState.State.OurMine);
        }

        /// <summary>
        /// Queue order: flush pending server commands, load audio, switch the map, load item views.
        /// Flags by clan: own clan gives isClanMap false and isPlayerBaseMe true, the war enemy
        /// gives true and true, any other clan gives true and false. No state is passed, since
        /// GoToCarrier already set it.
        /// </summary>
        private static void SwitchToMap(ClanDataBase clanData, string location)
        {
            PlanNotifications();

            _screenLoading = _guiManager.TryGet<ScreenLoading>() ?? _guiManager.Show<ScreenLoading>(DisplayMode.FullscreenModal);

            _queue = new LoadingQueue();

            var serverTask = new SendBatchLoadingTask(_processingQueue);
            _queue.Add(serverTask);

            var audioTask = new LoadAudioTask(RamboAudioBundleLoader.Bundle.AudioBase);
            _queue.Add(audioTask);

            bool isPlayerBaseMe = clanData.id == _sharedLogic.Data.self.clanId;
            bool isEnemyBase = _sharedLogic.Clan != null && _sharedLogic.Clan.war != null && 
                _sharedLogic.Clan.war.enemyClanId == clanData.id;

            var switchTask = new SwitchToMapTask(_dataCenter, _sharedLogic, _guiManager, _processingQueue, clanData, location, isClanMap: !isPlayerBaseMe, isPlayerBaseMe: isPlayerBaseMe || isEnemyBase);
            _queue.Add(switchTask);
            
            var loadItems = new LoadMapItemViewsTask(_dataCenter);
            _queue.Add(loadItems);
            
            _queue.Complete += _ =>
            {
                _queue = null;

                ShowLocation(clanData: clanData);
            };

            _screenLoading.SetProgressProvider(_queue);

            // For the own clan the queue starts only after fresh clan info has arrived.
            if (isPlayerBaseMe)
            {
                _dataCenter.ClanManager.GetClanInfo(clanData.id, true, c => _queue.Start());
            }
            else
            {
                _queue.Start();
            }
        }

        /// <summary>
        /// Unlike the carrier overload it sends no batch first, and it sets the given state once
        /// loading completes.
        /// </summary>
        private static void SwitchToMap(string mapId, string cellId, GameState.State state)
        {
            PlanNotifications();

            _screenLoading = _guiManager.TryGet<ScreenLoading>() ?? _guiManager.Show<ScreenLoading>(DisplayMode.FullscreenModal);

            _queue = new LoadingQueue();

            var audioTask = new LoadAudioTask(RamboAudioBundleLoader.Bundle.AudioBase);
            _queue.Add(audioTask);

            var switchTask = new SwitchToMapTask(_dataCenter, _sharedLogic, _guiManager, _processingQueue, mapId, cellId);
            _queue.Add(switchTask);
            
            var loadItems = new LoadMapItemViewsTask(_dataCenter);
            _queue.Add(loadItems);

            _queue.Complete += _ =>
                {
                    _queue = null;

                    ShowLocation(state);
                };

            _screenLoading.SetProgressProvider(_queue);

            _queue.Start();
        }

        /// <summary>
        /// Sets the state only when one is given, rebuilds the location view, closes the loading
        /// screen, then raises SwitchComplete with null. Unlike OnSwitchBattleComplete it does not
        /// clear the event, so only self-removing handlers go away.
        /// </summary>
        private static void ShowLocation(GameState.State? state = null, ClanDataBase clanData = null)
        {
            if (state != null)
            {
                GameState = GameState.Create(state.GetValueOrDefault());
            }

            ClearViews();
				
            _dataCenter.LocationView.SetEnabled(true);
            CameraManager.Instance.SetActiveCamera(CameraType.LocalIsland);

            _dataCenter.LocationView.Initialize();

            GuiManagerTools.ShowGui(_guiManager, _dataCenter, clanData);
            
            if (_screenLoading != null)
            {
                _guiManager.Close(_screenLoading);
                _screenLoading = null;
            }

            MusicSystem.Instance.PlayMusic(AudioLibrary.Music_base);

            if (SwitchComplete != null)
            {
                SwitchComplete(null);
            }

            LocationChangeEvent.ResetFpsMeter();
        }

        /// <summary>
        /// The state changes before loading begins, and the preview screen is shown by the
        /// completion callback.
        /// </summary>
        public static void MapCellPreview(string cellId, string id)
        {
            GameState = GameState.Create(GameState.State.MapPreview);
            MapPreview(cellId, null, id, () => _guiManager.Show<ScreenCellPreview>(DisplayMode.MainMenu).Init(cellId, id));
        }

        public static void MapBattleReportPreview(int battleReportId, string id)
        {
            GameState = GameState.Create(GameState.State.MapPreview);
            MapPreview(null, battleReportId, id, () => _guiManager.Show<ScreenRevengePreview>(DisplayMode.MainMenu).Init(battleReportId, id));
        }

        public static void MapVisitPreview(string mapId)
        {
            // The back button type is taken before GameState changes.
            BackButtonType backButonType = LocalScreenBackButton.GetFromGameState();

            GameState = GameState.Create(GameState.State.MapPreview);
            MapPreview(null, null, mapId, () => _guiManager.Show<ScreenForeignPreview>(DisplayMode.MainMenu).Init(mapId, backButonType));
        }

        public static void MapClanPreview(string enemyId, string mapId)
        {
            GameState = GameState.Create(GameState.State.ClanWarPlayerBasePreview);
            // No screen callback is passed; PreInit prepares the clan preview with the ClanWar
            // back button.
            ScreenClanPreview.PreInit(mapId, enemyId, BackButtonType.ClanWar);
            MapPreview(null, null, mapId, null);
        }

        /// <summary>
        /// Callers set the state. It always shows a new loading screen rather than reusing one,
        /// loads with the preview flags of SwitchToMapTask, and does not raise SwitchComplete.
        /// </summary>
        static void MapPreview(string cellId, int? battleReportId, string mapId, Action queueCompleteCallback)
        {
            MellanoStats.SendLocationChangeEvent();

            PlanNotifications();

            if (_dataCenter.MapModel.IsPrimaryOwnedMap())
            {
                _sharedLogic.Commands.UpdateAllSquads();
            }

            ClearViews();

            _dataCenter.LocationView.SetEnabled(true);
            CameraManager.Instance.SetActiveCamera(CameraType.LocalIsland);

            _screenLoading = _guiManager.Show<ScreenLoading>(DisplayMode.FullscreenModal);

            _queue = new LoadingQueue();

            var switchTask = new SwitchToMapTask(_dataCenter, _sharedLogic, _guiManager, _processingQueue, mapId, cellId, battleReportId, true, false);
            _queue.Add(switchTask);

            var loadItems = new LoadMapItemViewsTask(_dataCenter);
            _queue.Add(loadItems);

            _queue.Complete += _ =>
            {
                _queue = null;

                GuiManagerTools.ShowGui(_guiManager, _dataCenter);

                if (queueCompleteCallback != null)
                {
                    queueCompleteCallback();
                }

                _guiManager.Close(_screenLoading);

                LocationChangeEvent.ResetFpsMeter();

            };

            _screenLoading.SetProgressProvider(_queue);

            _queue.Start();
        }

        public static void Resume()
        {
            MusicSystem.Instance.Resume();
        }

        /// <summary>
        /// ReloadApp unsubscribes this from ResourceStorage.BundleLoadError.
        /// </summary>
        public static void OnBundleLoadingError(Bundle bundle)
        {
            Debug.LogError("Bundle loading error : " + bundle.Name + ". " + bundle.ErrorCode);

            ReloadAppDialog(new ComplexErrorCode(GameErrorCode.BundleLoadError, bundle.ErrorCode));
        }

        public static void ReloadAppDialog(ComplexErrorCode errorCode)
        {
            ReloadAppDialog(errorCode, "error_title");
        }

        /// <summary>
        /// First freezes the game: batches disabled, ticks paused, auto-sending stopped. Then the
        /// dialog is forced on top: NPC canvases hidden, cameras deeper than the UI camera
        /// disabled, and the dialog and its modal moved under TopCanvas. Closing reloads the app;
        /// without a GUI manager only an error is logged and nothing reloads here.
        /// </summary>
        public static void ReloadAppDialog(ComplexErrorCode errorCode, string title)
        {
            Debug.Log("Error occured. Error code : " + errorCode.ErrorCode);

            _sendBatchDisabled = true;

            if (_sharedLogic != null)
            {
                _sharedLogic.GlobalTicks.Pause();
                _sharedLogic.MapTicks.Pause();
            }

            if (_processingQueue != null)
            {
                _processingQueue.SetAutoSending(false);
            }

            if (_guiManager != null)
            {
                if (ReloadAppRequest != null)
                {
                    ReloadAppRequest();
                    ReloadAppRequest = null;
                }

                SimpleDialog dlg = _guiManager.Show<SimpleDialog>();
                dlg.IsModal = false;

                List<NpcCanvas> activeNpcList = NpcCanvas.GetActiveInstances();
                foreach ( NpcCanvas npcItem in activeNpcList )
                {
                    npcItem.CanvasObject.gameObject.SetActive(false);
                }

                Camera uiCamera = null;
                if (CameraManager.Instance != null)
                    uiCamera = CameraManager.Instance.UiCamera;
                else
                    uiCamera = Camera.allCameras.First(cm => cm.name == "UiCamera");

                // Cameras drawn after the UI camera are turned off: with UI depth 5, a depth-6
                // camera is disabled and a depth-5 one kept.
                if (uiCamera != null)
                {
                    Camera[] allCameras = Camera.allCameras;
                    foreach (Camera currCamera in allCameras)
                    {
                        if (currCamera.depth > uiCamera.depth)
                            currCamera.enabled = false;
                    }
                }

                // TopCanvas children are hidden before the dialog moves there, so the dialog
                // itself stays visible.
                foreach(Transform child in TopCanvas.Instance.transform)
                    child.gameObject.SetActive(false);

                Modal modal = null;
                int childIndex;
                // Scans the dialog's siblings from last to first and keeps the topmost one with a
                // Modal component.
                for (childIndex = dlg.transform.parent.childCount - 1;
                    childIndex >= 0; --childIndex)
                {
                    modal = dlg.transform.parent.GetChild(childIndex).gameObject.GetComponent<Modal>();
                    if (modal != null)
                        break;
                }

                if (modal != null)
                    modal.transform.SetParent(TopCanvas.Instance.transform.transform, false);

                dlg.transform.SetParent(TopCanvas.Instance.transform.transform, false);

                // A timeout also closes the stats session, with its duration in whole seconds
                // since the session start.
                if (errorCode.GameErrorCode == GameErrorCode.GameTimeout)
                {
                    var session = MellanoStats.CreateEvent<SessionEndEvent>();
                    session.SessionDuration = (int)(System.DateTime.UtcNow - MellanoStats.SessionStarTime).TotalSeconds;
                    session.EndCode = "timeout";
                    MellanoStats.SetSessionData(session);
                    MellanoStats.SendEvent(session);
                }
                dlg.InitOkDialog(
                    Locale.TryGet(title), 
                    string.Format(Locale.TryGet(errorCode.Message), errorCode.ErrorCode), 
                    Locale.TryGet("ok_button"));
                dlg.OnCloseCallback += () =>
                    {
                        dlg.DisableAnimation();
                        ReloadApp(errorCode);
                    };

                BlockingOverlay.Hide(_guiManager, true);
            }
            else
            {
                Debug.LogError("cant create dialog. gui manager doesnot exists");
            }
        }

        public static void ReloadApp(ComplexErrorCode errorCode)
        {
            ReloadApp("Error " + errorCode.GameErrorCode + ". Code: " + errorCode.ErrorCode);
        }

        /// <summary>
        /// Static state survives the scene reload, so this unsubscribes and uninitializes each
        /// subsystem before reloading; the guard makes any later call a no-op until InitGame runs
        /// again.
        /// </summary>
        public static void ReloadApp(string reason)
        {
            MapItemBase.ClearSelection();

            if (_levelReloading)
            {
                Debug.LogError("ReloadApp was called twice in a row");
                return;
            }

            GameState = GameState.Create(GameState.State.None);

            Debug.Log("ReloadApp, reason " + reason);

            UncaughtExceptionManager.PausedBeforeExit = true;

            ClearProcessingListener();

            if (ResourceStorage.Instance != null)
            {
                ResourceStorage.Instance.BundleLoadError -= OnBundleLoadingError;
                ResourceStorage.Instance.Uninit();
            }

            if (_queue != null)
            {
                _queue.StopImmediately();
            }

            _queue = null;

            if (_processingQueue != null)
            {
                _processingQueue.ProcessingTaskError -= OnProcessingTaskError;
                _processingQueue.BatchTaskComplete -= ProcessChanges;
                _processingQueue.BatchTaskComplete -= UseServices;
                _processingQueue.BatchTaskComplete -= ProcessClanChanges;
                _processingQueue.BatchTaskComplete -= UseNotifications;
                _processingQueue.Uninit();
            }

            if (_initializer != null)
            {
                _initializer.Done -= OnInitializerDone;
                _initializer.Error -= OnInitializerError;
                _initializer.Uninit();
                _initializer = null;
            }

            if (_sharedLogic != null)
            {
                if (_sharedLogic.GlobalTicks != null)
                {
                    _sharedLogic.GlobalTicks.Clear();
                }

                if (_sharedLogic.MapTicks != null)
                {
                    _sharedLogic.MapTicks.Clear();
                }
            }

            SocialManager.Instance.Uninit();

            UninitBattleManager();

            if (_logger != null)
            {
                _logger.Dispose();
            }

            HttpRequest.SetCommonHandler(null);

            // A full-screen loading screen covers the view while the scene reloads.
            _guiManager.Show<ScreenLoading>(DisplayMode.FullscreenModal, false);

            Locale.Uninit();
            UncaughtExceptionManager.Uninit();

            MellanoStats.Uninit();

            RamboAudioBundleLoader.Instance.Reset();
            
            GameStateChanged = null;
            // Set just before the reload so any ReloadApp triggered during it returns early.
            _levelReloading = true;
            _sendBatchDisabled = false;

            Application.LoadLevel(Application.loadedLevel);
        }

        /// <summary>
        /// Returns null when the response has no "services" array. Otherwise the services are
        /// stored and sent in a forced batch with auto-sending paused, and the array is returned
        /// for UseServices.
        /// </summary>
        public static Dictionary<string, object>[] StoreServices(IProcessingTask task)
        {
            if (task == null || task.Response == null || !task.Response.ContainsKey("services"))
            {
                return null;
            }

            var services = task.Response ["services"] as Dictionary<string, object>[];
            if (services == null)
            {
                return null;
            }

            _sharedLogic.AddServices(JsonFx.Json.JsonWriter.Serialize(services));
            _processingQueue.SetAutoSending(false);
            _sharedLogic.StoreServices();
            _processingQueue.SendBatch(true);
            _processingQueue.SetAutoSending(true);

            return services;
        }

        /// <summary>
        /// Applies the response's "changes" entry to the shared logic; responses without it are
        /// ignored.
        /// </summary>
        static void ProcessChanges(IProcessingTask task)
        {
            if (task == null || task.Response == null)
            {
                return;
            }

            object changes;
            if (task.Response.TryGetValue("changes", out changes))
            {
                _sharedLogic.ApplyChanges(changes);
            }
        }

        /// <summary>
        /// Same as ProcessChanges but for the "clanChanges" entry.
        /// </summary>
        static void ProcessClanChanges(IProcessingTask task)
        {
            if (task == null || task.Response == null)
            {
                return;
            }

            object changes;
            if (task.Response.TryGetValue("clanChanges", out changes))
            {
                _sharedLogic.ApplyClanChanges(changes);
            }
        }

        /// <summary>
        /// Reports each service id as used; the inbox is reloaded once after the loop, however many
        /// inbox services there were.
        /// </summary>
        public static void UseServices(IProcessingTask task)
        {
            var services = StoreServices(task);
            if (services == null)
            {
                return;
            }

            bool shouldReloadInbox = false;
            foreach (var service in services)
            {
                _sharedLogic.UseServiceResult((string)service["id"]);

                if ((string)service["type"] == "inbox")
                {
                    shouldReloadInbox = true;
                }
            }

            if (shouldReloadInbox && _dataCenter != null)
            {
                _dataCenter.InboxModel.PreloadData();
            }
        }
        
        /// <summary>
        /// Only "sessionSafeTill" and "sessionUnsafeTill" are handled, each reading data.time as a
        /// long target time; other types are logged as errors and skipped.
        /// </summary>
        public static void UseNotifications(IProcessingTask task)
        {
            if (task.Response != null && task.Response.ContainsKey("notifications"))
            {
                var notifications = task.Response["notifications"] as Dictionary<string, object>[];
                if (notifications == null)
                {
                    return;
                }

                foreach (Dictionary<string, object> notification in notifications)
                {
                    var type = (string)notification["type"];
                    var data = notification["data"] as Dictionary<string, object>;

                    switch (type)
                    {
                        case "sessionSafeTill":
                            long safeTill = (long)data["time"];
                            DisplayPinnedMessage("session_safe_till", safeTill);
                            break;
                        case "sessionUnsafeTill":
                            long unsafeTill = (long)data["time"];
                            DisplayPinnedMessage("session_unsafe_till", unsafeTill);
                            break;
                        default:
                            Debug.LogError("unknown notification type: " + notification["type"]);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Defers the message when the GUI, shared logic or message screen is missing, overwriting
        /// any earlier deferred one. Otherwise the text is rebuilt on each update: with target
        /// 1,000,000 and now 940,000 it shows 60000 ms formatted; once past the target the pin is
        /// hidden and 0 shown.
        /// </summary>
        private static void DisplayPinnedMessage(string text, long time)
        {
            if (_guiManager == null || _sharedLogic == null)
            {
                _defferedPinnedMessageText = text;
                _defferedPinnedMessageTime = time;
                return;
            }

            ScreenMessage screenMessage = _guiManager.TryGet<ScreenMessage>();

            if (screenMessage == null)
            {
                _defferedPinnedMessageText = text;
                _defferedPinnedMessageTime = time;
                return;
            }

            screenMessage.ShowPinnedTextUpdated(() =>
                {
                    long diffMilliseconds = time - _sharedLogic.TimeProvider.GetTime();
                    if (diffMilliseconds < 0)
                    {
                        screenMessage.HidePinnedText();
                        diffMilliseconds = 0;
                    }

                    return string.Format(
                        Locale.TryGet(text),
                        Converter.MsToFormatedString(diffMilliseconds));
                }
            );
        }

        /// <summary>
        /// Replays the stored message once and clears the stored fields.
        /// </summary>
        private static void TryShowDefferedPinnedMessage()
        {
            if(_defferedPinnedMessageText != null)
            {
                DisplayPinnedMessage(_defferedPinnedMessageText, _defferedPinnedMessageTime);

                _defferedPinnedMessageText = null;
                _defferedPinnedMessageTime = 0;
            }
        }

        /// <summary>
        /// Returns null while the error dialog has disabled sending or before a queue exists.
        /// </summary>
        public static SendBatchTask SendBatch(bool force = false)
        {
            if (_sendBatchDisabled)
            {
                return null;
            }

            return _processingQueue != null ? _processingQueue.SendBatch(force) : null;
        }

        public static void ExitDialog()
        {
            SimpleDialog dlg = _guiManager.Show<SimpleDialog>();
            dlg.InitOkDialog(
                "exit_dialog_title", 
                "exit_dialog_description", 
                "exit_dialog_button");
            // Confirming quits the application.
            dlg.OnOkCallback += Application.Quit;
        }

        /// <summary>
        /// Runs at the start of each map switch, battle, replay and preview, and plans local
        /// notifications only while the loaded map is the player's primary map.
        /// </summary>
        static void PlanNotifications()
        {
            if (_sharedLogic.Data.map.id == _sharedLogic.Data.self.primaryMap &&
                LocalNotificationManager.Instance != null)
            {
                LocalNotificationManager.Instance.PlanNotifications();
            }
        }
    }
}
