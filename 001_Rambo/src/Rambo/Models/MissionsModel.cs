/*
 * Keeps client-side wrappers in step with the player's mission data and turns changes in that data
 * into events and server commands. Start subscribes to the missions data, schedules a global tick
 * for the next regular and the next temporary mission time, and builds one CurrentMissionModel per
 * current mission and one ProcessedMissionModel per processed mission. The nested models watch
 * their own state and raise events, which the outer handlers re-raise unchanged to public
 * subscribers. When a scheduled tick fires, its handle is cleared and UpdateMissions is sent.
 * TryContinueMission shows dialog queues that lead to StartMissionStage, and Dispose undoes the
 * subscriptions and disposes every wrapper.
 */
using Assets.Scripts.Rambo.Gui;
using Elravan.Common;
using Elravan.SharedLogic;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using System.Linq;
using elravan.clientapi;

namespace Rambo.Models
{
    /// <summary>
    /// The constructor subscribes to nothing, so callers must call Start before any event can fire
    /// and Dispose when they are done.
    /// </summary>
    public class MissionsModel : IDisposable
    {
        /// <summary>
        /// Supplies the player data, definitions, commands and global tick scheduler that every
        /// method here reads.
        /// </summary>
        private readonly Rambo.SharedLogic.ISharedLogic _logic;
        /// <summary>
        /// Pending tick for the next regular mission time; null when none is scheduled or after it
        /// has fired.
        /// </summary>
        private ITickEvent _regularTickEvent;
        /// <summary>
        /// Pending tick for the next temporary mission time; null when none is scheduled or after
        /// it has fired.
        /// </summary>
        private ITickEvent _temporaryTickEvent;

        public event Action<string> MissionComplete;
        public event Action<string> MissionProgress;
        public event Action<string> QuestComplete;
        public event Action MissionContinued;
        public event Action<string> ProcessedMissionComplete;

        /// <summary>
        /// Wrappers for current missions, keyed by mission type (the same key the data's
        /// currentMissions uses); a wrapper is replaced whole whenever its entry changes.
        /// </summary>
        private readonly Dictionary<string, CurrentMissionModel> _currentMissions = new Dictionary<string, CurrentMissionModel>();
        /// <summary>
        /// Wrappers for processed missions, keyed by mission id.
        /// </summary>
        private readonly Dictionary<string, ProcessedMissionModel> _processedMissions = new Dictionary<string, ProcessedMissionModel>();

        public MissionsModel(Rambo.SharedLogic.ISharedLogic logic)
        {
            _logic = logic;
        }

        public void Start()
        {
            // With no missions data nothing is subscribed, and Dispose then skips the missions
            // handlers.
            if (_logic.Data.self.missions != null)
            {
                _logic.Data.self.missions.nextRegularMissionTimeChanged += OnNextRegularMissionTimeChanged;
                _logic.Data.self.missions.nextTemporaryMissionTimeChanged += OnNextTemporaryMissionTimeChanged;
                // Called directly once so that ticks are scheduled for the times already in the
                // data, not only for later changes.
                OnNextRegularMissionTimeChanged(_logic.Data.self.missions.nextRegularMissionTime);
                OnNextTemporaryMissionTimeChanged(_logic.Data.self.missions.nextTemporaryMissionTime);

                if (_logic.Data.self.missions.currentMissions != null)
                {
                    // Later additions, replacements and removals arrive through
                    // OnCurrentMissionsChanged; the loop below covers the entries already present.
                    _logic.Data.self.missions.currentMissions.ItemChanged += OnCurrentMissionsChanged;
                    foreach (var currentMissionInfo in _logic.Data.self.missions.currentMissions)
                    {
                        CurrentMissionModel currentMissionModel = new CurrentMissionModel(currentMissionInfo.Key, currentMissionInfo.Value, this);
                        currentMissionModel.QuestComplete += OnQuestComplete;
                        currentMissionModel.MissionComplete += OnMissionComplete;
                        currentMissionModel.MissionProgress += OnMissionProgress;
                        _currentMissions[currentMissionInfo.Key] = currentMissionModel;
                    }
                }
                // Processed missions follow the same pattern: the handler covers later changes and
                // the loop wraps the existing entries.
                _logic.Data.self.missions.processedMissions.ItemChanged += OnProcessedMissionsChanged;
                foreach (var processedMissionInfo in _logic.Data.self.missions.processedMissions)
                {
                    ProcessedMissionModel processedMissionModel = new ProcessedMissionModel(processedMissionInfo.Key, processedMissionInfo.Value);
                    processedMissionModel.ProcessedMissionComplete += OnProcessedMissionComplete;
                    _processedMissions[processedMissionInfo.Key] = processedMissionModel;
                }
            }
            else
            {
                UnityEngine.Debug.LogError("No missions?!  o_O");
            }
        }

