/*
 * Client-side model of the player's clan that mirrors shared clan state into local resources,
 * timers and dialogs, and forwards clan actions to the server. Shared-logic events drive it. A
 * clan change rebuilds the resource table, subscribes to that clan's data events and re-arms the
 * factory, perk-research, war and matchmaking ticks, whose expiry sends the matching server
 * command. Clan-removal notices and war-end reports that arrive during a fight or loading are
 * stored and shown on the next game-state change that allows them. OnInitializationComplete should
 * run once player data is loaded, because it reads and subscribes to the player's donate
 * experience and role directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Clan;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Locale;
using Elravan.Server;

namespace Rambo.Models
{
    public partial class ClanManager
    {
        public const string ClubDefId = "clanClub";

        /// <summary>
        /// The order matters: GetAttackNumber and GetWarEndTimeLeft use a stage's index in this
        /// list to decide which stages come before or after the current one.
        /// </summary>
        public static readonly List<string> WAR_STAGES = new List<string>
                                                             {
                                                                 "scout", "firstPeriod", "secondPeriod"
                                                             };

        private readonly ISharedLogic _sharedLogic;
        private readonly DataCenter _dataCenter;
        private readonly GuiManager _guiManager;
        private readonly ITickScheduler _scheduler;
        /// <summary>
        /// Fires at the end time of the clan's current perk-grade research; GetPerkResearchTimeLeft
        /// reads its ExpiresAt.
        /// </summary>
        protected ITickEvent _perkResearchTickEvent;
        /// <summary>
        /// Scheduled at the last factory time plus the configured timeout, and calls
        /// CollectFactoryResources when it fires.
        /// </summary>
        protected ITickEvent _factoryResourcesTick;
        private ClanWarTicker _warTicker;
        private MatchmakingTicker _matchmakingTicker;
        private readonly ClanInfoManager _clanInfoManager;
        /// <summary>
        /// War-end report received while a fight or loading was running, kept until
        /// OnGameStateChanged can show it.
        /// </summary>
        private BattleReport _pendingBattleReport;
        /// <summary>
        /// Kicked flag (Key) and removed hero ids (Value) held back by OnClanRemoved for the same
        /// deferred display.
        /// </summary>
        private Pair<bool, int[]> _pendingClanRemovedData;
        /// <summary>
        /// Last known role of the player, compared against each new role in OnClanRoleChanged;
        /// empty until a role string has been seen.
        /// </summary>
        private ClanMemberRole? _role;
        /// <summary>
        /// Donate level computed in OnInitializationComplete; OnDonateExpReached sends a stats
        /// event only when a new level is above it. It stays 0 when the player has no positive
        /// donate experience.
        /// </summary>
        private int _oldLevel;

        /// <summary>
        /// Both flags start true so the first Consume call reports that the top lists need loading.
        /// </summary>
        public bool _needUpdateDonateTop = true;
        public bool _needUpdateSpeedupTop = true;

        public event Action<int> OnExpChanged;

        public ClanResources Resources{ get; private set; }

        /// <summary>
        /// Subscribes to the shared clan events before anything else. If a clan is already loaded,
        /// OnClanChanged runs at once so resources and timers are ready without waiting for a
        /// change event.
        /// </summary>
        public ClanManager(ISharedLogic sharedLogic, DataCenter dataCenter, GuiManager guiManager, ITickScheduler scheduler,
                             BattleReportsManager battleReportsManager)
        {
            _sharedLogic = sharedLogic;
            _dataCenter = dataCenter;
            _guiManager = guiManager;
            _scheduler = scheduler;
            _clanInfoManager = new ClanInfoManager(_sharedLogic);

            _sharedLogic.ClanJoined += OnClanJoined;
            _sharedLogic.ClanRemoved += OnClanRemoved;
            battleReportsManager.WarEndReportReceived += OnWarEndReportReceived;
            _sharedLogic.ClanChanged += OnClanChanged;

           if(_sharedLogic.Clan != null)
           {
               OnClanChanged(_sharedLogic.Clan);
           }
        }

        /// <summary>
        /// Pending clan messages are held back only while the game is in a fight or loading.
        /// </summary>
        private bool CanShowPendingMessages(GameState gameState)
        {
            return !(gameState.IsFight || gameState.IsLoading);
        }

        private void OnWarEndReportReceived(BattleReport report)
        {
            if(!CanShowPendingMessages(GameStateManager.GameState))
            {
                _pendingBattleReport = report;
                // Removing the handler before adding it keeps exactly one subscription, however
                // many reports or removals are deferred.
                GameStateManager.GameStateChanged -= OnGameStateChanged;
                GameStateManager.GameStateChanged += OnGameStateChanged;
            }
            else
            {
                var dialog = _guiManager.Show<ClanWarEndWindow>();
                dialog.Init(report);
            }
        }

        /// <summary>
        /// Runs on every game-state change while subscribed; in a fight or loading state it does
        /// nothing, so the stored data waits for the next state.
        /// </summary>
        private void OnGameStateChanged(GameState gameState)
        {
            if(!CanShowPendingMessages(gameState))
            {
                return;
            }

            // The removal message is shown before the war-end report, and each stored item is
            // cleared after display so it is shown once.
            if(_pendingClanRemovedData != null)
            {
                ShowClanRemovedMessage(_pendingClanRemovedData.Key, _pendingClanRemovedData.Value);
                _pendingClanRemovedData = null;
            }

            if(_pendingBattleReport != null)
            {
                var dialog = _guiManager.Show<ClanWarEndWindow>();
                dialog.Init(_pendingBattleReport);
                _pendingBattleReport = null;
            }
        }

        public void GetClanInfo(string clanId, bool requestFullData, Action<ClanInfoManager.ClanInfo> onDone, bool forceRequest = true)
        {
            _clanInfoManager.GetClanInfo(clanId, requestFullData, onDone, forceRequest);
        }

        public ClanInfoManager.ClanInfo GetCachedClanInfo(string clanId)
        {
            return _clanInfoManager.GetCachedClanInfo(clanId);
        }

        public void StopRequestClanInfo(string clanId)
        {
            _clanInfoManager.StopRequestClanInfo(clanId);
        }

        public ClanData OwnClan { get { return _sharedLogic.Clan; }}

        /// <summary>
        /// Ignores a null clan. Otherwise it builds a fresh resource table from the clan's values,
        /// hooks the clan's change events so later server updates reach this manager, and restarts
        /// each timer from the new clan's data.
        /// </summary>
        private void OnClanChanged(ClanData clan)
        {
            if(clan == null)
            {
                return;
            }
            // Player data may not exist yet when the constructor calls this;
            // OnInitializationComplete subscribes to role changes in that case.
            if(_sharedLogic.Data != null)
            {
                SubscribeToRoleChange();
            }

            Resources = ClanResources.Create(new Dictionary<string, int>());
            foreach(var r in clan.resources)
            {
                SetResource(r.Key, r.Value);
            }

            clan.lastFactoryTimeChanged += OnFactoryTimeChanged;
            // Called by hand so the factory tick is scheduled from the current value, not only
            // after the next change.
            OnFactoryTimeChanged(clan.lastFactoryTime);
            clan.resources.ItemChanged += SetResource;
            clan.perkGradeResearchChanged += ClanOnPerkGradeResearchChanged;
            clan.expChanged += ClanOnExpChanged;
            clan.donateLogsChanged += ClanOnDonateLogsChanged;
            clan.speedupLogsChanged += ClanOnSpeedupLogsChanged;
            clan.lastWarResultInfoChanged += ApplyLastWarResult;

            InitPerkResearchTimer();
            InitClanWar();

            // The previous ticker still listens to its own clan's events, so it is disposed before
            // a ticker for the new clan is built.
            if(_matchmakingTicker != null)
            {
                _matchmakingTicker.Dispose();
            }
            _matchmakingTicker = new MatchmakingTicker(clan, _sharedLogic);

            _dataCenter.ClanGlobalMapView.Init();
        }

        /// <summary>
        /// A null role string is ignored. When the player is on the carrier screen and the stored
        /// role's IsUpwards check against the new role holds, the carrier is reloaded and a warning
        /// is shown; the stored role is updated in every non-null case.
        /// </summary>
        private void OnClanRoleChanged(string role)
        {
            if(role == null)
            {
                return;
            }
            var newRole = ClanMemberRole.Create(role);

            if(GameStateManager.GameState.IsCarrier && _role.HasValue  &&  _role.Value.IsUpwards(newRole))
            {
                GameStateManager.GoToCarrier(_sharedLogic.Clan, null);
                _guiManager.ShowWarning(Locale.TryGet("clan_role_lowered"));
            }
            _role = newRole;
        }

        /// <summary>
        /// Sends ApplyLastWarResult only when the result's war id differs from the player's
        /// lastClanWarId. A missing id counts as -1, so any result with a real war id is applied.
        /// </summary>
        private void ApplyLastWarResult(ClanWarResultServiceData clanWarResult)
        {
            if(clanWarResult == null)
            {
                return;
            }
            if(_sharedLogic.Data.self.lastClanWarId.GetValueOrDefault(-1) == clanWarResult.warId)
            {
                return;
            }
            _sharedLogic.ServerCommands.ApplyLastWarResult();
        }

        /// <summary>
        /// Reads player data directly, so it needs Data to be loaded. The donate-experience
        /// subscription is made even when the player has no clan; the log cleanup, war result and
        /// role steps run only with a clan.
        /// </summary>
        public void OnInitializationComplete()
        {
            if(_sharedLogic.Data.self.player.clanDonateExp.HasValue && _sharedLogic.Data.self.player.clanDonateExp > 0)
            {
                _oldLevel = _sharedLogic.Queries.ClanDonateExpToLevel(_sharedLogic.Data.self.player.clanDonateExp.Value);
            }
            _sharedLogic.Data.self.player.clanDonateExpChanged += OnDonateExpReached;

            if (_sharedLogic.Clan == null)
                return;

            TryCleanDonateLogs();
            TryCleanSpeedupLogs();
            ApplyLastWarResult(_sharedLogic.Clan.lastWarResultInfo);
            SubscribeToRoleChange();
        }

        /// <summary>
        /// The role is read once for the current value, and the handler is removed before it is
        /// added so repeated calls from OnClanChanged and here leave one subscription.
        /// </summary>
        private void SubscribeToRoleChange()
        {
            if(_sharedLogic.Data.self.clanRole != null)
            {
                _role = ClanMemberRole.Create(_sharedLogic.Data.self.clanRole);
            }

            _sharedLogic.Data.self.clanRoleChanged -= OnClanRoleChanged;
            _sharedLogic.Data.self.clanRoleChanged += OnClanRoleChanged;
        }

        /// <summary>
        /// Returns -1 without a clan or war and 0 during scouting. Otherwise it counts the attacks
        /// of all stages before the current one, adds those used in this stage, and caps the result
        /// at the total minus one.
        /// </summary>
        public int GetAttackNumber()
        {
            if(_sharedLogic.Clan == null || _sharedLogic.Clan.war == null)
            {
                return -1;
            }
            if(_sharedLogic.Clan.war.IsScout())
            {
                return 0;
            }

            string userId = _sharedLogic.Data.self.userId;
            string currentWarStage = _sharedLogic.Clan.war.stage;
            int attackedTotal = 0;
            int fullAttacks = 0;
            for(int i = 0; i < WAR_STAGES.Count; i++)
            {
                // Example: scout 0, firstPeriod 2 and secondPeriod 3 attacks, in secondPeriod with
                // 1 left: attackedTotal is 2 and fullAttacks is 5, so 3 - 1 + 2 = 4 and Min(4, 4)
                // gives 4. With 0 left the sum is 5, which the cap turns into 4.
                int stageAttacks = _sharedLogic.Defs.clan.war.stages[WAR_STAGES[i]].attacks;

                if(i < WAR_STAGES.IndexOf(currentWarStage))
                {
                    attackedTotal += stageAttacks;
                }
                fullAttacks += stageAttacks;
            }

            int fullAttacksInCurrentStage = _sharedLogic.Defs.clan.war.stages[currentWarStage].attacks;
            int leftAttacksInStage = _sharedLogic.Clan.war.members[userId].attacksLeft[currentWarStage];
            return Math.Min(fullAttacksInCurrentStage - leftAttacksInStage + attackedTotal, fullAttacks - 1);
        }

        /// <summary>
        /// Squads are stored per attack number, so this returns the set for the attack
        /// GetAttackNumber reports. It returns null when nothing is stored for that number, which
        /// includes -1 when there is no war.
        /// </summary>
        public Dictionary<int, SquadModel> GetCurrentSquads()
        {
            var attack = GetAttackNumber();
            if(_sharedLogic.Data.self.clanWarSquads == null || !_sharedLogic.Data.self.clanWarSquads.ContainsKey(attack))
            {
                return null;
            }

            var squads = new Dictionary<int, SquadModel>();
            foreach(var squad in _sharedLogic.Data.self.clanWarSquads[attack])
            {
                squads[squad.Key] = new SquadModel(_dataCenter.HeroesModel, squad.Value, squad.Key);
            }
            return squads;
        }

        /// <summary>
        /// Takes the field by reference so the caller's slot is cleared as well as disposed,
        /// letting later null checks see that no tick is pending.
        /// </summary>
        private void DisposeTick(ref ITickEvent evt)
        {
            if (evt != null)
                evt.Dispose();

            evt = null;
        }

        private void ClanOnPerkGradeResearchChanged(PerkGradeResearch perkGradeResearch)
        {
            InitPerkResearchTimer();
        }

        /// <summary>
        /// Nothing is scheduled without a clan id. A null time counts as 0, so the tick is set at
        /// the timeout value alone.
        /// </summary>
        private void OnFactoryTimeChanged(double? time)
        {
            if(_sharedLogic.Clan == null || _sharedLogic.Clan.id == null)
            {
                return;
            }

            DisposeTick(ref _factoryResourcesTick);

            _factoryResourcesTick = _sharedLogic.GlobalTicks.AddAt(time.GetValueOrDefault() + _sharedLogic.Defs.clan.factoryTickTimeout,
                                                                   CollectFactoryResources);
        }

        /// <summary>
        /// Milliseconds since the clan's last factory collection, by the time provider's clock; 0
        /// without a clan. A missing last time counts as 0, which yields the current time itself.
        /// </summary>
        public long GetFactoryTickElapsedTime()
        {
            if(OwnClan != null)
            {
                return _sharedLogic.TimeProvider.GetTime() - (long)OwnClan.lastFactoryTime.GetValueOrDefault();
            }
            return 0;
        }

        private void SetResource(string res, int? value)
        {
            Resources.SetResource(res, value);
        }

        /// <summary>
        /// Clan ticks are cancelled even when oldClan is null. With a clan, the leave is sent to
        /// stats and clan battle reports are dropped, and then the notice is shown in one of three
        /// ways: on the clan screens the player is sent home first, during a fight or loading it is
        /// deferred, otherwise it is shown at once.
        /// </summary>
        private void OnClanRemoved(ClanData oldClan, bool kicked, int[] removedHeroes)
        {
            DisposeTick(ref _factoryResourcesTick);
            DisposeTick(ref _perkResearchTickEvent);

            if(oldClan == null)
            {
                return;
            }

            var @event = MellanoStats.CreateEvent<ClanLeftEvent>();
            @event.FillClanData(oldClan);
            MellanoStats.SendEvent(@event);

            _dataCenter.BattleReportsManager.RemoveAllClanBattleReports();

            if(GameStateManager.GameState.IsClan || GameStateManager.GameState.IsClanGlobalMap)
            {
                // The dialogs are opened inside the callback so they appear after the home screen
                // has loaded, not on the clan screen being left.
                GameStateManager.ReturnHome(() =>
                                   {
                                       _guiManager.CloseAllDialogs();
                                       ShowHeroesRemovedDialog(removedHeroes);
                                       _guiManager.ShowAlert(Locale.TryGet(kicked ? "clan_kicked_message" : "clan_left_message"));
                                   });
            }
            else if(!CanShowPendingMessages(GameStateManager.GameState))
            {
                GameStateManager.GameStateChanged -= OnGameStateChanged;
                GameStateManager.GameStateChanged += OnGameStateChanged;
                _pendingClanRemovedData = new Pair<bool, int[]>{Key = kicked, Value = removedHeroes};
            }
            else
            {
                ShowClanRemovedMessage(kicked, removedHeroes);
            }
        }

        /// <summary>
        /// An empty or null array shows no dialog.
        /// </summary>
        private void ShowHeroesRemovedDialog(int[] heroes)
        {
            if(heroes != null && heroes.Length > 0)
            {
                var heroesRemovedDialog = _guiManager.Show<HeroRemovedDialog>();
                heroesRemovedDialog.Init(heroes);
            }
        }

        /// <summary>
        /// A player who left of their own accord gets only the heroes dialog here; the kick message
        /// is shown only when kicked is true.
        /// </summary>
        private void ShowClanRemovedMessage(bool kicked, int[] removedHeroes)
        {
            ShowHeroesRemovedDialog(removedHeroes);
            if(kicked)
            {
                _guiManager.Show<SimpleDialog>().InitOkDialog("clan_label", "clan_kicked_message", "close_button");
            }
        }

        private void OnClanJoined(string clanId)
        {
            var @event = MellanoStats.CreateEvent<ClanJoinEvent>();
            @event.FillClanData(_sharedLogic.Clan);
            MellanoStats.SendEvent(@event);
        }

        /// <summary>
        /// Uses two single-use handlers that detach both themselves and each other, so whichever of
        /// ClanChanged or ClanCreateError fires first ends the wait. A null clan in the change
        /// event detaches them without calling onDone or onError.
        /// </summary>
        public void CreateClan(string name, string desc, bool open, int minLevel, int minRating, int logo, bool spendReal, Action onDone, Action<string> onError)
        {
            Action<ClanData> onClanChanged = null;
            Action<string> onClanCreateError = null;

            onClanChanged = (ClanData clan) =>
                {
                    _sharedLogic.ClanChanged -= onClanChanged;
                    _sharedLogic.ClanCreateError -= onClanCreateError;

                    if(clan == null)
                    {
                        return;
                    }

                    var @event = MellanoStats.CreateEvent<ClanCreatedEvent>();
                    @event.FillClanData(clan);
                    MellanoStats.SendEvent(@event);

                    if(onDone != null) onDone();
                };
            onClanCreateError = (string error) =>
                {
                    _sharedLogic.ClanChanged -= onClanChanged;
                    _sharedLogic.ClanCreateError -= onClanCreateError;

                    if(onError != null) onError(error);
                };

            _sharedLogic.ClanChanged += onClanChanged;
            _sharedLogic.ClanCreateError += onClanCreateError;

            // Creation goes through the local command batch, not a server command; the result
            // arrives through the events above, so no onDone is passed here.
            ExecuteCommand(() => _sharedLogic.Commands.CreateClan(name, desc, open, minLevel, minRating, logo, spendReal), null);
        }

        /// <summary>
        /// A null experience counts as 0. The event reports newLevel + 1, one above the index
        /// returned by ClanDonateExpToLevel.
        /// </summary>
        private void OnDonateExpReached(int? exp)
        {
            int newLevel = _sharedLogic.Queries.ClanDonateExpToLevel(exp == null ? 0 : exp.Value);
            if(newLevel > _oldLevel)
            {
                var @event = MellanoStats.CreateEvent<ClanDonateLevelEvent>();
                @event.NewLevel = newLevel + 1;
                MellanoStats.SendEvent(@event);
            }
        }

        /// <summary>
        /// Returns true as soon as any donateable resource has no balance left under the current
        /// donate level's limit. Example: limit 500 with 500 donated gives a balance of 0 and
        /// returns true. A resource with no donate entry counts as 0 donated.
        /// </summary>
        public bool DonateLimitReached()
        {
            var def = _sharedLogic.Queries.GetClanDonateLevelDef();

            foreach(var resName in Resources.DonateableResources)
            {
                int donatedValue = 0;

                if(_sharedLogic.Data.self.clanDonateResources != null)
                {
                    _sharedLogic.Data.self.clanDonateResources.TryGetValue(resName, out donatedValue);
                }

                int resourceBalance = def.limitResources[resName] - donatedValue;
                if(resourceBalance <= 0)
                {
                    return true;
                }
            }
            return false;
        }

        public void ChangeClan(string desc, bool open, int minLevel, int minRating, int logo, Action onDone)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.ChangeClan(desc, open, minLevel, minRating, logo), onDone);
        }

        public void JoinClan(string clanId, string message, Action onDone)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.JoinClan(clanId, message), onDone);
        }

        public void WithdrawRequest(Action onDone)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.WithdrawClanRequest(), onDone);
        }

        public void LeaveClan(Action onDone)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.LeaveClan(), onDone);
        }

        public void RemoveClan(Action onDone)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.RemoveClan(), onDone);
        }

        public void ChangeClanLeader(string userId, Action onDone)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.ChangeClanLeader(userId), onDone);
        }

        public void AcceptClanRequest(string requestId)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.AcceptClanRequest(requestId), null);
        }

        public void RejectClanRequest(string requestId)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.RejectClanRequest(requestId), null);
        }

        public void ChangeRole(string userId, ClanMemberRole role)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.ChangeClanMemberRole(userId, role.ToString()), null);
        }

        public void RemoveClanMember(string memberId, Action onDone)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.RemoveClanMember(memberId), onDone);
        }

        public void CreateCarrier()
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.CreateCarrier(), null);
        }

        public void CollectFactoryResources()
        {
            ExecuteServerCommand(()=>_sharedLogic.ServerCommands.CollectFactoryResources(), null);
        }

        public void SpeedupClanMapItemState(int mapItemId, double speedupValue)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.SpeedupClanMapItemState(mapItemId, speedupValue), null);
        }

        public void DonateResources(Dictionary<string, int> resources, bool spendReal, Action onDone)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.DonateResources(resources, spendReal), onDone);
        }

        public void ResearchPerkPackNextGrade(string treeId, string packId, Action onDone)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.ResearchPerkPackNextGrade(treeId, packId), onDone);
        }

        public void SpeedupPerkResearch(double speedupValue, Action onDone)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.SpeedupPerkResearch(speedupValue), onDone);
        }

        public void UseClanWarRewards(string resType, Action onDone)
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.UseClanWarReward(resType), onDone);
        }

        /// <summary>
        /// Runs the command at once and calls onDone when its task completes; the task argument of
        /// Complete is ignored, so onDone runs whatever the outcome.
        /// </summary>
        private void ExecuteServerCommand(Func<IProcessingTask> command, Action onDone)
        {
            var task = command();
            task.Complete += _ =>
                                 {
                                     if(onDone != null) onDone();
                                 };
        }

        /// <summary>
        /// Wraps the action in a command batch sent through ExecuteAndSendBatch and calls onDone on
        /// completion in the same way.
        /// </summary>
        private void ExecuteCommand(Action command, Action onDone)
        {
            var task = _sharedLogic.Commands.ExecuteAndSendBatch(command, true);
            task.Complete += (processingTask) =>
                                 {
                                     if(onDone != null) onDone();
                                 };
        }

        /// <summary>
        /// Looks up the player in the clan's member table; with no clan or no entry,
        /// ClanMemberRole.Create receives null.
        /// </summary>
        public ClanMemberRole GetSelfRole()
        {
            ClanMember selfClanMember = null;
            if(_sharedLogic.Clan != null)
            {
                _sharedLogic.Clan.members.TryGetValue(_sharedLogic.Data.self.userId, out selfClanMember);
            }
            return ClanMemberRole.Create(selfClanMember);
        }

        /// <summary>
        /// Needs a loaded clan, as it reads the clan's war directly.
        /// </summary>
        public WarMapRestriction GetSelfMapRestriction()
        {
            return new WarMapRestriction(GetSelfRole(), _sharedLogic.Clan.war);
        }

        /// <summary>
        /// Subscribes to war changes and applies the current war at once, so a ticker exists when a
        /// war is already running.
        /// </summary>
        private void InitClanWar()
        {
            if(_sharedLogic.Clan == null)
                return;

            _sharedLogic.Clan.warChanged += OnWarChanged;
            OnWarChanged(_sharedLogic.Clan.war);
        }

        /// <summary>
        /// Any previous ticker is disposed first; when the war is null, the old ticker is disposed
        /// and no new one is made.
        /// </summary>
        private void OnWarChanged(ClanWarData war)
        {
            if(_warTicker != null)
            {
                _warTicker.Dispose();
            }
            if(war != null)
            {
                _warTicker = new ClanWarTicker(war, _sharedLogic);
            }
        }

        /// <summary>
        /// Without a running research the old tick is left untouched. Otherwise it is replaced by
        /// one at the research end time, which keeps a single pending tick per research.
        /// </summary>
        private void InitPerkResearchTimer()
        {
            if (_sharedLogic.Clan == null || _sharedLogic.Clan.perkGradeResearch == null)
                return;

            DisposeTick(ref _perkResearchTickEvent);

            _perkResearchTickEvent = _scheduler.AddAt(_sharedLogic.Clan.perkGradeResearch.endTime, OnPerkResearchTick);
        }

        /// <summary>
        /// The research has reached its end time: the server finalizes the grade.
        /// </summary>
        private void OnPerkResearchTick()
        {
            ExecuteServerCommand(() => _sharedLogic.ServerCommands.FinalizeResearchPerkGrade(), null);
        }

        /// <summary>
        /// Scheduled expiry minus the current time, or 0 when no research tick exists.
        /// </summary>
        public long GetPerkResearchTimeLeft()
        {
            if(_perkResearchTickEvent != null)
            {
                return (long)_perkResearchTickEvent.ExpiresAt - _sharedLogic.TimeProvider.GetTime();
            }
            return 0;
        }

        /// <summary>
        /// Needs a running research. Prices the given time against the grade's full research time
        /// and returns only the "real" resource entry of the cost.
        /// </summary>
        public int GetPerkSpeedupCost(long value)
        {
            var def = _sharedLogic.Queries.GetClanPerkGrade(_sharedLogic.Clan.perkGradeResearch.treeId,
                                                            _sharedLogic.Clan.perkGradeResearch.packId,
                                                            _sharedLogic.Clan.perkGradeResearch.gradeIndex);
            return _sharedLogic.Queries.GetSpeedUpCost(value, def.researchTime)["real"];
        }

        /// <summary>
        /// Picks the configured speedup step at index and fits it to the time still left. A step no
        /// longer than the remaining time is used as it stands. A longer step becomes the finishing
        /// step, set to exactly the remaining time, when it is the first step or the previous step
        /// still fits; otherwise it is disabled. Example: steps 60000, 300000, 900000 with 200000
        /// left: index 1 becomes 200000 with finish set, and index 2 is disabled because 300000 is
        /// already above 200000.
        /// </summary>
        public void GetPerkSpeedUpValues(int index, out long speedupValue, out int cost, out bool finish, out bool enabled)
        {
            long finishTime = (long)_sharedLogic.Clan.perkGradeResearch.endTime - _sharedLogic.TimeProvider.GetTime();
            speedupValue = _sharedLogic.Defs.commonVariables.speedupValues[index];
            enabled = true;
            finish = false;
            if(speedupValue > finishTime)
            {
                long prevValue = -1;
                if(index - 1 >= 0)
                {
                    prevValue = _sharedLogic.Defs.commonVariables.speedupValues[index - 1];
                }
                if(prevValue == -1 || prevValue <= finishTime)
                {
                    speedupValue = finishTime;
                    finish = true;
                }
                else
                {
                    enabled = false;
                }
            }
            cost = GetPerkSpeedupCost(speedupValue);
        }

        /// <summary>
        /// The speedup command is only wrapped in an action given to the dialog; a finishing step
        /// uses its own message without a duration.
        /// </summary>
        public void SpeedupPerk(int index, Action onSpeedup)
        {
            long speedupValue;
            int costValue;
            bool finish;
            bool enabled;
            GetPerkSpeedUpValues(index, out speedupValue, out costValue, out finish, out enabled);
            var costRes = new PlayerResources();
            costRes.SetResource("real", costValue);
            Action speedUp = () =>
                {
                    SpeedupPerkResearch(speedupValue, onSpeedup);
                };

            var message = finish ? Locale.TryGet("speedup_dialog_desc_finish")
                              : Locale.TryGet("speedup_dialog_desc", Converter.MsToFormatedString(speedupValue, withLabels: false, precise: false), _dataCenter.PlayerModel.GetResource("real"));

            SpeedupDialog.Show(_guiManager, Locale.TryGet("speedup_dialog_title"), message,
                                  costRes, null, speedUp);
        }

        /// <summary>
        /// Reads the clan's live table, not the local Resources copy, and returns 0 for an unknown
        /// name; it needs a loaded clan.
        /// </summary>
        public int GetResource(string resourceName)
        {
            if(!_sharedLogic.Clan.resources.ContainsKey(resourceName))
            {
                return 0;
            }
            return _sharedLogic.Clan.resources[resourceName];
        }

        /// <summary>
        /// Counts level thresholds passed in order and stops at the first one above exp. Example:
        /// thresholds 0, 100, 300 and exp 150 give 2.
        /// </summary>
        public int GetLevel(int exp)
        {
            int level = 0;
            foreach(var levelDef in _sharedLogic.Defs.clanLevels)
            {
                if(exp < levelDef.exp)
                    break;
                ++level;
            }
            return level;
        }

        public int GetCurrentLevel()
        {
            return GetLevel(_sharedLogic.Clan.exp);
        }

        private void ClanOnExpChanged(int exp)
        {
            if(OnExpChanged != null)
            {
                OnExpChanged(exp);
            }
        }

        /// <summary>
        /// True only when a dock level entry exists and is 0 or more.
        /// </summary>
        public bool HasDock()
        {
            return _sharedLogic.Data.self.levels.ContainsKey("dock") && _sharedLogic.Data.self.levels["dock"] >= 0;
        }

        /// <summary>
        /// Returns false as soon as any added amount would take the local balance above its
        /// capacity; a resource without a clan limit has capacity 0.
        /// </summary>
        public bool CanPassResourcesLimits(PlayerResources resourcesToAdd)
        {
            foreach(var res in resourcesToAdd)
            {
                int capacity = _dataCenter.ClanManager.GetResourceCapacity(res.Key);
                int result = Resources[res.Key] + res.Value;
                if(result > capacity)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when the current amount plus value reaches or exceeds capacity, so a resource
        /// without a limit entry (capacity 0) counts as filled for any sum of 0 or more.
        /// </summary>
        public bool IsStorageFilledForTribute(string resType, int value)
        {
            int capacity = 0;
            capacity = _dataCenter.ClanManager.GetResourceCapacity(resType);
            return GetResource(resType) + value >= capacity;
        }

        public bool IsResourcesEnough(PlayerResources requireResources, out PlayerResources deficitResources)
        {
            return Resources.IsEnough(requireResources, out deficitResources);
        }

        /// <summary>
        /// GetGradeIndex returns -1 for a pack not yet researched, which makes the first grade
        /// next; null is returned once the last grade has been reached.
        /// </summary>
        public ClanPerkGradeDef GetNextGradeDef(string treeId, string packId)
        {
            var gradeIndex = GetGradeIndex(treeId, packId);
            var treeDef = _sharedLogic.Defs.clanPerksTrees[treeId];
            var packDef = treeDef.packs[packId];

            ClanPerkGradeDef res = null;
            if(gradeIndex + 1 < packDef.grades.Length)
            {
                res = packDef.grades[gradeIndex + 1];
            }
            return res;
        }

        /// <summary>
        /// Returns -1 when the player has no perk trees, lacks the tree, or has no entry for the
        /// pack in it.
        /// </summary>
        public int GetGradeIndex(string treeId, string packId)
        {
            int gradeIndex = -1;
            Dictionary<string, int> tree = null;
            if(_sharedLogic.Data.self.clanPerksTrees != null && _sharedLogic.Data.self.clanPerksTrees.ContainsKey(treeId))
            {
                tree = _sharedLogic.Data.self.clanPerksTrees[treeId];
            }
            else
            {
                return gradeIndex;
            }

            if (tree.ContainsKey(packId))
            {
                gradeIndex = tree[packId];
            }
            return gradeIndex;
        }

        private void ClanOnDonateLogsChanged(DonateLog[] donateLogs)
        {
            _needUpdateDonateTop = true;
        }

        /// <summary>
        /// Reads and resets the flag, so only the first caller after a log change sees true.
        /// </summary>
        public bool ConsumeNeedUpdateDonateTop()
        {
            var result = _needUpdateDonateTop;
            _needUpdateDonateTop = false;
            return result;
        }

        private void ClanOnSpeedupLogsChanged(SpeedupLog[] logs)
        {
            _needUpdateSpeedupTop = true;
        }

        public bool ConsumeNeedUpdateSpeedupTop()
        {
            var result = _needUpdateSpeedupTop;
            _needUpdateSpeedupTop = false;
            return result;
        }

        /// <summary>
        /// The cutoff is the start of the current week; one clean command is sent as soon as any
        /// log is at or before it, and the loop stops there.
        /// </summary>
        private void TryCleanDonateLogs()
        {
            var logs = _sharedLogic.Clan.donateLogs;

            if(logs == null)
            {
                return;
            }

            var now = Converter.GetUnixTimeFromDateTime(Converter.GetStartOfWeekDateTime());

            foreach(var log in logs)
            {
                if(now >= log.time)
                {
                    _sharedLogic.ServerCommands.TryToCleanDonateLogs(now);
                    break;
                }
            }
        }

        /// <summary>
        /// Same weekly cutoff and single clean command as the donate logs, for speedup logs.
        /// </summary>
        private void TryCleanSpeedupLogs()
        {
            var logs = _sharedLogic.Clan.speedupLogs;

            if(logs == null)
            {
                return;
            }

            var now = Converter.GetUnixTimeFromDateTime(Converter.GetStartOfWeekDateTime());
            foreach(var log in logs)
            {
                if(now >= log.time)
                {
                    _sharedLogic.ServerCommands.TryToCleanSpeedupLogs(now);
                    break;
                }
            }
        }

        /// <summary>
        /// Time left in the current stage plus the full configured duration of every later stage. A
        /// stage name not in WAR_STAGES gives index -1, so all stages' durations are added.
        /// </summary>
        public long GetWarEndTimeLeft()
        {
            long time = 0;
            time += (long)_sharedLogic.Clan.war.stageEndTime - _sharedLogic.TimeProvider.GetTime();
            string currentStage = _sharedLogic.Clan.war.stage;
            int currentStageIndex = WAR_STAGES.IndexOf(currentStage);
            for(int i = currentStageIndex + 1; i < WAR_STAGES.Count; ++i)
            {
                time += (long)_sharedLogic.Defs.clan.war.stages[WAR_STAGES[i]].duration;
            }
            return time;
        }

        /// <summary>
        /// Null when the clan holds no unused war reward.
        /// </summary>
        public ClanResources GetClanWarUnusedResources()
        {
            if(_sharedLogic.Clan.unusedReward != null)
            {
                return ClanResources.Create(_sharedLogic.Clan.unusedReward);
            }
            return null;
        }

        /// <summary>
        /// Returns resource names in the order of Resources.ResourceOrder, keeping only those the
        /// clan has a limit for; without limits the list is empty.
        /// </summary>
        public IEnumerable<String> GetOrderedAvailableResources()
        {
            var res = new List<string>();
            if(_sharedLogic.Clan.resourceLimits != null)
            {
                foreach(var resOrder in Resources.ResourceOrder)
                {
                    if(_sharedLogic.Clan.resourceLimits.ContainsKey(resOrder))
                    {
                        res.Add(resOrder);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Capacity is the clan limit raised by the store perk value as a fraction. Example: limit
        /// 1000 with a perk value of 0.25 gives 1250. Returns 0 without a clan or a limit for the
        /// type.
        /// </summary>
        public int GetResourceCapacity(string resourceType)
        {

            if(_sharedLogic.Clan == null || _sharedLogic.Clan.resourceLimits == null || !_sharedLogic.Clan.resourceLimits.ContainsKey(resourceType))
            {
                return 0;
            }

            var defVal = (int)_sharedLogic.Clan.resourceLimits[resourceType];
            var plusPercent = _sharedLogic.Queries.GetPerksValueFromSelf("BuildingStore", resourceType);
            return (int)(defVal + defVal * plusPercent);
        }

        /// <summary>
        /// Keeps one global tick at the war's current stage end time and sends TickClanWar when it
        /// fires; each change of that time replaces the tick.
        /// </summary>
        private class ClanWarTicker : IDisposable
        {
            private readonly ClanWarData _war;
            private readonly ISharedLogic _logic;
            private ITickEvent _tick;

            public ClanWarTicker(ClanWarData war, ISharedLogic logic)
            {
                _war = war;
                _logic = logic;

                war.stageEndTimeChanged += OnStageEndTimeChanged;

                OnStageEndTimeChanged(war.stageEndTime);
            }

            private void OnStageEndTimeChanged(double time)
            {
                if(_tick != null) _tick.Dispose();
                _tick = _logic.GlobalTicks.AddAt(time, () => _logic.ServerCommands.TickClanWar());
            }

            /// <summary>
            /// Cancels the pending tick and detaches from the war so an old war can no longer
            /// schedule ticks.
            /// </summary>
            public void Dispose()
            {
                if(_tick != null) _tick.Dispose();
                _war.stageEndTimeChanged -= OnStageEndTimeChanged;
            }
        }

        /// <summary>
        /// Keeps one global tick at the earliest matchmaking deadline of the clan and sends
        /// TickMatchmaking when it fires; any change to the enemy search or either invitation
        /// recomputes it.
        /// </summary>
        private class MatchmakingTicker : IDisposable
        {
            private ClanData _clan;
            private ISharedLogic _logic;
            private ITickEvent _tick;

            public MatchmakingTicker(ClanData clan, ISharedLogic logic)
            {
                _clan = clan;
                _logic = logic;

                UpdateTick();

                _clan.findingEnemyChanged += OnFindingEnemyChanged;
                _clan.warInvitationChanged += OnInvitationChanged;
                _clan.sentWarInvitationChanged += OnInvitationChanged;
            }

            private void OnInvitationChanged(ClanWarInvitation invitation)
            {
                UpdateTick();
            }

            private void OnFindingEnemyChanged(double? findingEnemy)
            {
                UpdateTick();
            }

            /// <summary>
            /// Takes the search time and lowers it to each invitation's expiry that is earlier.
            /// Example: search at 500 and received invitation expiring at 300 give 300. With no
            /// search and no invitations, no tick is scheduled.
            /// </summary>
            private void UpdateTick()
            {
                if(_tick != null) _tick.Dispose();

                double? time = _clan.findingEnemy;
                if(_clan.warInvitation != null)
                {
                    if(time == null || (time != null && time.Value > _clan.warInvitation.expireTime))
                    {
                        time = _clan.warInvitation.expireTime;
                    }
                }
                if(_clan.sentWarInvitation != null)
                {
                    if(time == null || (time != null && time.Value > _clan.sentWarInvitation.expireTime))
                    {
                        time = _clan.sentWarInvitation.expireTime;
                    }
                }

                if(time != null)
                {
                    _tick = _logic.GlobalTicks.AddAt(time.Value, () => _logic.ServerCommands.TickMatchmaking());
                }
            }

            /// <summary>
            /// Cancels the tick and removes all three handlers so the replaced ticker stops
            /// reacting to the clan.
            /// </summary>
            public void Dispose()
            {
                if(_tick != null) _tick.Dispose();
                _clan.findingEnemyChanged -= OnFindingEnemyChanged;
                _clan.warInvitationChanged -= OnInvitationChanged;
                _clan.sentWarInvitationChanged -= OnInvitationChanged;
            }
        }
    }
}
