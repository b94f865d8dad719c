/*
 * Drives one mission row of the GUI from a MissionState. Init stores the data sources and
 * subscribes to the mission's change events, and most handlers funnel into UpdateState, which
 * derives an ElementState from the current stage's quest and sets the row's widgets and progress
 * bar. Timed missions register a tick at their end time that finishes the mission by command, and
 * Update refreshes the countdown each frame. TakeReward collects the current quest's reward,
 * raises reward events, plays a resource effect and asks the data center to continue the mission;
 * OnDestroy undoes the subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using elravan.clientapi;
using Elravan.SharedLogic;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Gui.Canvases;

namespace Rambo.Gui.Controllers.Elements
{
    public class MissionElement : MonoBehaviour
    {
        public enum ElementState
        {
            NewMission,
            NewQuest,
            InProgress,
            HasReward,
            TimeElapsed,
            Finished,
            /// <summary>
            /// NotAvailable has the same value as NewMission, so the two compare equal.
            /// </summary>
            NotAvailable = NewMission
        }

        public event Action<MissionElement> StateUpdated;
        public event Action<MissionElement, bool> Toggled;
        public event Action<string, string, string> ChestRewardCollected;
        public event Action<AddHeroPartsClientResult, string, string> HeroPartRewardCollected;
        public event Action SeenChanged;

        [SerializeField] private Text _descriptionText;
        [SerializeField] private Text _stageNameCounterText;
        [SerializeField] private GameObject _infoPosition;
        [SerializeField] private GameObject _arrow;
        [SerializeField] private Text _timerNoCurrentQuestText;
        [SerializeField] private Text _timerText;
        [SerializeField] private DailyQuestRewardElement _reward;
        [SerializeField] private GameObject _takeRewardContainer;
        [SerializeField] private DailyQuestRewardElement _takeReward;
        [SerializeField] private Image _background;
        [SerializeField] private Material _newQuestMaterial;
        [SerializeField] private float _newQuestMaterialTime;
        [SerializeField] private MissionProgressBar _progressBar;
        [SerializeField] private GameObject _grabResourceEffectPrefab;

        private DataCenter _dataCenter;
        private ISharedLogic _logic;
        private ITickEvent _temporaryTickEvent;

        public string QuestId { get; private set; }
        public string MissionType { get; private set; }
        public MissionState MissionState { get; private set; }
        public ElementState State { get; private set; }
        /// <summary>
        /// True when the mission has an end time or its type is "regular"; such rows show a
        /// countdown in Update.
        /// </summary>
        public bool IsTimeMission
        {
            get { return MissionState.endTime != null || MissionType == "regular"; }
        }
        public bool NeedsAttention
        {
            // A timed-out row never needs attention; otherwise it does when a reward waits, a new
            // mission or quest can start, or the mission is unseen. Example: InProgress with seen
            // false gives true.
            get { return !(State == ElementState.TimeElapsed) && (State == ElementState.HasReward || State == ElementState.NewQuest || State == ElementState.NewMission || !MissionState.seen); }
        }

        public string Description
        {
            get { return _descriptionText.text; }
        }

        public void Init(DataCenter dataCenter, ISharedLogic logic, string missionType, MissionState questState)
        {
            _dataCenter = dataCenter;
            _logic = logic;
            MissionType = missionType;
            MissionState = questState;
            QuestId = null;

            MissionState.currentStageReputationTypeChanged += OnCurrentStageReputationTypeChanged;
            MissionState.finishedChanged += OnMissionFinished;
            MissionState.questStatesChanged += OnQuestStatesChanged;

            // Running the stage handler directly makes the row show the current state before any
            // change event arrives.
            OnCurrentStageReputationTypeChanged(MissionState.currentStageReputationType);

            MissionState.seenChanged += OnSeenChanged;

            OnSeenChanged(MissionState.seen);
        }

        /// <summary>
        /// Re-arms the end-time tick, recomputes State, sets the stage title, and subscribes to the
        /// current quest's count and reward changes so its progress reaches UpdateState.
        /// </summary>
        private void OnCurrentStageReputationTypeChanged(string currentReputationType)
        {
            if (MissionState.endTime != null)
            {
                SetTimeListener(MissionState.endTime);
            }

            MissionQuestState currentQuest;

            UpdateState();

            var stage = _logic.Defs.missions[MissionState.defId];

            _stageNameCounterText.text = Locale.TryGet(stage.name);

            if (!string.IsNullOrEmpty(currentReputationType))
            {
                // questStates holds one dictionary per stage, keyed by reputation type; the entry
                // for the current stage and type is the active quest.
                currentQuest = MissionState.questStates[MissionState.currentStageIndex][currentReputationType];

                QuestId = currentQuest.defId;

                currentQuest.rewardReceivedChanged += OnRewardReceived;
                currentQuest.countChanged += OnCountChanged;

                _reward.Init(_logic.Defs, currentQuest);
                _takeReward.Init(_logic.Defs, currentQuest);

                if (State != ElementState.TimeElapsed && State != ElementState.Finished)
                {
                    // Example: stage index 1 of 3 stages appends " (2/3)"; finished or timed-out
                    // rows keep the bare name.
                    _stageNameCounterText.text += " (" + (MissionState.currentStageIndex + 1) + "/" + MissionState.questStates.Length + ")";
                }
            }
            else
            {
                // Without a current quest, index -1 means the mission has not started, so the row
                // previews the last stage's "force" quest reward and asks for a tap; any other
                // index means the next stage waits to be chosen.
                if (MissionState.currentStageIndex == -1)
                {
                    _reward.Init(_logic.Defs, MissionState.questStates[MissionState.questStates.Length - 1]["force"]);
                    _descriptionText.text = Locale.TryGet("tap_to_start");
                }
                else
                {
                    _descriptionText.text = Locale.TryGet("new_mission_stage");
                }
            }
        }

        /// <summary>
        /// The bar is cleared first on every call, so markers from an earlier state don't pile up,
        /// and it is rebuilt only while a quest is in progress.
        /// </summary>
        private void updateProgressBar()
        {
            _progressBar.Clear();
            _progressBar.gameObject.SetActive(State == ElementState.InProgress);

            if (State == ElementState.InProgress)
            {
                _progressBar.Init(MissionState.questStates.Length, MissionState.currentStageIndex);
            }
        }

        /// <summary>
        /// Replaces any pending end-time tick with one at nextTime; nextTime must not be null,
        /// since the cast to double throws on null.
        /// </summary>
        private void SetTimeListener(double? nextTime)
        {
            DisposeTickEvent(ref _temporaryTickEvent);

            _temporaryTickEvent = _logic.GlobalTicks.AddAt((double)nextTime, OnTimeElapsed);
        }

        /// <summary>
        /// Disposes and nulls the tick, so a later call on the same field does nothing.
        /// </summary>
        private void DisposeTickEvent(ref ITickEvent _tickEvent)
        {
            if (_tickEvent != null)
            {
                _tickEvent.Dispose();
                _tickEvent = null;
            }
        }

        /// <summary>
        /// The glow starts only on a row that needs attention and is active in the hierarchy, since
        /// Unity cannot start coroutines on inactive objects; otherwise it is removed. SeenChanged
        /// fires in both cases.
        /// </summary>
        private void OnSeenChanged(bool seen)
        {
            if (NeedsAttention && gameObject.activeInHierarchy)
            {
                StartCoroutine(GlowUnseen());
            }
            else
            {
                StopGlowUnseen();
            }

            if (SeenChanged != null)
            {
                SeenChanged();
            }
        }

        private void StopGlowUnseen()
        {
            _background.material = null;

            StopAllCoroutines();
        }

        /// <summary>
        /// Keeps the glow material while NeedsAttention stays true, rechecking every
        /// _newQuestMaterialTime seconds.
        /// </summary>
        private IEnumerator GlowUnseen()
        {
            _background.material = _newQuestMaterial;

            while(NeedsAttention)
            {
                yield return new WaitForSeconds(_newQuestMaterialTime);
            }

            _background.material = null;
        }

        private void OnRewardReceived(bool? a)
        {
            UpdateState();
        }

        private void OnQuestStatesChanged(DispatchingDictionary<string, MissionQuestState, MissionQuestState>[] _states)
        {
            UpdateState();
        }

        private void OnCountChanged(int a)
        {
            UpdateState();
        }

        /// <summary>
        /// Shared by the finished and timed-out states: hides the take-reward block, shows the
        /// waiting text and stops the glow.
        /// </summary>
        private void SetWaitingState()
        {
            _takeRewardContainer.SetActive(false);
            _descriptionText.text = Locale.TryGet("wait_for_new_mission");

            StopGlowUnseen();
        }

        /// <summary>
        /// TimeElapsed is set only in OnMissionFinished and is kept here. With a current quest, a
        /// received reward gives Finished, a count reaching requiredCount gives HasReward and
        /// anything else gives InProgress; without one, index -1 gives NewMission and any other
        /// index gives NewQuest.
        /// </summary>
        private void UpdateState()
        {
            if (State == ElementState.TimeElapsed)
            {
                SetWaitingState();
            }
            else if (!string.IsNullOrEmpty(MissionState.currentStageReputationType))
            {
                var reputation = MissionState.questStates[MissionState.currentStageIndex][MissionState.currentStageReputationType];
                var maxCount = reputation.requiredCount;

                if (reputation.rewardReceived.GetValueOrDefault())
                {
                    State = ElementState.Finished;
                }
                else if (reputation.count >= maxCount)
                {
                    State = ElementState.HasReward;
                }
                else
                {
                    State = ElementState.InProgress;
                }

                if (State == ElementState.Finished)
                {
                    SetWaitingState();
                }
                else if (State == ElementState.InProgress)
                {
                    // Example: count 30 of 100 passes 30, 100 and the remaining 70, split for
                    // display by Formatter.SplitNumber.
                    _descriptionText.text = Locale.TryGet(_logic.Defs.missionQuests[reputation.defId].shortDesc, reputation.count, maxCount, Rambo.Utils.Formatter.SplitNumber(maxCount - reputation.count));
                }
            }
            else
            {
                if (MissionState.currentStageIndex == -1)
                {
                    State = ElementState.NewMission;
                }
                else
                {
                    State = ElementState.NewQuest;
                }
            }

            _infoPosition.SetActive(State != ElementState.HasReward);

            _takeRewardContainer.SetActive(State == ElementState.HasReward);

            _reward.gameObject.SetActive(State == ElementState.NewMission || State == ElementState.InProgress);

            _arrow.SetActive(State == ElementState.InProgress);

            _timerText.gameObject.SetActive(IsTimeMission && State == ElementState.InProgress);

            // This reads the main timer's state just set above, so an active timed row shows
            // exactly one of the two countdowns.
            _timerNoCurrentQuestText.gameObject.SetActive(!_timerText.gameObject.activeInHierarchy && IsTimeMission);

            updateProgressBar();

            if (StateUpdated != null)
            {
                StateUpdated(this);
            }
        }

        /// <summary>
        /// Unsubscribes from the mission and from the quest found through the current stage and
        /// reputation type, disposes the tick, drops outside handlers of four events and stops the
        /// glow.
        /// </summary>
        private void OnDestroy()
        {
            MissionState.currentStageReputationTypeChanged -= OnCurrentStageReputationTypeChanged;

            if (MissionState.currentStageReputationType != null)
            {
                var currentQuest = MissionState.questStates[MissionState.currentStageIndex][MissionState.currentStageReputationType];

                currentQuest.countChanged -= OnCountChanged;
                currentQuest.rewardReceivedChanged -= OnRewardReceived;
            }

            MissionState.finishedChanged -= OnMissionFinished;
            MissionState.questStatesChanged -= OnQuestStatesChanged;

            DisposeTickEvent(ref _temporaryTickEvent);

            MissionState.seenChanged -= OnSeenChanged;

            StateUpdated = null;
            Toggled = null;
            ChestRewardCollected = null;
            HeroPartRewardCollected = null;

            StopGlowUnseen();
        }

        /// <summary>
        /// Does nothing without a current quest or once its reward was received. defId and
        /// reputation type are captured before the collect command, so the events and
        /// TryContinueMission use the collected quest's values.
        /// </summary>
        public void TakeReward()
        {
            if (string.IsNullOrEmpty(MissionState.currentStageReputationType) || MissionState.questStates[MissionState.currentStageIndex][MissionState.currentStageReputationType].rewardReceived.GetValueOrDefault())
            {
                return;
            }

            var defId = MissionState.defId;
            var reputationType = MissionState.currentStageReputationType;
            var rewardResult = _logic.Commands.CollectMissionQuestReward(MissionType, false);

            if (ChestRewardCollected != null && rewardResult.chest != null)
            {
                ChestRewardCollected(rewardResult.chest, defId, reputationType);
            }

            if (HeroPartRewardCollected != null && rewardResult.heroPart != null)
            {
                HeroPartRewardCollected(rewardResult.heroPart, defId, reputationType);
            }

            // The effect is placed on the top canvas at the reward widget's bottom-left corner
            // (corners[0]), projected to a 0..1 viewport point and scaled by the canvas size.
            // Example: viewport (0.25, 0.5) on a 1080x1920 canvas gives (270, 960).
            if (rewardResult.resource != null && _grabResourceEffectPrefab != null)
            {
                var topCanvas = FindObjectOfType<TopCanvas>();
                var effect = _grabResourceEffectPrefab.InstantiateInParent<GrabResourceGuiEffect>(topCanvas.transform, false);
                effect.Init(rewardResult.resource.type, "+" + rewardResult.resource.amount);

                var corners = new Vector3[4];
                (_reward.transform as RectTransform).GetWorldCorners(corners);
                var onScreenPoint = (Vector2)CameraManager.Instance.UiCamera.WorldToViewportPoint(corners[0]);
                onScreenPoint.Scale(topCanvas.CanvasRect.size);
                (effect.transform as RectTransform).anchoredPosition = onScreenPoint;
            }
            
            _dataCenter.Missions.TryContinueMission(defId, reputationType);
        }

        /// <summary>
        /// Called by the global tick at the end time; it finishes the mission by command and
        /// reports the row as toggled off.
        /// </summary>
        private void OnTimeElapsed()
        {
            _logic.Commands.FinishMissionByTime(MissionType);

            if (this.Toggled != null)
            {
                this.Toggled(this, false);
            }
        }

        /// <summary>
        /// A timed mission switches to TimeElapsed before UpdateState so it shows the waiting text.
        /// A non-timed mission that is finished on its last stage with a current quest is removed
        /// by command.
        /// </summary>
        private void OnMissionFinished(bool finished)
        {
            if (IsTimeMission)
            {
                State = ElementState.TimeElapsed;
            }

            UpdateState();

            if (!IsTimeMission && finished && State == ElementState.Finished &&
                MissionState.currentStageIndex == MissionState.questStates.Length - 1 &&
                !string.IsNullOrEmpty(MissionState.currentStageReputationType))
            {
                _logic.Commands.RemoveFinishedMission(MissionType);
            }
        }

        /// <summary>
        /// Finished or timed-out rows ignore toggles.
        /// </summary>
        public void ToggleHandler(bool on)
        {
            if (State == ElementState.TimeElapsed || State == ElementState.Finished)
            {
                return;
            }

            if (Toggled != null)
            {
                Toggled(this, on);
            }
        }

        /// <summary>
        /// For timed missions, the target time is the next regular mission time for "regular"
        /// missions, the next temporary mission time once timed out, or else the end time. The
        /// remaining time goes into both timer texts.
        /// </summary>
        private void Update()
        {
            if (IsTimeMission)
            {
                var time = (MissionType == "regular" ? (long)_logic.Data.self.missions.nextRegularMissionTime :
                    (State == ElementState.TimeElapsed ? (long)_logic.Data.self.missions.nextTemporaryMissionTime : (long)MissionState.endTime)) - _logic.TimeProvider.GetTime();
                _timerNoCurrentQuestText.text = _timerText.text =  Locale.TryGet("end_in", Rambo.Utils.Converter.MsToFormatedString(time));
            }
        }
    }
}