        /// <summary>
        /// This handler and the three after it only re-raise a nested model's event on this model's
        /// matching public event, passing the mission type or id through; with no subscriber they
        /// do nothing.
        /// </summary>
        private void OnProcessedMissionComplete(string missionId)
        {
            if (ProcessedMissionComplete != null)
            {
                ProcessedMissionComplete(missionId);
            }
        }

        private void OnQuestComplete(string questId)
        {
            if (QuestComplete != null)
            {
                QuestComplete(questId);
            }
        }

        private void OnMissionProgress(string missionType)
        {
            if (MissionProgress != null)
            {
                MissionProgress(missionType);
            }
        }

        private void OnMissionComplete(string missionType)
        {
            if (MissionComplete != null)
            {
                MissionComplete(missionType);
            }
        }

        /// <summary>
        /// Any existing wrapper is disposed first so that it stops listening to the replaced state.
        /// A null state then removes the entry, and a non-null state stores a fresh wrapper in its
        /// place; for example, a new MissionState under "story" disposes the old "story" wrapper
        /// and stores a new one.
        /// </summary>
        private void OnCurrentMissionsChanged(string missionType, MissionState missionState)
        {
            if (_currentMissions.ContainsKey(missionType))
            {
                _currentMissions[missionType].Dispose();
            }
            // A null state means the entry was removed; these unsubscribes act on the wrapper just
            // disposed, whose Dispose has already cleared its events.
            if (missionState == null)
            {
                _currentMissions[missionType].QuestComplete -= OnQuestComplete;
                _currentMissions[missionType].MissionComplete -= OnMissionComplete;
                _currentMissions[missionType].MissionProgress -= OnMissionProgress;
                _currentMissions.Remove(missionType);
            }
            else
            {
                CurrentMissionModel currentMissionModel = new CurrentMissionModel(missionType, missionState, this);
                currentMissionModel.QuestComplete += OnQuestComplete;
                currentMissionModel.MissionComplete += OnMissionComplete;
                currentMissionModel.MissionProgress += OnMissionProgress;
                _currentMissions[missionType] = currentMissionModel;
            }
        }

        /// <summary>
        /// Processed entries have no removal branch: the given state always gets a new wrapper
        /// under the same id, after any old wrapper is disposed.
        /// </summary>
        private void OnProcessedMissionsChanged(string missionId, ProcessedMissionState missionState)
        {
            if (_processedMissions.ContainsKey(missionId))
            {
                _processedMissions[missionId].Dispose();
            }
            ProcessedMissionModel processedMissionModel = new ProcessedMissionModel(missionId, missionState);
            processedMissionModel.ProcessedMissionComplete += OnProcessedMissionComplete;
            _processedMissions[missionId] = processedMissionModel;
        }

        /// <summary>
        /// The old handle is disposed first, so at most one regular tick is pending; a new one is
        /// then added at nextTime on the global tick scheduler.
        /// </summary>
        private void OnNextRegularMissionTimeChanged(double nextTime)
        {
            DisposeTickEvent(ref _regularTickEvent);
            _regularTickEvent = _logic.GlobalTicks.AddAt(nextTime, OnRegularTickComplete);
        }

        /// <summary>
        /// The handle is cleared before the command is sent, so a later reschedule or Dispose does
        /// not dispose a tick that has already fired.
        /// </summary>
        private void OnRegularTickComplete()
        {
            DisposeTickEvent(ref _regularTickEvent);
            _logic.Commands.UpdateMissions();
        }

        /// <summary>
        /// Same rescheduling as the regular timer, using its own handle so that the two times never
        /// cancel each other.
        /// </summary>
        private void OnNextTemporaryMissionTimeChanged(double nextTime)
        {
            DisposeTickEvent(ref _temporaryTickEvent);
            _temporaryTickEvent = _logic.GlobalTicks.AddAt(nextTime, OnTemporaryTickComplete);
        }

