using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.Utils;
using rambo.battle;
using rambo.battle.skills;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Locale;
using Elravan.SharedLogic;
using Rambo.Models.MapItemTickStateStrategies;
using Rambo.SharedLogic;

namespace Rambo.Models
{
    public class TrainingGroundModel : MapItemModel<TrainingGroundDef, TrainingGroundLevelDef>
    {
        private SquadModel _squad;
        private ITickEvent _nextUnitTick;

        public TrainingGroundModel(MapItem item, TrainingGroundDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
            OnUnitsChanged(this.ItemId, dataCenter.SquadsModel.GetSquadByTrainingGround(this.ItemId));
            dataCenter.SquadsModel.SquadChanged += OnUnitsChanged;
        }

        public event Action UnitsChanged;

        public override bool IsBeyondMap 
        {
            get
            {
                return true;
            }
        }
        public string UnitDefId { get { return _squad != null ? _squad.defId : null; } }
        public int UnitLevel { get { return _dataCenter.ResearchModel.GetUnitLevel(UnitDefId); } }

        public override MapObjectStats ApplyBoostSkillEffects(SkillDef skill, int power)
        {

            return null;
        }

        public HeroModel Hero { get { return _squad == null || !_squad.heroId.HasValue ? null : _dataCenter.HeroesModel.Heroes[_squad.heroId.Value]; } }
        public int? HeroId { get { return _squad?.heroId; } }
        public string IconName { get { return UnitDefId == null ? null : _sharedLogic.Defs.units[UnitDefId].icon; } }

        /// <summary>
        /// A building ground has zero capacity regardless of level; otherwise perk capacity adds to
        /// the level's base capacity.
        /// </summary>
        public int CalculateCapacity()
        {
            int capacity = (int)_mapItemLocation.GetPerksValue("TrainingGroundCapacity", null);
            return State.stateId == "building" ? 0 : LevelDef.capacity + capacity;
        }
        
        /// <summary>
        /// Reads the next level's def, so this throws when the ground is already at the highest
        /// defined level.
        /// </summary>
        public int CalculateNextLevelCapacity()
        {
            return ((TrainingGroundLevelDef)Def.levels[Level + 1]).capacity;
        }

        /// <summary>
        /// Integer division: capacity 25 with a unit taking 4 spaces gives 6 units.
        /// </summary>
        public int CalculateUnitCapacity()
        {
            if (_squad == null)
                return 0;
            var defUnit = _sharedLogic.Defs.units[UnitDefId];
            return CalculateCapacity() / defUnit.requiredSpace;
        }

        /// <summary>
        /// During training the count grows linearly with elapsed time, e.g. 10 queued, 30% of the
        /// time elapsed, adds 3. Values past endTime are not clamped.
        /// </summary>
        public int CalculateUnitCount()
        {
            if (_squad == null)
                return 0;
            int count = _squad.count;
            if (State.stateId == "training" && _squad.trainingCount != null)
            {
                double trainTime = State.endTime - State.startTime;
                double destTime = _sharedLogic.TimeProvider.GetTime() - State.startTime;
                int countAdd = (int)(_squad.trainingCount.Value * (destTime / trainTime));
                count += countAdd;
            }
            return count;
        }

        /// <summary>
        /// Measured in units, not space, since both terms are unit counts.
        /// </summary>
        public int EmptyUnitFreeSpace()
        {
            if (_squad == null)
                return 0;
            int freeSpace = CalculateUnitCapacity();
            freeSpace -= CalculateUnitCount();
            return freeSpace;
        }

        protected override void InitSpecialStateStrategy(MapItemState state)
        {
            if (state.stateId == "training")
                _tickingStateStrategy = new TrainingStrategy(this, _sharedLogic, _dataCenter, _tickScheduler, GetTrainingDuration());
        }

        /// <summary>
        /// Time to fill every free slot: per-unit trainDuration times slots still free, e.g. 5 free
        /// at 60s each is 300s.
        /// </summary>
        public int GetTrainingDuration()
        {
            if (this.UnitDefId != null)
            {
                int freeSpaceForUnits = CalculateUnitCapacity() - _squad.count;
                return _dataCenter.Defs.units[UnitDefId].levels[UnitLevel].trainDuration * freeSpaceForUnits;
            }
            return 0;
        }

        /// <summary>
        /// SquadChanged fires for every ground; only this ground's id is handled. The running
        /// training strategy gets a new duration because the free space changed.
        /// </summary>
        private void OnUnitsChanged(int groundId, SquadModel value)
        {
            if (groundId != ItemId)
            {
                return;
            }
            _squad = value;
            if (_tickingStateStrategy is TrainingStrategy)
                ((ITickingStateInfo)_tickingStateStrategy).SetDuration(GetTrainingDuration());
            UpdateNextUnitTick();

            if (UnitsChanged != null)
                UnitsChanged();
        }

