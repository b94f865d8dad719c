/*
 * Keeps its own copies of the player's unit, action and mine research items and answers level and
 * upgrade queries from them. Each time the shared logic reports data initialisation, the three
 * copies are filled from gameData.self. Later replacements of a whole collection, and later
 * changes to single items, are written into these copies. A single-item change is stored before
 * UnitChanged, ActionChanged or MineChanged is raised, so handlers already see the new state
 * through the getters. Upgrade queries and commands look for an item in the upgrade state among
 * units first, then actions, then mines, and act only on the first one found.
 */
using System;
using System.Collections.Generic;
using Elravan.SharedLogic;
using elravan.clientapi;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System.Linq;

namespace Rambo.Models
{
    public class ResearchModel
    {
        /// <summary>
        /// These values are compared with ResearchItem.stateId, but only UpgradeState is tested
        /// here, in GetUpgradingItem.
        /// </summary>
        public const string IdleState = "idle";
        public const string UpgradeState = "upgrade";

        /// <summary>
        /// Raised with the definition id and the new item after the local copy is updated. Dispose
        /// removes all subscribers.
        /// </summary>
        public event Action<string, ResearchItem> ActionChanged;
        public event Action<string, ResearchItem> UnitChanged;
        public event Action<string, ResearchItem> MineChanged;

        private readonly ISharedLogic _logic;
        private readonly List<IRestrictionEntry> _watchedRestrictions = new List<IRestrictionEntry>();

        /// <summary>
        /// Plain copies keyed by definition id. SetUnits, SetActions and SetMines replace them
        /// whole, and OnResearchItemLevelChanged edits them in place.
        /// </summary>
        private Dictionary<string, ResearchItem> _units = new Dictionary<string, ResearchItem>();
        private Dictionary<string, ResearchItem> _actions = new Dictionary<string, ResearchItem>();
        private Dictionary<string, ResearchItem> _mines = new Dictionary<string, ResearchItem>();

        public ResearchModel(ISharedLogic logic)
        {
            _logic = logic;
            _logic.DataInited += OnDataInited;
        }

        /// <summary>
        /// Runs on each data initialisation. It fills the three copies from gameData.self and
        /// subscribes, so a later replacement of a whole collection goes through the same setters.
        /// </summary>
        private void OnDataInited(GameData gameData)
        {
            ClearRestrictions();

            SetUnits(gameData.self.units);
            gameData.self.unitsChanged += SetUnits;

            SetActions(gameData.self.actions);
            gameData.self.actionsChanged += SetActions;

            SetMines(gameData.self.mines);
            gameData.self.minesChanged += SetMines;
        }

        /// <summary>
        /// Reaches the game data through _logic.Data, so Data and its self entry must be non-null
        /// when this runs.
        /// </summary>
        public void Dispose()
        {
            ClearRestrictions();

            _logic.DataInited -= OnDataInited;
            _logic.Data.self.unitsChanged -= SetUnits;
            _logic.Data.self.actionsChanged -= SetActions;
            _logic.Data.self.minesChanged -= SetMines;

            ActionChanged = null;
            UnitChanged = null;
            MineChanged = null;
        }

        private void ClearRestrictions()
        {
            foreach (var wr in _watchedRestrictions)
                wr.Dispose();
            _watchedRestrictions.Clear();
        }

        public bool HasNewActions()
        {
            // isNew is nullable, and a missing value counts as not new.
            return _actions.Values.Any(action => action.isNew != null && action.isNew.Value);
        }

        /// <summary>
        /// Returns 0 for an id with no research item, so callers can't tell an unknown unit from
        /// one at level 0. TryGetUnitLevel makes that difference visible.
        /// </summary>
        public int GetUnitLevel(string defId)
        {
            if (_units.ContainsKey(defId))
            {
                return _units[defId].level;
            }

            return 0;
        }

        public bool TryGetUnitLevel(string defId, out int level)
        {
            if (_units.ContainsKey(defId))
            {
                level = _units[defId].level;
                return true;
            }

            level = 0;
            return false;
        }