        private void OnTemporaryTickComplete()
        {
            DisposeTickEvent(ref _temporaryTickEvent);
            _logic.Commands.UpdateMissions();
        }

        /// <summary>
        /// Works through ref so that the caller's field itself is nulled; a null handle is left
        /// alone, which makes repeated calls harmless.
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
        /// Fills a statistics event from the active quest of the mission's current stage. It sets
        /// the quest def id and difficulty, then the reward, checked in this order: resource type
        /// and amount, then chest with amount 1, then hero part with its id prefixed, so hero part
        /// def id "x" gives "heroPart_x". If no reputation type is chosen, evt is left untouched.
        /// </summary>
        public void SetTaskEventData(string missionType, ITaskEvent evt)
        {
            if (!string.IsNullOrEmpty(_logic.Data.self.missions.currentMissions[missionType].currentStageReputationType))
            {
                var missionState = _logic.Data.self.missions.currentMissions[missionType];
                // questStates is indexed first by stage and then by reputation type.
                var questState = missionState.questStates[missionState.currentStageIndex][missionState.currentStageReputationType];
                evt.QuestId = questState.defId;
                evt.Difficulty = questState.difficulty;
                if (questState.reward.resource != null)
                {
                    evt.RewardId = questState.reward.resource.type;
                    evt.RewardAmount = questState.reward.resource.amount;
                }
                else if (questState.reward.chest != null)
                {
                    evt.RewardId = questState.reward.chest;
                    evt.RewardAmount = 1;
                }
                else if (questState.reward.heroPart != null)
                {
                    evt.RewardId = "heroPart_" + questState.reward.heroPart.defId;
                    evt.RewardAmount = questState.reward.heroPart.amount;
                }
                else
                {
                    UnityEngine.Debug.LogError("Unknown quest reward type for statistics questId=" + questState.defId);
                }
            }
        }

        /// <summary>
        /// Raises MissionContinued first. If the def is the unfinished current mission of its type,
        /// the method shows its current stage's dialog (the first stage's dialog while the index is
        /// -1) and starts the stage with the reputation the player chooses; if that stage has no
        /// dialog, it starts the stage directly. Otherwise, a mission with end dialogs shows the
        /// end dialog keyed by prevReputationType.
        /// </summary>
        public void TryContinueMission(string missionDefId, string prevReputationType = "force")
        {
            if (MissionContinued != null)
            {
                MissionContinued();
            }
            MissionDef missionDef = _logic.Defs.missions[missionDefId];
            MissionState currentMissionState = null;
            // The wrapper dictionary decides whether the mission counts as current; the state
            // itself is then read from the data.
            if (_currentMissions.ContainsKey(missionDef.type))
            {
                currentMissionState = _logic.Data.self.missions.currentMissions[missionDef.type];
            }
            if ((currentMissionState != null) && (currentMissionState.defId == missionDefId) && !currentMissionState.finished)
            {
                string missionDialogId = missionDef.queue[0].dialogId;
                if (currentMissionState.currentStageIndex != -1)
                {
                    missionDialogId = missionDef.queue[currentMissionState.currentStageIndex].dialogId;
                }
                if (!string.IsNullOrEmpty(missionDialogId))
                {
                    MissionDialogDef missionDialogDef = _logic.Defs.missionDialogs[missionDialogId];
                    QuestNpcDialogQueue queue = new QuestNpcDialogQueue(_logic.Defs, missionDialogDef, currentMissionState);
                    queue.ReputationChosen += delegate(string reputationType)
                    {
                        StartMissionStage(missionDef.type, reputationType);
                    };
                    queue.Show();
                    // The mission is marked as seen right after the dialog is shown, before any
                    // reputation is chosen.
                    _logic.Commands.MarkMissionAsSeen();
                }
                else
                {
                    // Passing null makes StartMissionStage pick the stage's first reputation type.
                    StartMissionStage(missionDef.type, null);
                }
            }
            else if (missionDef.endDialog != null)
            {
                MissionDialogDef missionDialogDef = _logic.Defs.missionDialogs[missionDef.endDialog[prevReputationType]];
                QuestNpcDialogQueue queue = new QuestNpcDialogQueue(_logic.Defs, missionDialogDef, null);
                queue.Show();
            }
        }

