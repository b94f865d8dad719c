/*
 * Wraps one map item record together with its typed definition, and exposes the item's level,
 * state, damage, position, costs and upgrade eligibility to the client. The constructor copies the
 * record's fields and runs the state and damage handlers once. It then subscribes to the record's
 * change events and to player, clan and headquarters events. Each handler refreshes the cached
 * values, rebuilds the timing strategy where needed and raises the model's own events. Commands
 * such as moving, finishing or upgrading only call the MapItemLocation created in the constructor,
 * while the fields themselves change only through the record's handlers. CheckUpgradeStatusChanged
 * runs after every relevant change and fires UpgradeStatusChanged only when CanUpgrade flips.
 */
using lanvetor.rambo.defData;
using lanvetor.rambo.vector;
using lanvetor.rambo.gameData;
using System;
using Rambo.Utils;
using UnityEngine;
using Elravan.Locale;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.SharedLogic;
using Rambo.Gui.Data;
using rambo.battle.skills;
using rambo.battle;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.Models.MapItemTickStateStrategies;

namespace Rambo.Models
{
    /// <summary>
    /// T and TLevel narrow the definition types, so subclasses get Def and LevelDef already typed,
    /// while MapItemDef and MapItemLevelDef give the base-typed view needed by IMapItemModel.
    /// </summary>
    public abstract class MapItemModel<T, TLevel> : IDisposable, IMapItemModel where T : lanvetor.rambo.defData.MapItemDef where TLevel : lanvetor.rambo.defData.MapItemLevelDef
    {
        public event Action<int> StateChanged;
        public event Action<int> BuildingComplete;
		public event Action<int> DamageStateChanged;
        public event Action<Vector2> CoordsChanged;
        public event Action<int> LevelChanged;
        public event Action<bool> UpgradeStatusChanged;
        public event Action BoundsChanged;

        public T Def { get; protected set; }
        /// <summary>
        /// Indexes Def.levels by Level directly, so Level is zero-based (display text adds one).
        /// The cast throws if that level entry is not a TLevel.
        /// </summary>
        public TLevel LevelDef { get { return (TLevel)Def.levels[Level]; } }

        public lanvetor.rambo.defData.MapItemDef MapItemDef { get { return (lanvetor.rambo.defData.MapItemDef)Def; } }
        public lanvetor.rambo.defData.MapItemLevelDef MapItemLevelDef { get { return (lanvetor.rambo.defData.MapItemLevelDef)LevelDef; } }