        public int GetActionLevel(string defId)
        {
            if (_actions.ContainsKey(defId))
            {
                return _actions[defId].level;
            }

            return 0;
        }

        public int GetMineLevel(string defId)
        {
            if (_mines.ContainsKey(defId))
            {
                return _mines[defId].level;
            }

            return 0;
        }

        public string GetUpgradingAction()
        {
            return GetUpgradingItem(_actions);
        }

        public string GetUpgradingUnit()
        {
            return GetUpgradingItem(_units);
        }

        public string GetUpgradingMine()
        {
            return GetUpgradingItem(_mines);
        }

        /// <summary>
        /// Only the first upgrading item found (units, then actions, then mines) sets the name.
        /// With nothing upgrading, the result stays null.
        /// </summary>
        public string GetUpgradingItemName()
        {
            string itemName = null;

            GetUpgradingDef(
                    (defId, def) => { itemName = def.name; },
                    (defId, def) => { itemName = def.name; },
                    (defId, def) => { itemName = def.name; });

            return itemName;
        }

        /// <summary>
        /// Reads the upgrade entry stored on the level at the item's current level index. For
        /// example, a unit at level 2 gives def.levels[2].upgrade.duration. Returns 0 when nothing
        /// is upgrading or that entry is null.
        /// </summary>
        public int GetUpgradeItemDuration()
        {
            UpgradeDef upgradeDef = null;

            GetUpgradingDef(
                    (defId, def) => { upgradeDef = def.levels[GetUnitLevel(defId)].upgrade; },
                    (defId, def) => { upgradeDef = def.levels[GetActionLevel(defId)].upgrade; },
                    (defId, def) => { upgradeDef = def.levels[GetMineLevel(defId)].upgrade; });

            return upgradeDef == null ? 0 : upgradeDef.duration;
        }

        /// <summary>
        /// Lists visible unit definitions, meaning hidden is missing or false. Units without a
        /// restriction come first, then the rest by required headquarters level, ascending. For
        /// example, A with no restriction, B needing level 3 and C needing level 1 sort as A, C, B.
        /// List.Sort is unstable, so units with equal keys may come in any order. A restriction
        /// without headquarterLevel throws when it is compared.
        /// </summary>
        public List<string> GetSortedUnits()
        {
            var list = new List<string>();
            foreach (var kvp in _logic.Defs.units)
                if (kvp.Value.hidden == null || !kvp.Value.hidden.Value)
                    list.Add(kvp.Key);
            list.Sort(delegate(string first, string second)
            {
                var restriction1 = _logic.Defs.units[first].restriction;
                var restriction2 = _logic.Defs.units[second].restriction;
                if (restriction1 == null && restriction2 == null) return 0;
                if (restriction1 == null) return -1;
                if (restriction2 == null) return 1;

                if (restriction1.headquarterLevel == null || restriction2.headquarterLevel == null)
                    throw new Exception("Unit restriction must have headquarters value");

                return restriction1.headquarterLevel.Value.CompareTo(restriction2.headquarterLevel.Value);
            });
            return list;
        }
        
        /// <summary>
        /// Calls at most one handler. The first category holding an upgrading item wins, and later
        /// categories are not searched. The handler gets the id and its definition from units,
        /// actions or mapItems.
        /// </summary>
        private void GetUpgradingDef(
                Action<string, UnitDef> unitsHandler,
                Action<string, ActionDef> actionsHandler,
                Action<string, MapItemDef> minesHandler)
        {
            var itemId = GetUpgradingItem(_units);

            if (!string.IsNullOrEmpty(itemId))
            {
                unitsHandler(itemId, _logic.Defs.units[itemId]);
                return;
            }

            itemId = GetUpgradingItem(_actions);

            if (!string.IsNullOrEmpty(itemId))
            {
                actionsHandler(itemId, _logic.Defs.actions[itemId]);
                return;
            }

            itemId = GetUpgradingItem(_mines);

            if (!string.IsNullOrEmpty(itemId))
            {
                minesHandler(itemId, _logic.Defs.mapItems[itemId]);
                return;
            }
        }

