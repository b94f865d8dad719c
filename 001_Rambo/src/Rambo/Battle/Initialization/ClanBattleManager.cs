/*
 * Runs a clan-war attack from the request to the result screen, against either the enemy clan's
 * carrier or a single enemy clan member. The carrier path sends the attack command at once. The
 * member path first switches to the member's map and loads that player's state, and only then
 * sends the attack. When an attack completes, either path unserializes the battle defs and initial
 * state, starts the battle queue, records the player's war standing and sends a start analytics
 * event. InitBattleEndDialog later compares fresh war data with that record to fill the result
 * dialog and the win or loss event, and HandleError reports failures and returns to the clan
 * global map.
 */
namespace Rambo.Battle.Initialization
{
	using JsonFx.Json;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using haxe.root;
	using Elravan.Server;
	using Rambo.Gui;
	using Rambo.Gui.Controllers;
	using Rambo.Gui.Controllers.PreviewScreens;
	using rambo.battle;
	using Rambo.Models;
	using Rambo.SharedLogic;
	using Rambo.Mellano;
	using Rambo.Mellano.Events;
	using lanvetor.rambo.defData;
	using lanvetor.rambo.gameData;
	using lanvetor.rambo.clanData;

	internal class ClanBattleManager : BattleManager
    {
        /// <summary>
        /// Set only on the carrier path when the carrier's clan id equals the player's own clan id;
        /// while it is set, both the start record and the end record are empty ClanBattleData
        /// objects.
        /// </summary>
        private bool TEST_TEST_TEST_ATTACK_OWN_CARRIER_PLS_REMOVE_ME = false;
        /// <summary>
        /// War standing recorded when the battle starts; the end dialog and the result event
        /// subtract it from the end values, so war points are reported as the gain from this
        /// battle.
        /// </summary>
        private ClanBattleData _initialClanBattleData;
        /// <summary>
        /// Assigned only by InitClanMember; InitBattleEndDialog treats null as a carrier battle and
        /// non-null as a member battle.
        /// </summary>
        private string _clanMemberId;
        /// <summary>
        /// Squads keyed by int; FillSquadsData reports at most four of them, in ascending key
        /// order.
        /// </summary>
        private Dictionary<int, SquadModel> _currentSquads;
        /// <summary>
        /// These three are stored when the battle starts so the end-of-battle event can repeat the
        /// same values.
        /// </summary>
        private int _baseDefenceValue;
        private int _navalHq;
        private string _warDay;

        public ClanBattleManager(ProcessingQueue processingQueue, ISharedLogic logic, GuiManager guiManager, DataCenter dataCenter)
            : base(processingQueue, logic, guiManager, dataCenter)
        {
        }

        public void InitEnemyCarrier()
        {
            InvokeBattleStartedEvent();

            _screenLoading = _guiManager.TryGet<ScreenLoading>() ?? _guiManager.Show<ScreenLoading>();

            // These are disposed before the late-attack check, so they are already gone when the
            // attack is refused and HandleError moves to the clan global map.
            _dataCenter.MapModel.Dispose();
            _dataCenter.MapView.Dispose();
            _dataCenter.LocationView.Dispose();

            _battleEndHandler = SendEndBattleBatch;

            _currentSquads = _dataCenter.ClanManager.GetCurrentSquads();

            if (CheckIfTooLateToAttack())
            {
                HandleError("TooLateToAttack");
                return;
            }

            // A failure passes the server's message to HandleError through ClanErrorHandler; on
            // success the flow continues in OnCarrierBattleStarted.
            var task = _logic.ServerCommands.AttackEnemyCarrier();
            task.ErrorUnique = ClanErrorHandler;
            task.Complete += OnCarrierBattleStarted;
        }

        public void InitClanMember(string enemyId, string mapId)
        {
            _mapId = mapId;
            _clanMemberId = enemyId;

            BeforeSwitchingToMap();

            // The check runs after BeforeSwitchingToMap, so a refused attack still shows the error
            // and then returns to the clan global map.
            if (CheckIfTooLateToAttack())
            {
                HandleError("TooLateToAttack");
                return;
            }

            // The handler is subscribed before the switch is sent and removes itself on its first
            // call, so later room switches do not send another attack.
            _processingQueue.SwitchRoomTaskComplete += OnClanMemberSwitchComplete;
            _processingQueue.SendSwitch(mapId);
        }

        /// <summary>
        /// Attacks are refused only in the last entry of WAR_STAGES, from attackDisabledTime before
        /// that stage ends; for example, with stageEndTime 10000 and attackDisabledTime 600, any
        /// time of 9400 or more returns true.
        /// </summary>
        private bool CheckIfTooLateToAttack()
        {
            if (_logic.Clan.war.stage != ClanManager.WAR_STAGES[ClanManager.WAR_STAGES.Count - 1])
                return false;

            double attackDisabledTime = _logic.Defs.clan.war.attackDisabledTime;
            double attackEndTime = _logic.Clan.war.stageEndTime - attackDisabledTime;
            long currentTime = _logic.TimeProvider.GetTime();

            return currentTime >= attackEndTime;
        }