        /// <summary>
        /// For a story cell, the cell id is built from its coordinates (3,5 gives "3x5") and mapped
        /// to a cell def id. The first story mission with a captureCell start condition on that id
        /// decides the result: if the mission also has a completeMission start condition, the
        /// result is whether that mission is processed and completed, otherwise true. Non-story
        /// cells, and cells that no story mission captures, give false.
        /// </summary>
        public bool CheckCompleteMissionConditionForStoryCell(GlobalMapCellDef cellDef)
        {
            GlobalMapCellStoryDef storyDef = cellDef as GlobalMapCellStoryDef;
            bool result = false;
            if (storyDef != null)
            {
                string cellId = cellDef.coords.x + "x" + cellDef.coords.y;
                string cellDefId = _logic.Defs.globalMapCellIndex[cellId];
                IEnumerable<KeyValuePair<string, MissionDef>> missionsList = _logic.Defs.missions.Where(x => x.Value.type == "story");
                foreach (var missionDefInfo in missionsList)
                {
                    MissionDef def = missionDefInfo.Value;
                    if (def.startConditions != null)
                    {
                        foreach (ConditionDef startCondition in def.startConditions)
                        {
                            if ((startCondition.captureCell != null) && (startCondition.captureCell.id == cellDefId))
                            {
                                // The completeMission condition is searched among all of this
                                // mission's start conditions, not only the captureCell one.
                                ConditionDef missionCompleteCondition = def.startConditions.ToList().Find(x => !string.IsNullOrEmpty(x.completeMission));
                                if (missionCompleteCondition != null)
                                {
                                    DispatchingDictionary<string, ProcessedMissionState, ProcessedMissionState> missions = _logic.Data.self.missions.processedMissions;
                                    result = missions.ContainsKey(missionCompleteCondition.completeMission) && missions[missionCompleteCondition.completeMission].isCompleted;
                                }
                                else
                                {
                                    result = true;
                                }
                                return result;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// When no reputation type is given, the method uses the first key the current stage's
        /// quest states enumerate (stage 0 while the index is -1) before sending the command.
        /// </summary>
        private void StartMissionStage(string missionType, string reputationType = null)
        {
            if (String.IsNullOrEmpty(reputationType))
            {
                var missionState = _logic.Data.self.missions.currentMissions[missionType];
                reputationType = missionState.questStates[(missionState.currentStageIndex != -1) ? missionState.currentStageIndex : 0].Keys.First();
            }
            _logic.Commands.StartMissionStageQuest(missionType, reputationType);
        }

        /// <summary>
        /// Cancels both ticks, unsubscribes from the missions data under the same null checks Start
        /// used, then disposes and clears every wrapper; a second call finds null handles and empty
        /// dictionaries.
        /// </summary>
        public void Dispose()
        {
            DisposeTickEvent(ref _regularTickEvent);
            DisposeTickEvent(ref _temporaryTickEvent);

            if (_logic.Data.self.missions != null)
            {
                if (_logic.Data.self.missions.currentMissions != null)
                {
                    _logic.Data.self.missions.currentMissions.ItemChanged -= OnCurrentMissionsChanged;
                }
                _logic.Data.self.missions.processedMissions.ItemChanged -= OnProcessedMissionsChanged;
                _logic.Data.self.missions.nextRegularMissionTimeChanged -= OnNextRegularMissionTimeChanged;
                _logic.Data.self.missions.nextTemporaryMissionTimeChanged -= OnNextTemporaryMissionTimeChanged;
            }
            foreach (var model in _currentMissions.Values)
            {
                model.Dispose();
            }
            _currentMissions.Clear();
            foreach (var model in _processedMissions.Values)
            {
                model.Dispose();
            }
            _processedMissions.Clear();
        }

        /// <summary>
        /// Wraps one current mission's state. It follows the quest of the chosen reputation type in
        /// the current stage and, on each count change, reports progress, quest completion or
        /// mission completion.
        /// </summary>
        private class CurrentMissionModel : IDisposable
        {
            public event Action<string> MissionComplete;
            public event Action<string> QuestComplete;
            public event Action<string> MissionProgress;

            private readonly string _missionType;
            private readonly MissionState _missionState;
            /// <summary>
            /// Back reference used only to fill statistics events.
            /// </summary>
            private readonly MissionsModel _missions;

            public CurrentMissionModel(string missionType, MissionState missionState, MissionsModel missions)
            {
                _missionType = missionType;
                _missionState = missionState;
                _missions = missions;

                _missionState.currentStageReputationTypeChanged += OnCurrentStageReputationTypeChanged;
                _missionState.questStatesChanged += OnQuestStatesChanged;

                // Run once here so that a reputation type already chosen at construction gets its
                // count subscription.
                OnCurrentStageReputationTypeChanged(_missionState.currentStageReputationType);
            }

            /// <summary>
            /// Any change to the quest states re-checks completion once a stage and reputation type
            /// are chosen; the count argument is unused.
            /// </summary>
            void OnQuestStatesChanged(DispatchingDictionary<string, MissionQuestState, MissionQuestState>[] _states)
            {
                if ((_missionState.currentStageIndex != -1) && !string.IsNullOrEmpty(_missionState.currentStageReputationType))
                {
                    OnCountChanged(0);
                }
            }

            /// <summary>
            /// Subscribes to the count of the current stage's quest for the given type; an empty
            /// type adds no subscription, and no earlier subscription is removed here.
            /// </summary>
            private void OnCurrentStageReputationTypeChanged(string currentReputationType)
            {
                if (!string.IsNullOrEmpty(currentReputationType))
                {
                    MissionQuestState questState = _missionState.questStates[_missionState.currentStageIndex][currentReputationType];
                    questState.countChanged += OnCountChanged;
                }
            }

            /// <summary>
            /// Ignores its argument and re-reads the active quest. At or above requiredCount, it
            /// sends a TaskCompletedEvent to statistics, then raises MissionComplete on the last
            /// stage (index Length-1, e.g. stage 2 of 3) and QuestComplete otherwise; on the last
            /// stage with no MissionComplete subscriber, QuestComplete is raised instead. Below
            /// requiredCount, it raises MissionProgress.
            /// </summary>
            private void OnCountChanged(int count)
            {
                MissionQuestState questState = _missionState.questStates[_missionState.currentStageIndex][_missionState.currentStageReputationType];
                if (questState.count >= questState.requiredCount)
                {
                    TaskCompletedEvent evt = MellanoStats.CreateEvent<TaskCompletedEvent>(false);
                    _missions.SetTaskEventData(_missionType, evt);
                    MellanoStats.SendEvent(evt, null);

                    if ((_missionState.currentStageIndex == _missionState.questStates.Length - 1) && (MissionComplete != null))
                    {
                        MissionComplete(_missionType);
                    } 
                    else if (QuestComplete != null)
                    {
                        QuestComplete(_missionType);
                    }
                }
                else if (MissionProgress != null)
                {
                    MissionProgress(_missionType);
                }
            }

            /// <summary>
            /// Removes the count subscription of the quest that is active now and the two state
            /// subscriptions, then drops all subscribers of the three events.
            /// </summary>
            public void Dispose()
            {
                if (!string.IsNullOrEmpty(_missionState.currentStageReputationType))
                {
                    MissionQuestState questState = _missionState.questStates[_missionState.currentStageIndex][_missionState.currentStageReputationType];
                    questState.countChanged -= OnCountChanged;
                }

                MissionComplete = null;
                _missionState.currentStageReputationTypeChanged -= OnCurrentStageReputationTypeChanged;
                _missionState.questStatesChanged -= OnQuestStatesChanged;
                QuestComplete = null;
                MissionProgress = null;
            }
        }

        /// <summary>
        /// Wraps one processed mission and raises ProcessedMissionComplete with its id only when
        /// isCompleted changes to true.
        /// </summary>
        private class ProcessedMissionModel : IDisposable
        {
            public event Action<string> ProcessedMissionComplete;

            private readonly string _missionId;
            private readonly ProcessedMissionState _missionState;

            public ProcessedMissionModel(string missionId, ProcessedMissionState missionState)
            {
                _missionId = missionId;
                _missionState = missionState;
                _missionState.isCompletedChanged += OnIsCompletedChanged;
            }

            private void OnIsCompletedChanged(bool isCompleted)
            {
                if (isCompleted && (ProcessedMissionComplete != null))
                {
                    ProcessedMissionComplete(_missionId);
                }
            }

            public void Dispose()
            {
                _missionState.isCompletedChanged -= OnIsCompletedChanged;
            }
        }
    }
}
