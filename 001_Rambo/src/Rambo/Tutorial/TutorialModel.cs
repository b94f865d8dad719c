/*
 * Runs the tutorial by following the player's tutorialStage field in the shared game data. For
 * each non-empty stage name it loads Resources "Tutorial/<name>" as JSON into a TutorialStage. It
 * then initialises the stage with the dialog manager, a fresh set of helpers and the common
 * settings. Init must be called once after construction: it creates the scheduler, loads the
 * common settings, finds or creates the TapProvider, and then applies the current stage.
 * TutorPrepare locks the UI by disabling buttons, suppressing the back button and hiding counters,
 * and TutorOff undoes this. An empty stage name means the tutorial is over.
 */
using JsonFx.Json;
using Elravan.Common;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Input;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Tutorial;
using Rambo.Tutorial.Helpers;
using lanvetor.rambo.defData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Tutorial
{
    public class TutorialModel
    {
        /// <summary>
        /// Leaving this stage counts as finishing the main tutorial for tracking.
        /// </summary>
        private const string _lastTutorStage = "stage10";

        private readonly ISharedLogic _logic;
        private string _currentStageName;
        private TutorialStage _currentStage;
        private TapProvider _tapProvider;
        private GuiManager _guiManager;
        private NpcDialogManager _dialogManager;
        private DataCenter _dataCenter;
        /// <summary>
        /// Loaded once in Init from "Tutorial/common" and passed to every stage.
        /// </summary>
        private TutorialSubStage _commonStageSettings;
        private ITickScheduler _tickScheduler;

        public bool IsTutorActive { get; private set; }

        public event Action TutorEnded;
        /// <summary>
        /// Handlers go to whichever dialog manager exists at the time of subscribing. Before
        /// TutorPrepare they are ignored. A later InitializeDialogManager creates a new manager
        /// without carrying over earlier handlers.
        /// </summary>
        public event Action OnDialogShow
        {
            add
            {
                if (_dialogManager != null)
                {
                    _dialogManager.OnShow += value;
                }
            }
            remove
            {
                if (_dialogManager != null)
                {
                    _dialogManager.OnShow -= value;
                }
            }
        }

        public TutorialModel(ISharedLogic logic, GuiManager guiManager, DataCenter dc)
        {
            _dataCenter = dc;
            _guiManager = guiManager;
            _logic = logic;
        }

        public void Init()
        {
            // A dedicated scheduler object, handed to InputHelper for each stage.
            _tickScheduler = new GameObject("TutorialScheduler").AddComponent<TickScheduler>();
            _tickScheduler.Init(new Elravan.Common.TimeProvider());
            var deserialize = Resources.Load<TextAsset>("Tutorial/common");
            _commonStageSettings = JsonReader.Deserialize<TutorialSubStage>(deserialize.text);
            Resources.UnloadAsset(deserialize);

            // An existing TapProvider in the scene is reused. A new one is created only if none
            // exists.
            _tapProvider = UnityEngine.Object.FindObjectOfType<TapProvider>();
            if (_tapProvider == null)
            {
                GameObject tapProvider = new GameObject("TapProvider");
                _tapProvider = tapProvider.AddComponent<TapProvider>();
            }
            OnInit(_logic.Data);
        }

        private void OnInit(lanvetor.rambo.gameData.GameData gameData)
        {
            // This subscription is made before the current stage is applied, so later changes are
            // not missed.
            gameData.self.tutorialStageChanged += OnTutorialStageChanged;

            if (string.IsNullOrEmpty(gameData.self.tutorialStage))
            {
                TutorOff();
            }
            else
            {
                TutorPrepare();
                // isStartGame lets stages marked SkipOnReload be skipped when the game starts
                // partway through the tutorial.
                InitTutorStage(gameData.self.tutorialStage, true);
            }
        }

        private void GameStateManagerOnReloadAppRequest()
        {
            TutorOff();
        }

        private void InitializeDialogManager()
        {
            // The previous manager is disposed so that a repeated TutorPrepare does not leave two
            // managers alive.
            if (_dialogManager != null)
            {
                _dialogManager.Dispose();
            }

            _dialogManager = new NpcDialogManager(_logic.Defs, new List<string> {"Escobar", "JoseGacha"}, true);

            // These links open the research info dialog for the unit or action named in a speech
            // bubble.
            _dialogManager.GotoUnit += unitDefId =>
            {
                UnitDef defsUnit = _logic.Defs.units[unitDefId];
                var dialogEntry = Rambo.Gui.Data.InfoDialogEntry.Create(defsUnit, unitDefId, _dataCenter.ResearchModel.GetUnitLevel(unitDefId), -1, _logic);
                _guiManager.Show<ResearchItemInfoDialog>().Init(dialogEntry);
            };

            _dialogManager.GotoAction += actionId =>
            {
                ActionDef action = _logic.Defs.actions[actionId];
                var dialogEntry = Rambo.Gui.Data.InfoDialogEntry.Create(action, actionId, _dataCenter.ResearchModel.GetActionLevel(actionId), -1, _logic);
                _guiManager.Show<ResearchItemInfoDialog>().Init(dialogEntry);
            };
        }

        private void TutorPrepare()
        {
            // TutorOff removes this handler. OnTutorialStageChanged calls TutorPrepare only when
            // the tutorial is inactive, so the handler is not added twice.
            GameStateManager.ReloadAppRequest += GameStateManagerOnReloadAppRequest;
            InitializeDialogManager();
            GameObject arrowPrefab = Resources.Load<GameObject>("Gui/Tutorial/TutorialArrow");
            ButtonsController.Instance.SetArrowPrefab(arrowPrefab);
            ButtonsController.Instance.SetArrowContainer(UnityEngine.Object.FindObjectOfType<Rambo.Gui.Canvases.TopCanvas>());
            Material glowMaterial = Resources.Load<Material>("Materials/TutorialButtonGlow");
            ButtonsController.Instance.SetSelectedButtonMaterial(glowMaterial);

            // All buttons are disabled. Stages are expected to enable the buttons they need
            // through the helpers.
            ButtonsController.Instance.SetAllButtonsEnabled(false);
            ButtonsController.Instance.SetNewButtonEnableStatus(false);
            _guiManager.DisableBackButtonProcessing(true, BackButtonProcessingPriority.TUTORIAL);
            SetCounterEnable(false);
        }

        private void SetCounterEnable(bool value){
            // After changing the flag, the main screen's task list is refreshed so its count
            // updates at once.
            Counter.HideAllCounters = !value;

			var mainDialog = _guiManager.TryGet<ScreenMain>();
            if(mainDialog != null)
            {
                mainDialog.TaskList.UpdateCount();
            }
		}   

        private void OnTutorialStageChanged(string s)
        {            
            Debug.Log("OnTutorialStageChanged :"+s);
            // This must run before InitTutorStage, because it reports the stage being left through
            // _currentStageName. It is null if no stage has run yet.
            StatisticSystem.ProgressEvent(StatisticSystem.ProgressEventStatus.Complete, "Tutorial", _currentStageName, null, 0);
            if(_currentStageName == _lastTutorStage)
            {
                TrackingSystem.Instance.TutorEnd();
                StatisticSystem.ProgressEvent(StatisticSystem.ProgressEventStatus.Complete, "MainTutorial", null, null, 0);
            }
            if (string.IsNullOrEmpty(s))
            {
                TutorOff();
                if(TutorEnded != null)
                {
                    TutorEnded();
                }
            }
            else
            {
                // Preparation happens only on entering the tutorial. Moving between stages keeps
                // the same dialog manager and locks.
                if (!IsTutorActive)
                {
                    TutorPrepare();
                }
                InitTutorStage(s);
            }
        }

        private void TutorOff()
        {
            // Removing a handler that was never added has no effect, so TutorOff can run when the
            // tutorial was never active.
            GameStateManager.ReloadAppRequest -= GameStateManagerOnReloadAppRequest;
            IsTutorActive = false;
            ButtonsController.Instance.SetAllButtonsEnabled(true);
            ButtonsController.Instance.SetNewButtonEnableStatus(true);
            ButtonsController.Instance.ClearCurrentSetups();
            EventSystemManager.ExtendedInputModule.SetClickableObject(null);
            CameraManager.Instance.LockCameraMovement = false;
            _dataCenter.MapView.ShowResourceEffects(true);
            if (_dialogManager != null)
            {
                _dialogManager.HideDialog();
                _dialogManager.HideSpeech();
            }
            // The current stage is unhooked and uninitialised, so it cannot report completion or
            // keep its own setups after the tutorial ends.
            if (_currentStage != null)
            {
                _currentStage.StageDone -= CurrentStageDone;
                _currentStage.Uninit();
                _currentStage = null;
            }
            _guiManager.DisableBackButtonProcessing(false, BackButtonProcessingPriority.TUTORIAL);
            SetCounterEnable(true);
            _dataCenter.GlobalMapView.SetBubblesInteractable(true);
            FacebookButton.ForceDisable = false;
            var mainDialog = _guiManager.TryGet<ScreenMain>();
            if (mainDialog != null)
            {
                mainDialog.SetDisableBadges(false);
            }
        }

        private void InitTutorStage(string s, bool isStartGame = false)
        {
            _currentStageName =  s ;
            IsTutorActive = !string.IsNullOrEmpty(_currentStageName);
            if (IsTutorActive)
            {
                StatisticSystem.ProgressEvent(StatisticSystem.ProgressEventStatus.Start, "Tutorial", _currentStageName, null, 0);
                // The previous stage is torn down before the next one is loaded.
                if (_currentStage != null)
                {
                    _currentStage.StageDone -= CurrentStageDone;
                    _currentStage.Uninit();
                    _currentStage = null;
                }                
                
                var deserialize = Resources.Load<TextAsset>("Tutorial/" + _currentStageName);
                _currentStage = JsonReader.Deserialize<TutorialStage>(deserialize.text);
                Resources.UnloadAsset(deserialize);

                // Returns before subscribing to or calling Init on the loaded stage, after asking
                // the shared logic to skip it.
                if (isStartGame && _currentStage.SkipOnReload)
                {
                    _logic.Commands.SkipTutorStage();
                    return;
                }

                _currentStage.StageDone += CurrentStageDone;
                // Each stage gets a new set of helpers.
                List<BaseHelper> helpers = new List<BaseHelper>
                {
                    new BattleHelper(_dataCenter, _logic, _guiManager),
                    new CameraHelper(_dataCenter, _logic),
                    new GlobalMapHelper(_dataCenter, _logic),
                    new GuiHelper(_guiManager, _dataCenter, _logic),
                    new InputHelper(_dataCenter, _tickScheduler, _logic),
                    new MapHelper(_dataCenter, _tapProvider),
                    new SlHelper(_dataCenter, _logic, _guiManager)
                };
                _currentStage.Init(_dialogManager, helpers, _commonStageSettings);
            }
        }

        /// <summary>
        /// This only logs and unsubscribes. Moving to the next stage comes through
        /// tutorialStageChanged.
        /// </summary>
        private void CurrentStageDone()
        {
            Debug.Log("Stage done: " + _currentStage.Name);
            _currentStage.StageDone -= CurrentStageDone;
        }
    }
}