        private void OnClanMemberSwitchComplete(IProcessingTask processingTask)
        {
            _processingQueue.SwitchRoomTaskComplete -= OnClanMemberSwitchComplete;
            // The response's "state" object is written back to JSON and loaded with SwitchToOther;
            // squads are read only after this and after UseServices, and the attack command
            // follows.
            _logic.SwitchToOther(JsonWriter.Serialize(((Dictionary<string, object>)processingTask.Response)["state"]));
            GameStateManager.UseServices(processingTask);

            _currentSquads = _dataCenter.ClanManager.GetCurrentSquads();

            var task = _logic.ServerCommands.AttackEnemyClanMember(_clanMemberId);
            task.ErrorUnique = ClanErrorHandler;
            task.Complete += OnClanMemberBattleStarted;
        }

        private void OnClanMemberBattleStarted(IProcessingTask task)
        {
            var currentBattle = _logic.Data.self.currentBattle.clanMember;

            // The raw serialized strings are kept in the base fields, and parsed copies are made
            // below for the data provider.
            _serializedDefs = currentBattle.defs;
            _serializedState = currentBattle.state;

            var battleDefs = (Defs)haxe.Unserializer.run(currentBattle.defs);
            var battleInitState = (InitState)haxe.Unserializer.run(currentBattle.state);

            StartQueue(new ClanBattleDataProvider(battleDefs, battleInitState), null);

            var userId = _logic.Data.self.userId;

            // Reads the player's own entry in war.members, so that entry must exist when the
            // battle starts.
            _initialClanBattleData = new ClanBattleData
            {
                WarDamage = _logic.Clan.war.members[userId].warDamage,
                Points = _logic.Clan.war.members[userId].points,
                Multiplier = (float)_logic.Clan.war.multiplier,
                CarrierHqHealth = _logic.Clan.war.enemyCarrierHealth,
            };

            var battleStartEvent = MellanoStats.CreateEvent<BattleStartEvent>(false);
            battleStartEvent.UniqueClanWarId = _logic.Clan.war.uniqueId;
            battleStartEvent.DefenceUserId = currentBattle.enemyId;
            // A missing exp value counts as 0; the carrier path instead reports the battle's level
            // plus one.
            battleStartEvent.BaseLevel = _logic.Queries.GetLevel(_logic.Data.owner.player.exp ?? 0);
            _baseDefenceValue = CalcBaseDefence(battleInitState);
            battleStartEvent.BaseDefenseValue = _baseDefenceValue;
            _warDay = currentBattle.attackStage;
            battleStartEvent.WarDay = _warDay;
            FillSquadsData(battleStartEvent);
            MellanoStats.SendEvent(battleStartEvent);
        }

        private void OnCarrierBattleStarted(IProcessingTask task)
        {
            // Any open preview screen is closed before the battle starts.
            _guiManager.TryGet<ScreenPreview>(screen => screen.Close());
            InvokeBattleStartedEvent();

            var currentBattle = _logic.Data.self.currentBattle.carrier;

            _serializedDefs = currentBattle.defs;
            _serializedState = currentBattle.state;

            var battleDefs = (Defs)haxe.Unserializer.run(currentBattle.defs);
            var battleInitState = (InitState)haxe.Unserializer.run(currentBattle.state);

            StartQueue(new ClanBattleDataProvider(battleDefs, battleInitState), null);

            var userId = _logic.Data.self.userId;

            // Attacking a carrier of the player's own clan records an empty start record and sets
            // the flag that makes the end record empty too.
            if (currentBattle.clanId == _logic.Data.self.clanId)
            {
                TEST_TEST_TEST_ATTACK_OWN_CARRIER_PLS_REMOVE_ME = true;
                _initialClanBattleData = new ClanBattleData();
            }
            else
            {
                _initialClanBattleData = new ClanBattleData
                {
                    WarDamage = _logic.Clan.war.members[userId].warDamage,
                    Points = _logic.Clan.war.members[userId].points,
                    Multiplier = (float)_logic.Clan.war.multiplier,
                    CarrierHqHealth = _logic.Clan.war.enemyCarrierHealth,
                };
            }

            var battleStartEvent = MellanoStats.CreateEvent<BattleStartEvent>(false);
            battleStartEvent.UniqueClanWarId = _logic.Clan.war.uniqueId;
            battleStartEvent.NavalId = _logic.Clan.war.enemyClanId;
            // The carrier HQ level is read from the object at index 1 of the initial state, so
            // that state needs at least two objects.
            _navalHq = ((ObjectState)battleInitState.objects[1]).level;
            battleStartEvent.NavalHq = _navalHq;
            _warDay = currentBattle.attackStage;
            battleStartEvent.WarDay = _warDay;
            battleStartEvent.BaseLevel = currentBattle.level + 1;
            _baseDefenceValue = CalcBaseDefence(battleInitState);
            battleStartEvent.BaseDefenseValue = _baseDefenceValue;
            FillSquadsData(battleStartEvent);
            MellanoStats.SendEvent(battleStartEvent);
        }