        /// <summary>
        /// Reschedules after each unit so listeners are notified once per trained unit.
        /// </summary>
        private void OnNextUnitTick()
        {
            if (UnitsChanged != null)
                UnitsChanged();
            UpdateNextUnitTick();
        }

        public PlayerResources CalculateUnitRecruitCost(string unitDefId, bool instant)
        {
            return PlayerResources.Create(_sharedLogic.Queries.CalculateUnitRecruitCost(ItemId, unitDefId, instant));
        }

        public PlayerResources CalculateUnitRecruitCost(bool instant)
        {
            return CalculateUnitRecruitCost(UnitDefId, instant);
        }

        public void RecruitUnits(string unitDefId, bool spendReal, bool instant = false)
        {
            _sharedLogic.Commands.RecruitUnits(ItemId, unitDefId, spendReal, instant);
        }

        /// <summary>
        /// Schedules at the next multiple of trainDuration since training started: started at 100,
        /// now 250, 60s per unit gives 250 - 30 + 60 = 280.
        /// </summary>
        private void UpdateNextUnitTick()
        {
            DisposeNextUnitTick();
            if (_squad != null && _squad.defId != null && State.stateId == "training")
            {
                long time = _sharedLogic.TimeProvider.GetTime();
                double fromTraining = time - State.startTime;
                int trainTime = _sharedLogic.Defs.units[_squad.defId].levels[UnitLevel].trainDuration;
                double nextUnitTime = time - (fromTraining % trainTime) + trainTime;
                
                _nextUnitTick = _tickScheduler.AddAt(nextUnitTime, OnNextUnitTick);
            }
        }

        private void DisposeNextUnitTick()
        {
            if (_nextUnitTick != null)
            {
                _nextUnitTick.Dispose();
                _nextUnitTick = null;
            }
        }

        public override void Dispose()
        {
            _dataCenter.SquadsModel.SquadChanged -= OnUnitsChanged;
            DisposeNextUnitTick();
            
            base.Dispose();
        }

        /// <summary>
        /// The delta text is shown only when the next level raises capacity.
        /// </summary>
        protected override void AddUpgradeDetailsItems(List<ItemDetailsEntry> list, MapItemLevelDef nextLevelDef)
        {
            int capacityDelta = CalculateNextLevelCapacity() - LevelDef.capacity;

            list.Add(new ItemDetailsEntry(Locale.TryGet("units_capacity"), "units", LevelDef.capacity.ToString(),
                Locale.TryGet("tooltip_trainingground_capacity"), capacityDelta <= 0 ? null : capacityDelta.ToString()));
        }
        
        /// <summary>
        /// Perk bonus appears as an increase over the level's base capacity only when positive.
        /// </summary>
        protected override void AddInfoDetailsItems(List<ItemDetailsEntry> list, Dictionary<string, MapObjectStats> affectingHeroStats, MapObjectStats clanStats)
        {
            int capacity = (int)_mapItemLocation.GetPerksValue("TrainingGroundCapacity", null);
            InfoDetailsIncreaseData increaseData = null;
            if (capacity > 0)
            {
                increaseData = new SkillIncreaseData(Formatter.SmartRound(capacity), capacity, new List<KeyValuePair<string, float>>(), Formatter.SmartRound);
            }

            list.Add(new ItemDetailsEntry(Locale.TryGet("units_capacity"), "units", LevelDef.capacity.ToString(),
                Locale.TryGet("tooltip_trainingground_capacity"), increaseData));
        }

        /// <summary>
        /// Dereferences _squad, so callers must ensure a squad is assigned. Cost is free when
        /// nothing is queued or training time has already run out.
        /// </summary>
        public PlayerResources GetTrainingSpeedUpCost()
        {
            if (_squad.trainingCount == null)
                return PlayerResources.Create(new Dictionary<string, int>() {{"real", 0}});
            var time = _sharedLogic.TimeProvider.GetTime();
            double trained = time - State.startTime;
            double fullTime = State.endTime - State.startTime;
            if (trained >= fullTime)
                return PlayerResources.Create(new Dictionary<string, int>() {{"real", 0}});
            
            int toTrain = _squad.trainingCount.Value;
            // Units counted as done are truncated toward zero, so a partly trained unit is still
            // charged as not trained.
            int current = (int)(toTrain * (trained / fullTime));
            int notTrained = toTrain - current;

            int trainDuration = _dataCenter.Defs.units[UnitDefId].levels[UnitLevel].trainDuration;
            int deltaDuration = (int)(State.endTime - time);
            
            return PlayerResources.Create(_sharedLogic.Queries.GetSpeedUpCost(deltaDuration, trainDuration * notTrained));
        }
    }
}
