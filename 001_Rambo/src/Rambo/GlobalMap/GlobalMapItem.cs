/*
 * Wraps a global map cell model for display. The constructor copies the cell's fields into
 * properties, resolves the cell definition and subscribes to the cell's change events so the
 * properties stay current. Reward, player id, takeover time, level and name changes are re-raised
 * as this item's own events, while map, clan and NPC ids update silently. Dispose detaches every
 * handler that the constructor and the base InitLevel attached to the cell.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Server;
using Rambo.GlobalMap;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.GlobalMap
{
    /// <summary>
    /// Обертка над моделью для показа данных для карты
    /// </summary>
    public class GlobalMapItem
    {
        public event Action RewardChanged;
        public event Action<string, string> PlayerIdChanged;
        public event Action<long> TakeoverTimeChanged;
        public event Action<int?> LevelChanged;
        public event Action<string> NameChanged;

        protected readonly ISharedLogic _logic;
        protected readonly DataCenter _dataCenter;
        protected readonly ITickScheduler _tickScheduler;
        protected readonly GlobalMapCell _cell;

        public GlobalMapItem(GlobalMapCell cell, ISharedLogic logic, DataCenter dataCenter, ITickScheduler tickScheduler)
        {
            _cell = cell;
            _logic = logic;
            _dataCenter = dataCenter;
            _tickScheduler = tickScheduler;

            Time = cell.time;
            PlayerMapId = cell.playerMapId;
            PlayerClanId = cell.playerClanId;
            NpcMapId = cell.npcMapId;
            PlayerId = cell.playerId;
            CellId = cell.cellId;

            // InitLevel is virtual and runs inside this constructor, so an override executes
            // before Def is set and before the derived constructor body has run.
            InitLevel();

            Def = _logic.Defs.globalMap.cells[CellId];
            // LastTributeTime prefers the last tribute time, falls back to the takeover time, and
            // stays 0 if both are null. The cast truncates, so 42.9 becomes 42.
            if (cell.lastTributeTime != null) LastTributeTime = (long)cell.lastTributeTime.Value;
            else if (cell.takeoverTime != null) LastTributeTime = (long)cell.takeoverTime.Value;

            cell.nameChanged += OnCellNameChanged;
            cell.timeChanged += OnCellTimeChanged;
            cell.battleRewardChanged += OnRewardChanged;
            cell.playerIdChanged += PlayerIdOnChanged;
            cell.npcMapIdChanged += CellOnNpcMapIdChanged;
            cell.playerMapIdChanged += CellOnPlayerMapIdChanged;
            cell.playerClanIdChanged += CellOnPlayerClanIdChanged;
            cell.lastTributeTimeChanged += OnLastTributeTimeChanged;
            cell.takeoverTimeChanged += OnTakeoverTimeChanged;

            // No one can have subscribed to RewardChanged yet, so this call only seeds Reward from
            // the current value.
            if (cell.battleReward != null) OnRewardChanged(cell.battleReward);
        }

        public GlobalMapCellDef Def { get; private set; }
        public BattleRewardAtStake Reward { get; private set; }
        public string PlayerMapId { get; private set; }
        public string PlayerClanId { get; private set; }
        public string PlayerId { get; private set; }
        public long LastTributeTime { get; private set; }
        public double? Time { get; private set; }
        public string NpcMapId { get; private set; }
        public string CellId { get; private set; }
        public string FlagId { get; private set; }
        public int? Level { get; protected set; }

        /// <summary>
        /// Plain string comparison against the local user's id.
        /// </summary>
        public bool IsOwn { get { return PlayerId == _logic.Data.self.userId; } }
        public bool IsEverTakeover { get { return _cell.takeoverTime.HasValue; } }
        /// <summary>
        /// A null take count reads as 0.
        /// </summary>
        public int TakeCount { get { return _cell.takenCount ?? 0; } }

        /// <summary>
        /// The argument is ignored. Subscribers get the recomputed Name, which for base cells does
        /// not depend on the cell's name at all.
        /// </summary>
        private void OnCellNameChanged(string a)
        {
            if (NameChanged != null)
                NameChanged(Name);
        }

        protected virtual void InitLevel()
        {
            // A missing level becomes 0. This method also makes the levelChanged subscription that
            // Dispose removes.
            Level = _cell.level ?? 0;
            _cell.levelChanged += OnLevelChanged;
        }

        private void CellOnPlayerMapIdChanged(string s)
        {
            PlayerMapId = s;
        }

        private void CellOnPlayerClanIdChanged(string s)
        {
            PlayerClanId = s;
        }

        private void CellOnNpcMapIdChanged(string s)
        {
            NpcMapId = s;
        }

        private void PlayerIdOnChanged(string i)
        {
            PlayerId = i;
            if (PlayerIdChanged != null)
                PlayerIdChanged(CellId, i);
        }

        /// <summary>
        /// A null time is ignored and the previous Time is kept, unlike OnTakeoverTimeChanged,
        /// which reports null as 0.
        /// </summary>
        private void OnCellTimeChanged(double? time)
        {
            if (time.HasValue) Time = time.Value;
        }

        public virtual string Name
        {
            get
            {
                // Order matters: player and clan base definitions use fixed or clan names.
                // Otherwise a cell without a player map id treats its name as a locale key, and a
                // player cell shows its raw name, or the localized fallback when the name is
                // empty.
                if (Def is GlobalMapCellPlayerBaseDef)
                    return Locale.TryGet("player_base_name");
                if (Def is GlobalMapCellClanBaseDef)
                    return _logic.Clan == null ? Locale.TryGet("clans_header") : _logic.Clan.name;

                if (_cell.playerMapId == null)
                    return Locale.TryGet(_cell.name);

                return !string.IsNullOrEmpty(_cell.name) ? _cell.name : Locale.TryGet("player");
            }
        }

        private void OnRewardChanged(BattleRewardAtStake globalMapCellReward)
        {
            Reward = globalMapCellReward;
           if (RewardChanged != null) RewardChanged();
        }

        private void OnLastTributeTimeChanged(double? time)
        {
            if (time.HasValue)
                LastTributeTime = (long)time.Value;
        }

        private void OnTakeoverTimeChanged(double? time)
        {
            // A takeover also counts as the latest tribute, so LastTributeTime advances here too.
            // A null time leaves it unchanged but is reported to TakeoverTimeChanged as 0.
            OnLastTributeTimeChanged(time);
            if (TakeoverTimeChanged != null)
                TakeoverTimeChanged(time.HasValue ? (long)time.Value : 0);
        }

        private void OnLevelChanged(int? level)
        {
            // A null level keeps the previous Level, yet LevelChanged still fires with that old
            // value.
            if (level.HasValue)
                Level = level.Value;
            InvokeLevelChanged();
        }

        /// <summary>
        /// Raises LevelChanged with the current Level; derived classes can call it after setting
        /// Level themselves.
        /// </summary>
        protected void InvokeLevelChanged()
        {
            if (LevelChanged != null)
                LevelChanged(Level);
        }

        public SendBatchTask ChangeEnemy()
        {
            return _logic.Commands.ChangeEnemy(CellId);
        }

        public virtual void Dispose()
        {
            _cell.nameChanged -= OnCellNameChanged;
            _cell.levelChanged -= OnLevelChanged;
            _cell.timeChanged -= OnCellTimeChanged;
            _cell.battleRewardChanged -= OnRewardChanged;
            _cell.playerIdChanged -= PlayerIdOnChanged;
            _cell.lastTributeTimeChanged -= OnLastTributeTimeChanged;
            _cell.takeoverTimeChanged -= OnTakeoverTimeChanged;
            _cell.npcMapIdChanged -= CellOnNpcMapIdChanged;
            _cell.playerMapIdChanged -= CellOnPlayerMapIdChanged;
            _cell.playerClanIdChanged -= CellOnPlayerClanIdChanged;
            // Only these two events are cleared here; handlers on the other public events of this
            // item stay attached.
            RewardChanged = null;
            NameChanged = null;
        }

        public bool AttackRemovesShield()
        {
            // True only for a zone cell held by another player: the definition must be a zone,
            // PlayerId must be set, and it must not be the local user.
            return Def is GlobalMapCellZoneDef && PlayerId != null && !IsOwn;
        }

        public bool NeedShowMissionBubble()
        {
            return _dataCenter.Missions.CheckCompleteMissionConditionForStoryCell(Def);
        }

        public string GetMaterialIcon()
        {
            return _dataCenter.GlobalMapModel.GetMaterialIconForEquipCell(Def);
        }
    }
}