        /// <summary>
        /// Adds the defensePower of every object at its current level, and a level with no
        /// defensePower counts as 0; for example, objects with 120, 80 and none give 200.
        /// </summary>
        private int CalcBaseDefence(InitState state)
        {
            int result = 0;

            for (int i = 0; i < state.objects.length; i++)
            {
                var stateItem = ((ObjectState)state.objects[i]);
                result += _logic.Defs.mapItems[stateItem.def].levels[stateItem.level].defensePower ?? 0;
            }

            return result;
        }

        /// <summary>
        /// Nothing is filled when _logic or its Clan is null; keys are sorted so that for keys {5,
        /// 2, 9}, Hero1 comes from squad 2, Hero2 from squad 5, Hero3 from squad 9, and the Hero4
        /// fields stay unset.
        /// </summary>
        private void FillSquadsData(ISquadsDataProvider evt)
        {
            if (_logic == null || _logic.Clan == null)
            {
                return;
            }

            var squads = _currentSquads;
            var keys = squads.Keys.ToList();
            keys.Sort();

            if (rambo.battle.State.instance != null)
            {
                // Energy is reported only while a battle State instance exists.
                evt.ManaAmt = rambo.battle.State.instance.getEnergy();
            }

            if (keys.Count > 0)
            {
                var squad = squads[keys[0]];
                evt.Hero1 = squad.heroId;

                // A squad without a hero leaves level and fusion unset; the reported level is the
                // stored level plus one.
                if (evt.Hero1 != null)
                {
                    var hero = _logic.Data.self.heroes[squad.heroId.Value];
                    evt.Hero1Level = hero.level + 1;
                    evt.Hero1Fusion = hero.fusionCounter;
                }

                evt.Hero1Army = squad.defId;
                evt.Hero1Amt = squad.count;
                // The army upgrade is 0 when the player has no unit entry for the squad's defId.
                evt.Hero1ArmyUpgrade = _logic.Data.self.units.ContainsKey(squad.defId) ? _logic.Data.self.units[squad.defId].level : 0;
            }

            if (keys.Count > 1)
            {
                var squad = squads[keys[1]];
                evt.Hero2 = squad.heroId;

                if (evt.Hero2 != null)
                {
                    var hero = _logic.Data.self.heroes[squad.heroId.Value];
                    evt.Hero2Level = hero.level + 1;
                    evt.Hero2Fusion = hero.fusionCounter;
                }

                evt.Hero2Army = squad.defId;
                evt.Hero2Amt = squad.count;
                evt.Hero2ArmyUpgrade = _logic.Data.self.units.ContainsKey(squad.defId) ? _logic.Data.self.units[squad.defId].level : 0;
            }

            if (keys.Count > 2)
            {
                var squad = squads[keys[2]];
                evt.Hero3 = squad.heroId;

                if (evt.Hero3 != null)
                {
                    var hero = _logic.Data.self.heroes[squad.heroId.Value];
                    evt.Hero3Level = hero.level + 1;
                    evt.Hero3Fusion = hero.fusionCounter;
                }

                evt.Hero3Army = squad.defId;
                evt.Hero3Amt = squad.count;
                evt.Hero3ArmyUpgrade = _logic.Data.self.units.ContainsKey(squad.defId) ? _logic.Data.self.units[squad.defId].level : 0;
            }

            if (keys.Count > 3)
            {
                var squad = squads[keys[3]];
                evt.Hero4 = squad.heroId;

                if (evt.Hero4 != null)
                {
                    var hero = _logic.Data.self.heroes[squad.heroId.Value];
                    evt.Hero4Level = hero.level + 1;
                    evt.Hero4Fusion = hero.fusionCounter;
                }

                evt.Hero4Army = squad.defId;
                evt.Hero4Amt = squad.count;
                evt.Hero4ArmyUpgrade = _logic.Data.self.units.ContainsKey(squad.defId) ? _logic.Data.self.units[squad.defId].level : 0;
            }
        }