        /// <summary>
        /// Returns the first key whose stateId equals UpgradeState, in dictionary enumeration
        /// order, or null when none matches. Callers treat null and empty the same way.
        /// </summary>
        private string GetUpgradingItem(Dictionary<string, ResearchItem> items)
        {
            foreach (var item in items)
            {
                if (item.Value.stateId == UpgradeState)
                {
                    return item.Key;
                }
            }

            return null;
        }

        /// <summary>
        /// The three act on the item being upgraded, looked for in units, then actions, then
        /// mines; false when none is upgrading or the command is refused.
        /// </summary>
        public bool TrySpeedUpUpgrade()
        {
            return TryDo(_logic.Commands.SpeedUpUnitUpgrade, _units) || TryDo(_logic.Commands.SpeedUpActionUpgrade, _actions) || TryDo(_logic.Commands.SpeedUpMineUpgrade, _mines);
        }

        public bool TryAbortUpgrade()
        {
            return TryDo(_logic.Commands.AbortUnitUpgrade, _units) || TryDo(_logic.Commands.AbortActionUpgrade, _actions) || TryDo(_logic.Commands.AbortMineUpgrade, _mines);
        }

        public bool TryFinishUpgrade()
        {
            return TryDo(_logic.Commands.FinishUnitUpgrade, _units) || TryDo(_logic.Commands.FinishActionUpgrade, _actions) || TryDo(_logic.Commands.FinishMineUpgrade, _mines);
        }

        /// <summary>
        /// Returns false when no item in this collection is upgrading or when the command throws.
        /// The exception is swallowed, so the callers' || chains move on to the next collection.
        /// </summary>
        private bool TryDo(Action<string> function, Dictionary<string, ResearchItem> items)
        {
            var defId = GetUpgradingItem(items);

            if (string.IsNullOrEmpty(defId))
            {
                return false;
            }

            try
            {
                function(defId);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// A null collection leaves the previous copy in place and adds no handler. Otherwise the
        /// entries are copied into a new dictionary the model owns, and later per-item changes
        /// arrive through ItemChanged.
        /// </summary>
        private void SetActions(DispatchingDictionary<string, ResearchItem, ResearchItem> actions)
        {
            if (actions == null)
            {
                return;
            }

            _actions = new Dictionary<string, ResearchItem>(actions);

            actions.ItemChanged += OnActionLevelChanged;
        }

        private void SetUnits(DispatchingDictionary<string, ResearchItem, ResearchItem> units)
        {
            if (units == null)
            {
                return;
            }

            _units = new Dictionary<string, ResearchItem>(units);

            units.ItemChanged += OnUnitLevelChanged;
        }

        private void SetMines(DispatchingDictionary<string, ResearchItem, ResearchItem> mines)
        {
            if (mines == null)
            {
                return;
            }

            _mines = new Dictionary<string, ResearchItem>(mines);

            mines.ItemChanged += OnMineLevelChanged;
        }

        private void OnActionLevelChanged(string defId, ResearchItem action)
        {
            OnResearchItemLevelChanged(defId, action, _actions, ActionChanged);
        }

        private void OnUnitLevelChanged(string defId, ResearchItem unit)
        {
            OnResearchItemLevelChanged(defId, unit, _units, UnitChanged);
        }

        private void OnMineLevelChanged(string defId, ResearchItem mine)
        {
            OnResearchItemLevelChanged(defId, mine, _mines, MineChanged);
        }

        /// <summary>
        /// Adds or overwrites the entry, so both new and existing ids are covered, then raises the
        /// given event if it has subscribers.
        /// </summary>
        private void OnResearchItemLevelChanged(string defId, ResearchItem item, Dictionary<string, ResearchItem> items, Action<string, ResearchItem> evnt)
        {
            if (items.ContainsKey(defId))
            {
                items[defId] = item;
            }
            else
            {
                items.Add(defId, item);
            }

            if (evnt != null)
            {
                evnt(defId, item);
            }
        }
    }
}