        /// <summary>
        /// Destroyed means a damage state with startPercent 0. With a nonzero endTime it counts
        /// only while the current time is before endTime; for example, endTime 5000 at time 4000 is
        /// destroyed, and at time 5000 it is not. An endTime of 0 keeps it destroyed with no time
        /// limit.
        /// </summary>
        public bool IsDestroyed
        {
            get
            {
                if (DamageState != null && DamageState.startPercent == 0)
                {
                    if (DamageState.endTime != 0)
                    {
                        return _sharedLogic.TimeProvider.GetTime() < DamageState.endTime;
                    }
                    else 
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Partial damage with no end time; a startPercent of 0 is handled by IsDestroyed instead,
        /// so a given damage state satisfies at most one of the two.
        /// </summary>
        public bool IsDamaged
        {
            get 
            {
                return DamageState != null && DamageState.startPercent > 0 && DamageState.endTime == 0;
            }
        }

        /// <summary>
        /// These are the two state ids for which InitTickingStrategy creates a timed strategy.
        /// </summary>
        public bool IsBuilding
        {
            get { return State.stateId == "building" || State.stateId == "upgrade"; }
        }

        public string DefId { get; private set; }
        public int ItemId { get; private set; }
        public Vector2 Coords { get; private set; }
        public string SlotId { get; private set; }
        public int Size { get; private set; }
        public int Level { get; private set; }

        public MapItemState State { get; protected set; }
        public MapItemStateDef StateDef { get; private set; }
        public MapItemDamageState DamageState { get; private set; }

        protected readonly ITickScheduler _tickScheduler;
        protected readonly ISharedLogic _sharedLogic;
        protected ObstaclesController _obstaclesController;
        protected readonly DataCenter _dataCenter;
        protected ITickEvent _stateTick;
        protected ITickingStateStrategy _tickingStateStrategy;
        protected ITickingStateStrategy _damageStateStrategy;
        protected readonly MapItemLocation _mapItemLocation;
        /// <summary>
        /// Starts false and is updated silently during construction, because no handler is
        /// subscribed to UpgradeStatusChanged yet; later calls fire only on a real flip.
        /// </summary>
        private bool _lastUpgradeStatus;        
		
        protected MapItemModel(MapItem item, T def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
        {
            _sharedLogic = sharedLogic;
            _tickScheduler = tickScheduler;
            _obstaclesController = obstaclesController;
            _dataCenter = dataCenter;
            // Built from the game state current at construction time; every command and damage
            // strategy below goes through this instance.
            _mapItemLocation = MapItemLocation.Create(GameStateManager.GameState, _sharedLogic, _dataCenter);
            Def = def;
            
            DefId = item.defId;
            Level = item.level;
            SlotId = item.slotId;
            ItemId = item.itemId;
            // Must follow the Def assignment because InitializeCoords reads Def.size.
            InitializeCoords(item.coords.VectorToVector2());
            
            // Level must already be set here, since OnStateChanged reads LevelDef (indexed by
            // Level) to find StateDef and choose the strategy. On this first call State is null,
            // so BuildingComplete cannot fire.
            OnStateChanged(item.state);
            OnDamageStateChanged(item.damageState);

            // Subscriptions come after the initial calls, so later changes reach the same handlers
            // that seeded the model.
            item.stateChanged += OnStateChanged;
			item.damageStateChanged += OnDamageStateChanged;
            item.coordsChanged += OnCoordsChanged;
            item.levelChanged += OnLevelChanged;

            _dataCenter.PlayerModel.LevelChanged += OnPlayerLevelChanged;
            // On a carrier with clan resources, upgrade affordability follows clan resource
            // changes; otherwise it follows the player's resources. The two OnResourceChanged
            // overloads match the int and int? signatures of these events.
            if (GameStateManager.GameState.IsCarrier && _sharedLogic.Clan != null && _sharedLogic.Clan.resources != null)
            {
                _sharedLogic.Clan.resources.ItemChanged += OnResourceChanged;
            }
            else
            {
                _dataCenter.PlayerModel.ResourceChanged += OnResourceChanged;
            }
            _dataCenter.MapModel.HeadquartersLevelChanged += OnHeadquartersLevelChanged;
        }

        public virtual bool IsBeyondMap
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsMovable
        {
            get
            {
                return _mapItemLocation.IsMovable(ItemId);
            }
        }

        /// <summary>
        /// Checks that a Size-sized area at x, y is vacant, passing the current Coords as well; if
        /// it is not vacant, nothing happens. Coords are not changed here, only later by
        /// OnCoordsChanged.
        /// </summary>
        public void Move(int x, int y)
        {
            if (_dataCenter.MapModel.IsVacantPlace(x, y, Size, Coords))
            {
                _mapItemLocation.MoveMapItem(ItemId, x, y);
            }
        }

        public void FinishMapItemBuilding()
        {
            _mapItemLocation.FinishMapItemBuilding(ItemId);
        }

        public void FinishMapItemUpgrade()
        {
            _mapItemLocation.FinishMapItemUpgrade(ItemId);
        }

        public void AbortMapItemBuilding()
        {
            _mapItemLocation.AbortMapItemBuilding(ItemId);
        }

        public ITickingStateInfo TickingStateInfo
        {
            get
            {
                return _tickingStateStrategy;
            }
        }

        public ITickingStateInfo DamageStateInfo
        {
            get
            {
                return _damageStateStrategy;
            }
        }

        /// <summary>
        /// Collects only BuildingBoost effects whose def and type are either unset or match this
        /// item; an unset field matches any item. Each boost writes into a fresh stats object
        /// scaled by power and is kept only if IsSkillBoostApplicable accepts it, with kept results
        /// merged together. Returns null when nothing qualifies, e.g. a skill with only attack
        /// boosts on a model that is not IDefenseModel.
        /// </summary>
        public virtual MapObjectStats ApplyBoostSkillEffects(SkillDef skill, int power)
        {
            MapObjectStats stats = null;
            foreach (var effect in skill.effects)
            {
                BuildingBoost boost = effect as BuildingBoost;
                if (boost == null)
                {
                    continue;
                }

                if (boost.def != null && boost.def != DefId)
                {
                    continue;
                }
                if (boost.type != null && boost.type != Def.battleType)
                {
                    continue;
                }

                var newStats = new MapObjectStats();
                boost.mod(newStats, power);   
                if (IsSkillBoostApplicable(newStats))
                {
                    if (stats == null)
                    {
                        stats = newStats;
                    }
                    else
                    {
                        stats.merge(newStats);
                    }
                }
            }

            return stats;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so health boosts are accepted for any item and
        /// attack-type boosts only for IDefenseModel instances.
        /// </summary>
        protected bool IsSkillBoostApplicable(MapObjectStats stats)
        {
            return IsSkillBoostHealth(stats) || this is IDefenseModel && IsSkillBoostAttack(stats);
        }

        protected bool IsSkillBoostHealth(MapObjectStats stats)
        {
            return stats.health > 0;
        }

        protected bool IsSkillBoostAttack(MapObjectStats stats)
        {
            return stats.damage > 0 || stats.shotDelay > 0 || stats.period > 0 || stats.burstReload > 0 || stats.duration > 0;
        }
        /// <summary>
        /// After the strategy acts it is disposed and nulled, so remaining time and duration read 0
        /// and a repeated call does nothing until a new state arrives.
        /// </summary>
        public void Abort()
        {
            if (_tickingStateStrategy == null)
            {
                return;
            }

            _tickingStateStrategy.Abort();
            DisposeTickingStateStrategy(ref _tickingStateStrategy);
        }

        public void SpeedUp()
        {
            if (_tickingStateStrategy == null)
            {
                return;
            }

            _tickingStateStrategy.SpeedUp();
            DisposeTickingStateStrategy(ref _tickingStateStrategy);
        }

        public void SpeedUpClanMapItem(long time)
        {
            if (_tickingStateStrategy == null)
            {
                return;
            }

            _tickingStateStrategy.SpeedUpClanMapItem(time);
            DisposeTickingStateStrategy(ref _tickingStateStrategy);
        }

        /// <summary>
        /// Replaces the controller that OnCoordsChanged updates, then tells listeners the bounds
        /// should be refreshed.
        /// </summary>
        public void SetObstacleController(ObstaclesController controller)
        {
            _obstaclesController = controller;
            if (BoundsChanged != null)
            {
                BoundsChanged.Invoke();
            }
        }

		/// <summary>
		/// Takes the field by ref so that the caller's field itself is nulled after disposal, which
		/// the null checks elsewhere rely on.
		/// </summary>
		protected void DisposeTickingStateStrategy(ref ITickingStateStrategy strategy)
		{
			if (strategy != null)
			{
				strategy.Dispose ();
				strategy = null;
			}
		}

        /// <summary>
        /// With no running timer there is nothing to speed up, so an empty resource set is
        /// returned.
        /// </summary>
        public PlayerResources GetSpeedUpCost()
        {
            if (_tickingStateStrategy != null)
            {
                return _tickingStateStrategy.GetSpeedUpCost();
            }
            return new PlayerResources();
        }

        /// <summary>
        /// Looks the definition up by DefId in the global definitions. For mines, the cost comes
        /// from the mine level held by the research model; if that entry is not a MineLevelDef, the
        /// base buildCost is used.
        /// </summary>
        public PlayerResources GetBuildCost()
        {
            var mapItemDef = _dataCenter.Defs.mapItems[DefId];

            var mineDef = mapItemDef as MineDef;
            if (mineDef != null)
            {
                var level = _dataCenter.ResearchModel.GetMineLevel(DefId);
                var mineLevelDef = mineDef.levels[level] as MineLevelDef;
                if (mineLevelDef != null)
                {
                    return PlayerResources.Create(mineLevelDef.buildCost);
                }
            }

            return PlayerResources.Create(mapItemDef.buildCost);
        }

        /// <summary>
        /// resourcesCost stays null when the player can pay. Otherwise it holds the price of just
        /// the missing part, as converted by Queries.GetResourcesCost. The full build cost is
        /// returned either way.
        /// </summary>
        public PlayerResources GetBuildCost(out PlayerResources resourcesCost, out PlayerResources deficitResources)
        {
            resourcesCost = null;
            var buildCost = GetBuildCost();
            if (_dataCenter.PlayerModel.Resources.IsEnough(buildCost, out deficitResources))
            {
                return buildCost;
            }

            resourcesCost = PlayerResources.Create(_sharedLogic.Queries.GetResourcesCost(deficitResources.GetData()));

            return buildCost;
        }

        /// <summary>
        /// The upgrade view is used only when a next level exists; at the last level a request for
        /// the upgrade view falls through to the current-level info.
        /// </summary>
        public virtual List<ItemDetailsEntry> GetDetailsInfo(bool upgrade)
        {   
            List<ItemDetailsEntry> list = new List<ItemDetailsEntry>();
            
            if (upgrade && Level + 1 < Def.levels.Length)
            {
                AddUpgradeDetailsItems(list, Def.levels[Level + 1]);
            }
            else
            {
                var affectingHeroStats = GetTotalHeroSkillStats();
                AddInfoDetailsItems(list, affectingHeroStats, null);
            }
            
            return list;
        }

        /// <summary>
        /// The hero boosts are percentages of base health, while the perk value is multiplied in
        /// directly. For example, base 1000 with a 20 hero boost gives 200; a perk of 0.1 adds 100,
        /// so 300 is shown. The per-hero list keeps only heroes with a positive health boost. The
        /// entry is added when base health or any bonus exists.
        /// </summary>
        protected virtual void AddInfoDetailsItems(List<ItemDetailsEntry> list, Dictionary<string,MapObjectStats> affectingHeroStats, MapObjectStats clanStats)
        {
            SkillIncreaseData affectingHeroHealthStats = null;
            var totalStats = MergeStats(clanStats, affectingHeroStats.Values);
            var bonusHealth = LevelDef.health * GetPerkHealthValue();

            if (totalStats.health > 0 || bonusHealth > 0)
            {
                float destroyedHealth = LevelDef.health * GetHealth(totalStats) / 100f;
                var perHeroStats = affectingHeroStats.Where(stat => GetHealth(stat.Value) > 0)
                    .Select(stat => new KeyValuePair<string, float>(stat.Key, LevelDef.health * GetHealth(stat.Value) / 100f)).ToList();
                affectingHeroHealthStats = new SkillIncreaseData(
                    Formatter.SmartRound(destroyedHealth + bonusHealth),
                    bonusHealth + GetHealth(clanStats),
                    perHeroStats,
                    Formatter.SmartRound);
            }

            if (LevelDef.health > 0 || affectingHeroHealthStats != null)
            {
                list.Add(new ItemDetailsEntry(
                    Locale.TryGet("health"),
                    "health",
                    Formatter.SplitNumber((long)LevelDef.health),
                    Locale.TryGet("tooltip_building_health"),
                    affectingHeroHealthStats));
            }
        }

        /// <summary>
        /// The stats may be null, because ApplyBoostSkillEffects returns null for heroes with no
        /// matching boost.
        /// </summary>
        protected float GetHealth(MapObjectStats stats)
        {
            return stats == null ? 0 : stats.health;
        }

        /// <summary>
        /// The increase is the next level's health minus the current one, e.g. 1500 - 1200 = 300.
        /// With no increase, the entry still appears (without increase data) when current health is
        /// positive.
        /// </summary>
        protected virtual void AddUpgradeDetailsItems(List<ItemDetailsEntry> list, lanvetor.rambo.defData.MapItemLevelDef nextLevelDef)
        {
            InfoDetailsIncreaseData healthStats = null;
            int health = nextLevelDef.health - LevelDef.health;

            if (health > 0)
            {
                healthStats = (InfoDetailsIncreaseData)Formatter.SplitNumber((long)health);
            }

            if (LevelDef.health > 0 || healthStats != null)
            {
                list.Add(new ItemDetailsEntry(
                    Locale.TryGet("health"),
                    "health",
                    Formatter.SplitNumber((long)LevelDef.health),
                    Locale.TryGet("tooltip_building_health"),
                    healthStats));
            }
        }

        /// <summary>
        /// Keyed by hero definition name, so two affecting heroes with the same name leave only the
        /// later one's stats. Values may be null.
        /// </summary>
        private Dictionary<string, MapObjectStats> GetTotalHeroSkillStats()
        {
            var stats = new Dictionary<string, MapObjectStats>();
            var affectingHeroes = _dataCenter.MapModel.HeroEffectManager.GetAffectingHeroes(ItemId);

            foreach (var heroId in affectingHeroes)
            {
                var heroModel = _dataCenter.HeroesModel.CurrentLocationHeroes[heroId];
                stats[heroModel.Def.name] = ApplyBoostSkillEffects(heroModel.BattleSkillDef, heroModel.CalculateSkillPowerForView(0));
            }

            return stats;
        }

        /// <summary>
        /// Merges into a fresh object, so neither the clan stats nor the hero stats are modified;
        /// null inputs are skipped.
        /// </summary>
        protected MapObjectStats MergeStats(MapObjectStats clanStats, IEnumerable<MapObjectStats> heroStats)
        {
            MapObjectStats stats = new MapObjectStats();

            if (clanStats != null)
            {
                stats.merge(clanStats);
            }

            if (heroStats != null)
            {
                foreach (var heroStat in heroStats)
                {
                    if (heroStat != null)
                        stats.merge(heroStat);
                }
            }
            return stats;
        }

        /// <summary>
        /// Level is set before LevelChanged fires, so handlers reading LevelDef see the new level.
        /// </summary>
        protected virtual void OnLevelChanged(int level)
        {
            Level = level;
            if (LevelChanged != null)
            {
                LevelChanged(ItemId);
            }
            CheckUpgradeStatusChanged();
        }

        protected virtual void OnPlayerLevelChanged(int level)
        {
            CheckUpgradeStatusChanged();
        }

        protected virtual void OnHeadquartersLevelChanged(int level)
        {
            CheckUpgradeStatusChanged();
        }

        protected virtual void OnResourceChanged(string name, int value)
        {
            CheckUpgradeStatusChanged();
        }

        private void OnResourceChanged(string name, int? value)
        {
            CheckUpgradeStatusChanged();
        }

        /// <summary>
        /// Clears the model's event lists, removes its handlers from the player, clan and map
        /// events, and disposes the location helper.
        /// </summary>
        public virtual void Dispose()
        {
            DisposeTickingStateStrategy(ref _tickingStateStrategy);
            DisposeTickingStateStrategy(ref _damageStateStrategy);
            StateChanged = null;
            DamageStateChanged = null;
            CoordsChanged = null;
            LevelChanged = null;
            _dataCenter.PlayerModel.LevelChanged -= OnPlayerLevelChanged;
            _dataCenter.PlayerModel.ResourceChanged -= OnResourceChanged;
            if (_sharedLogic.Clan != null && _sharedLogic.Clan.resources != null)
            {
                _sharedLogic.Clan.resources.ItemChanged -= OnResourceChanged;
            }
            _dataCenter.MapModel.HeadquartersLevelChanged -= OnHeadquartersLevelChanged;

            _mapItemLocation.Dispose();
        }

        /// <summary>
        /// wasBuilding is captured before State is replaced, so that a building-to-idle change can
        /// be detected. StateDef is looked up in the current level's states by the new id.
        /// </summary>
        protected void OnStateChanged(MapItemState mapItemState)
        {
            var wasBuilding = State != null && State.stateId == "building";
            State = mapItemState;
            StateDef = LevelDef.states[State.stateId];

            InitTickingStrategy(wasBuilding);

            if (StateChanged != null)
            {
                StateChanged(ItemId);
            }
            CheckUpgradeStatusChanged();
        }

        /// <summary>
        /// The old strategy is disposed first so that its timer stops before a replacement is made.
        /// "idle" leaves no strategy and reports a finished build when coming from "building". A
        /// missing buildDuration becomes 0. An upgrade uses the duration of the current,
        /// pre-upgrade level. Any other state id is passed to InitSpecialStateStrategy, which does
        /// nothing in this class.
        /// </summary>
        protected void InitTickingStrategy(bool wasBuilding)
        {
            DisposeTickingStateStrategy(ref _tickingStateStrategy);

            switch (State.stateId)
            {
                case "idle":
                    _tickingStateStrategy = null;
                    if (wasBuilding && BuildingComplete != null)
                    {
                        BuildingComplete.Invoke(ItemId);
                    }
                    break;
                case "building":
                    _tickingStateStrategy = new BuildStrategy(this, _sharedLogic, _dataCenter, _tickScheduler, Def.buildDuration ?? 0);
                    break;
                case "upgrade":
                    _tickingStateStrategy = new UpgradeStrategy(this, _sharedLogic, _dataCenter, _tickScheduler, LevelDef.upgrade.duration);
                    break;
                default:
                    InitSpecialStateStrategy(State);
                    break;
            }
        }

        /// <summary>
        /// A null damage state only clears the old strategy; a non-null one gets a new strategy
        /// from the location helper.
        /// </summary>
        private void OnDamageStateChanged(MapItemDamageState damageState)
        {
            DamageState = damageState;
            DisposeTickingStateStrategy(ref _damageStateStrategy);

            if (damageState != null && _mapItemLocation != null)
            {
                _damageStateStrategy = _mapItemLocation.CreateDamageStrategy(this);
            }

            if (DamageStateChanged != null)
            {
                DamageStateChanged.Invoke(ItemId);
            }

            CheckUpgradeStatusChanged();
        }

        protected virtual void InitSpecialStateStrategy(MapItemState mapItemState)
        {
        }

        /// <summary>
        /// Items of these battle types are not moved on the battle map when their coordinates
        /// change.
        /// </summary>
        public bool IsMapItemIgnoredInBattle()
        {
            return Def.battleType == "Obstacle" || (Def.battleType == "None");
        }

        /// <summary>
        /// The old area must be removed while Coords still holds the previous position, so
        /// InitializeCoords runs last. The battle map receives the raw integer coordinates.
        /// </summary>
        private void OnCoordsChanged(Vector coords)
        {
            var coord = coords.VectorToVector2();

            _obstaclesController.RemoveItemFromWorldMap(Coords, Size, true);
            _obstaclesController.AddItemToWorldMap(coord, Size, true);

            if (!IsMapItemIgnoredInBattle())
            {
                _dataCenter.MapModel.BattleMapHelper.moveItem(ItemId, coords.x, coords.y);
            }

            InitializeCoords(coord);
        }

        /// <summary>
        /// Size is re-read from Def on every call, and listeners get the new Coords.
        /// </summary>
        private void InitializeCoords(Vector2 coords)
        {
            Size = Def.size;
            Coords = coords;
            if (CoordsChanged != null)
            {
                CoordsChanged(Coords);
            }
        }

        public virtual string GetPrefabId()
        {
            var stateDef = MapItemDef.levels[Level].states[State.stateId];
            return stateDef.prefabId;
        }

        public virtual string GetExtraPrefabId()
        {
            var stateDef = MapItemLevelDef.states[State.stateId];
            return stateDef.extraPrefabId;
        }

        public virtual string GetDestroyedPrefabId()
        {
            return MapItemDef.destroyedPrefabId;
        }

        public virtual string GetObjectNameText()
        {
            if (MapItemDef == null)
            {
                return string.Empty;
            }

            return Locale.TryGet(MapItemDef.name);
        }

        public virtual string GetObjectImage()
        {
            return null;
        }

        public virtual string GetObjectLevelText()
        {
            return Locale.TryGet("formated_level", Level + 1);
        }

        public virtual string GetObjectBonusText()
        {
            return null;
        }

        /// <summary>
        /// Without a timer, the elapsed time is counted from the state's startTime, or from 0 when
        /// there is no state yet.
        /// </summary>
        public long GetElapsedStateTime()
        {
            if (_tickingStateStrategy != null)
            {
                return _tickingStateStrategy.GetElapsedTime();
            }

            return (long)(_sharedLogic.TimeProvider.GetTime() - (State != null ? State.startTime : 0));
        }

        public long GetRemainingStateTime()
        {
            return _tickingStateStrategy == null ? 0 : _tickingStateStrategy.GetRemainingTime();
        }

        public long GetDurationStateTime()
        {
            return _tickingStateStrategy == null ? 0 : _tickingStateStrategy.GetDuration();
        }

        /// <summary>
        /// Perk bonuses are not applied on a carrier.
        /// </summary>
        public float GetPerkDamageValue()
        {
            if (GameStateManager.GameState.IsCarrier)
            {
                return 0;
            }
            return _mapItemLocation.GetPerksValue("BuildingDamage", DefId);
        }

        public float GetPerkHealthValue()
        {
            if (GameStateManager.GameState.IsCarrier)
            {
                return 0;
            }
            return _mapItemLocation.GetPerksValue("BuildingHealth", DefId);
        }

        public PlayerResources GetUpgradeCost()
        {
            return PlayerResources.Create(LevelDef.upgrade == null ? null : LevelDef.upgrade.cost);
        }

        /// <summary>
        /// Copies the definition's cost so that adding the duration as a "time" entry leaves the
        /// definition unchanged. The whole set is then priced by GetResourcesCost, and the cost
        /// stays null when there is no upgrade block.
        /// </summary>
        public PlayerResources GetInstantUpgradeCost()
        {
            Dictionary<string, int> cost = null;
            if (LevelDef.upgrade != null)
            {
                cost = new Dictionary<string, int>(LevelDef.upgrade.cost);
                if (LevelDef.upgrade.duration > 0)
                {
                    cost.Add("time", LevelDef.upgrade.duration);
                }
                cost = _sharedLogic.Queries.GetResourcesCost(cost);
            }

            return PlayerResources.Create(cost);
        }

        public PlayerResources GetUpgradeCost(out PlayerResources resourcesCost, out PlayerResources deficitResources)
        {
            resourcesCost = null;
            var upgradeCost = GetUpgradeCost();
            if (_dataCenter.PlayerModel.Resources.IsEnough(upgradeCost, out deficitResources))
            {
                return upgradeCost;
            }

            resourcesCost = PlayerResources.Create(_sharedLogic.Queries.GetResourcesCost(deficitResources.GetData()));

            return upgradeCost;
        }

        /// <summary>
        /// Requires a following level and an upgrade block on the current one; with 3 levels, Level
        /// 2 is never upgradable.
        /// </summary>
        public bool IsUpgradable
        {
            get
            {
                return Level < Def.levels.Length - 1 && Def.levels[Level].upgrade != null;
            }
        }
        /// <summary>
        /// True only when a player-level requirement exists and the player is below it.
        /// </summary>
        public bool IsUpgrageRestrictedWithPlayerLevel()
        {
            RestrictionsDef restriction = null;
            if (MapItemLevelDef.upgrade != null)
            {
                restriction = MapItemLevelDef.upgrade.restriction;
            }

            return restriction != null && restriction.playerLevel != null && restriction.playerLevel != null && _dataCenter.PlayerModel.Level < restriction.playerLevel;
        }

        /// <summary>
        /// When a clan-level requirement exists and there is no clan, the upgrade counts as
        /// restricted.
        /// </summary>
        public bool IsUpgrageRestrictedWithClanLevel()
        {
            RestrictionsDef restriction = null;
            if (MapItemLevelDef.upgrade != null)
            {
                restriction = MapItemLevelDef.upgrade.restriction;
            }
            return restriction != null && restriction.clanLevel != null && (_sharedLogic.Clan != null && restriction.clanLevel != null ? _dataCenter.ClanManager.GetCurrentLevel() < restriction.clanLevel : true);
        }

        /// <summary>
        /// A missing headquarters counts as level -1, so any headquarters requirement of 0 or more
        /// restricts the upgrade.
        /// </summary>
        public bool IsUpgrageRestrictedWithHeadquartesLevel()
        {
            RestrictionsDef restriction = null;
            if (MapItemLevelDef.upgrade != null)
            {
                restriction = MapItemLevelDef.upgrade.restriction;
            }

            int headquartersLevel = (_dataCenter.MapModel.HeadquartersModel != null) ? _dataCenter.MapModel.HeadquartersModel.Level : -1;
            return restriction != null && restriction.headquarterLevel != null && restriction.headquarterLevel != null && headquartersLevel < restriction.headquarterLevel;
        }

        /// <summary>
        /// A missing academy restricts the upgrade whenever an academy-level requirement exists.
        /// </summary>
        public bool IsUpgrageRestrictedWithAcademyLevel()
        {
            RestrictionsDef restriction = null;
            if (MapItemLevelDef.upgrade != null)
            {
                restriction = MapItemLevelDef.upgrade.restriction;
            }

            return restriction != null && restriction.academyLevel != null
                && ((_dataCenter.MapModel.AcademyModel != null && restriction.academyLevel != null && _dataCenter.MapModel.GetAcademyLevel() < restriction.academyLevel) || _dataCenter.MapModel.AcademyModel == null);
        }

        /// <summary>
        /// Off a carrier, the player's own resources are checked; on a carrier, the clan manager
        /// decides affordability.
        /// </summary>
        private bool IsUpgrageRestrictedWithResources()
        {
            if (!GameStateManager.GameState.IsCarrier)
            {
                return !_dataCenter.PlayerModel.Resources.IsEnough(GetUpgradeCost());
            }
            else 
            {
                PlayerResources deficit;
                return !_dataCenter.ClanManager.IsResourcesEnough(GetUpgradeCost(), out deficit);
            }
        }

        /// <summary>
        /// Only carriers check roles; elsewhere the role never restricts.
        /// </summary>
        public bool IsUpgrageRestrictedWithPlayerRole()
        {
            if (!GameStateManager.GameState.IsCarrier)
            {
                return false;
            }
            else
            {
                return !_dataCenter.ClanManager.GetSelfRole().CanEditCarrierItems();
            }
        }

        /// <summary>
        /// Requires the location or carrier game state, an idle and undestroyed item, and every
        /// restriction check passing. checkEnoughResources false skips only the affordability test.
        /// CheckUpgradeStatusChanged uses the default, which is why resource events re-run it.
        /// </summary>
        public virtual bool CanUpgrade(bool checkEnoughResources = true)
        {
            return (GameStateManager.GameState.IsLocation || GameStateManager.GameState.IsCarrier) && IsUpgradable && State.stateId == "idle"
                && !IsDestroyed && !IsUpgrageRestrictedWithPlayerLevel()  && !IsUpgrageRestrictedWithClanLevel() && !IsUpgrageRestrictedWithHeadquartesLevel() && !IsUpgrageRestrictedWithAcademyLevel()
                && !IsUpgrageRestrictedWithPlayerRole() && (checkEnoughResources ? !IsUpgrageRestrictedWithResources() : true);
        }

        protected void CheckUpgradeStatusChanged()
        {
            var status = CanUpgrade();
            if (status != _lastUpgradeStatus)
            {
                if (UpgradeStatusChanged != null)
                {
                    UpgradeStatusChanged.Invoke(status);
                }

                _lastUpgradeStatus = status;
            }
        }

        /// <summary>
        /// Level is captured before the upgrade request so that the event reports the one-based
        /// number of the level held when the upgrade started.
        /// </summary>
        public void Upgrade(bool instantly, bool spendReal)
        {
            var currentLevel = Level;

            PlayerResources upgradeCost = null;
            // The cost is computed only off a carrier, where it is needed for the stats event; on
            // a carrier upgradeCost stays null and no event is sent.
            if (!GameStateManager.GameState.IsCarrier)
            {
                if (instantly)
                {
                    upgradeCost = GetInstantUpgradeCost();
                }
                else
                {
                    upgradeCost = PlayerResources.Create(LevelDef.upgrade.cost);
                    PlayerResources deficitResources;
                    if (!_dataCenter.PlayerModel.Resources.IsEnough(upgradeCost, out deficitResources))
                    {
                        // Replaces the missing amount with its price, e.g. a cost of 100 wood with
                        // 70 owned becomes 70 wood plus the price of the 30 missing.
                        upgradeCost = upgradeCost - deficitResources + PlayerResources.Create(_sharedLogic.Queries.GetResourcesCost(deficitResources.GetData()));
                    }
                }
            }

            _mapItemLocation.StartMapItemUpgrade(ItemId, instantly, spendReal);

            if (!GameStateManager.GameState.IsCarrier)
            {
                var stats = MellanoStats.CreateEvent<BuildingUpgradeEvent>(false);
                stats.BuildingName = DefId;
                stats.MarketType = Def.marketType;
                stats.CostProduct = upgradeCost.GetResource("product");
                stats.CostBucks = upgradeCost.GetResource("bucks");
                stats.CostWood = upgradeCost.GetResource("wood");
                stats.CostStone = upgradeCost.GetResource("stone");
                stats.CostIron = upgradeCost.GetResource("iron");
                stats.CostReal = upgradeCost.GetResource("real");
                // An instant upgrade reports 0; otherwise the duration is divided by 1000 using
                // integer division.
                stats.UpgradeTime = instantly ? 0 : LevelDef.upgrade.duration / 1000;
                stats.CurrentBuildingCount = _dataCenter.MapModel.GetMapItemsCount(Def.type);
                stats.MaxBuildingCount = _dataCenter.MapModel.GetMapItemsLimit(Def.type);
                stats.BuildingLevel = currentLevel + 1;

                MellanoStats.SendEvent(stats, null);
            }
        }
    }
}