        protected override void InitBattleEndDialog(BattleEndDialog dialog, ProcessResult result)
        {
            var losses = GetLosses(result);
            var userId = _logic.Data.self.userId;
            ClanBattleData battleData;

            // For a member battle with no Clan, the start record is reused, so the reported gain
            // is zero. With no war, damage is estimated as the start value plus damageDealt
            // divided by 100 and truncated, so 2550 damage adds 25. The multiplier and carrier
            // health always come from the start record.
            if (_clanMemberId != null)
            {
                battleData = _logic.Clan == null
                    ? _initialClanBattleData
                    : new ClanBattleData
                    {
                        WarDamage = _logic.Clan.war == null ? (_initialClanBattleData.WarDamage + (int)(result.damageDealt / 100f)) : _logic.Clan.war.members[userId].warDamage,
                        Points = _logic.Clan.war == null ? _initialClanBattleData.Points : _logic.Clan.war.members[userId].points,
                        Multiplier = _initialClanBattleData.Multiplier,
                        CarrierHqHealth = _initialClanBattleData.CarrierHqHealth,
                    };

                if (result.victory)
                {
                    dialog.InitClanVictory(losses, _currentSquads, _initialClanBattleData, battleData, false);
                }
                else
                {
                    dialog.InitClanDefeat(losses, _currentSquads, false);
                }
            }
            else
            {
                // For a carrier battle, the multiplier and carrier health are refreshed from the
                // war data, and the victory form is shown with the carrier flag whatever
                // result.victory says.
                battleData = _logic.Clan == null
                    ? _initialClanBattleData
                    : TEST_TEST_TEST_ATTACK_OWN_CARRIER_PLS_REMOVE_ME
                        ? new ClanBattleData()
                        : new ClanBattleData
                        {
                            WarDamage = _logic.Clan.war == null 
                                ? (_initialClanBattleData.WarDamage + (int)(result.damageDealt / 100f))
                                : _logic.Clan.war.members[userId].warDamage,
                            Points = _logic.Clan.war == null ? _initialClanBattleData.Points : _logic.Clan.war.members[userId].points,
                            Multiplier = _logic.Clan.war == null ? _initialClanBattleData.Multiplier : (float)_logic.Clan.war.multiplier,
                            CarrierHqHealth = _logic.Clan.war == null ? _initialClanBattleData.CarrierHqHealth : _logic.Clan.war.enemyCarrierHealth,
                        };

                dialog.InitClanVictory(losses, _currentSquads, _initialClanBattleData, battleData, true);
            }

            // No win or loss event is sent without clan and war data, though the dialog has
            // already been filled.
            if (_logic.Clan == null || _logic.Clan.war == null)
                return;

            IClanBattleEvent battleEvent;

            if (result.victory)
            {
                battleEvent = MellanoStats.CreateEvent<BattleWonEvent>(false);
            }
            else
            {
                battleEvent = MellanoStats.CreateEvent<BattleLoseEvent>(false);
            }

            battleEvent.UniqueClanWarId = _logic.Clan.war.uniqueId;
            if (_clanMemberId == null)
            {
                battleEvent.NavalId = _logic.Clan.war.enemyClanId;
                battleEvent.NavalHq = _navalHq;
            }
            else
            {
                battleEvent.DefenceUserId = _clanMemberId;
            }

            battleEvent.WarDay = _warDay;
            battleEvent.WarPoints = battleData.Points - _initialClanBattleData.Points;
            // Carrier health is read on a 10000 scale, so a health of 7500 gives a progress of
            // 0.25; for member battles this uses the health from the start record.
            battleEvent.DestroyProgress = (10000f - battleData.CarrierHqHealth) / 10000f;
            FillSkillData(battleEvent as IBattleSkillData);
            FillSquadsData(battleEvent);
            MellanoStats.SendEvent(battleEvent as TrackEventRequest);
        }

        /// <summary>
        /// Passes the server's message text to HandleError, where it is matched against the known
        /// codes.
        /// </summary>
        private void ClanErrorHandler(IProcessingTask task)
        {
            HandleError(task.Result.Message);
        }

        /// <summary>
        /// Known codes map to their own text keys and any other code gets the generic one. All
        /// dialogs are closed before the message is shown, and closing the message removes any
        /// loading screen and opens the clan global map.
        /// </summary>
        private void HandleError(string error)
        {
            string msg;
            switch (error)
            {
                case "EnemyClanBaseLocked":
                    msg = "enemy_clan_base_is_under_attack";
                    break;
                case "TooLateToAttack":
                    msg = "cant_attack_too_late";
                    break;
                default:
                    msg = "clan_unknown_logic_error";
                    break;
            }

            _guiManager.CloseAllDialogs();
            var dialog = ShowErrorMessage(msg);
            dialog.OnCloseCallback += () =>
            {
                _screenLoading = _guiManager.TryGet<ScreenLoading>();

                if (_screenLoading != null)
                    _guiManager.Close(_screenLoading);

                _screenLoading = null;

                GameStateManager.OpenClanGlobalMap();
            };
        }
    }
}
