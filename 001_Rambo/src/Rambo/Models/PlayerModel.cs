/*
 * Follows the shared logic's DataInited event. For each new GameData it first unhooks every
 * handler from the previous data, then caches the level and the set of storable resources, and
 * hooks the player, limits, levels and clan war reward change events. When a whole dictionary is
 * replaced, the item handler moves to the new dictionary and every entry is replayed as an item
 * change, so listeners see each value after a replacement. Most getters read _logic.Data on each
 * call; only Level is cached. Dispose must be called to drop all subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using elravan.clientapi;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.SharedLogic;

namespace Rambo.Models
{
    /// <summary>
    /// The player's own figures read from the game data (self.player, self.resourceLimits,
    /// self.levels, self.clanWarReward) and the level table of the definitions, with events when
    /// they change. It follows each new game data the shared logic is given.
    /// </summary>
    public class PlayerModel : IDisposable
    {
        private readonly ISharedLogic _logic;
        private readonly DataCenter _dataCenter;
        /// <summary>
        /// The data currently hooked. It is null before the first data and after Unsubscribe, which
        /// is how Unsubscribe knows there is nothing to detach.
        /// </summary>
        private GameData _data;
        /// <summary>
        /// Zero-based; changed only on a data init or an experience change.
        /// </summary>
        private int _level;
        /// <summary>
        /// Resources seen with a limit above zero. It lets NewResourceTypeAvailable fire once per
        /// resource.
        /// </summary>
        private HashSet<string> _storableResources = new HashSet<string>();
        /// <summary>
        /// The exact dictionary instances the item handlers are attached to, kept so Hook can
        /// detach from them later.
        /// </summary>
        private DispatchingDictionary<string, int, int?> _resources;
        private DispatchingDictionary<string, int, int?> _limits;
        private DispatchingDictionary<string, int, int?> _levels;

        public event Action<string, int> ResourceChanged;
        /// <summary>
        /// Gives the resource's new capacity.
        /// </summary>
        public event Action<string, int> ResourceLimitChanged;
        /// <summary>
        /// A resource the player could not hold before can now be stored.
        /// </summary>
        public event Action<string> NewResourceTypeAvailable;
        public event Action<int> LevelChanged;
        public event Action<int> ExpChanged;
        public event Action<string> NameChanged;
        public event Action<int> RatingChanged;
        public event Action HeadquarterLevelChanged;
        public event Action<Dictionary<string, int>> ClanWarRewardGot;

        public PlayerModel(ISharedLogic logic, DataCenter dataCenter)
        {
            _logic = logic;
            _dataCenter = dataCenter;
            _logic.DataInited += OnDataInited;
            // If the logic already has data, initializes at once instead of waiting for the next
            // event.
            if (_logic.Data != null)
            {
                OnDataInited(_logic.Data);
            }
        }

        public string PlayerId
        {
            get { return _logic.Data.self.userId; }
        }

        public string Name
        {
            get { return _logic.Data.self.player.name; }
        }

        public int Experience
        {
            // A null exp reads as 0.
            get { return _logic.Data.self.player.exp.GetValueOrDefault(); }
        }

        /// <summary>
        /// Zero-based; the views show it plus one.
        /// </summary>
        public int Level
        {
            get { return _level; }
        }

        /// <summary>
        /// The experience the current level starts at: 0 for the first level, else the previous
        /// row of the level table.
        /// </summary>
        public int CurLevelExperience
        {
            // With table exps [100, 250, 500], level 0 spans 0 to 100 and level 1 spans 100 to
            // 250.
            get { return _level == 0 ? 0 : LevelDef(_level - 1).exp; }
        }

        public int NextLevelExperience
        {
            // LevelDef clamps to the last row, so past the table's end current and next experience
            // are equal: at level 5 in the example both are 500.
            get { return LevelDef(_level).exp; }
        }

        /// <summary>
        /// The bucks an attack costs at the player's level.
        /// </summary>
        public int AttackCost
        {
            get { return LevelDef(_level).attackCost; }
        }

        public int BattleRating
        {
            get { return _logic.Data.self.player.rating.GetValueOrDefault(); }
        }

        /// <summary>
        /// Null while the player has no mercenary center.
        /// </summary>
        public int? MercenaryCenterLevel
        {
            get
            {
                // Finds the first definition of that type. The result is null both when the
                // definitions contain none and when self.levels has no entry for its id.
                var def = _logic.Defs.mapItems.Values.FirstOrDefault(d => d is MercenaryCenterDef);
                if (def == null)
                {
                    return null;
                }
                // Looks up the key of that same definition by reference. With several matches, the
                // first in enumeration order is used.
                var id = _logic.Defs.mapItems.First(kvp => kvp.Value == def).Key;
                return GetItemLevel(id);
            }
        }

        public Dictionary<string, int> ClanWarRewards
        {
            get { return _logic.Data.self.clanWarReward; }
        }

        /// <summary>
        /// A copy of what the player holds.
        /// </summary>
        public PlayerResources Resources
        {
            get { return PlayerResources.Create(_logic.Data.self.player.resources); }
        }

        public int GetLevelFromExp(int exp)
        {
            return _logic.Queries.GetLevel(exp);
        }

        public int GetResource(string resource)
        {
            int value;
            // A resource the player has no entry for counts as 0.
            return _logic.Data.self.player.resources.TryGetValue(resource, out value) ? value : 0;
        }

        public int GetCapacity(string resource)
        {
            var limits = _logic.Data.self.resourceLimits;
            // A null limits dictionary or a missing key gives 0.
            return limits != null && limits.ContainsKey(resource) ? limits[resource] : 0;
        }

        /// <summary>
        /// The resources the player can store, in display order.
        /// </summary>
        public IEnumerable<string> GetAvailableResources()
        {
            var limits = _logic.Data.self.resourceLimits;
            if (limits == null)
            {
                // Returns null, not an empty sequence, when there are no limits. OnDataInited
                // substitutes an empty array.
                return null;
            }
            var order = Resources.ResourceOrder;
            // Only resources with a limit above zero are kept. Known ones are sorted by their
            // index in ResourceOrder, and unknown ones go after them in their original order. For
            // example, order [gold, oil] with limits {gems:10, oil:5, gold:0} gives [oil, gems].
            return limits.Where(kvp => kvp.Value > 0)
                .Select(kvp => kvp.Key)
                .OrderBy(key => order.Contains(key) ? order.IndexOf(key) : order.Count)
                .ToList();
        }

        public bool IsResourcesEnough(PlayerResources cost)
        {
            // Resources builds a new PlayerResources from the current data on each call.
            return Resources.IsEnough(cost);
        }

        public bool IsResourcesEnough(PlayerResources cost, out PlayerResources deficit)
        {
            return Resources.IsEnough(cost, out deficit);
        }

        /// <summary>
        /// What the resources given cost in real, by the shared logic's exchange rates.
        /// </summary>
        public PlayerResources GetResourcesCost(PlayerResources resources)
        {
            return PlayerResources.Create(_logic.Queries.GetResourcesCost(resources.GetData()));
        }

        public void CollectClanWarReward()
        {
            _logic.Commands.CollectClanWarReward();
        }

        public void Dispose()
        {
            _logic.DataInited -= OnDataInited;
            Unsubscribe();
        }

        private PlayerLevelDef LevelDef(int level)
        {
            var table = _logic.Defs.playerLevelsTable;
            // Clamps to the last row: with 3 rows, level 7 reads row 2. The table must have at
            // least one row.
            return table[Math.Min(level, table.Length - 1)];
        }

        private int? GetItemLevel(string defId)
        {
            var levels = _logic.Data.self.levels;
            if (levels == null || !levels.ContainsKey(defId))
            {
                return null;
            }
            int? level = levels[defId];
            return level;
        }

        private void OnDataInited(GameData data)
        {
            // Unhooks from the old data before anything changes. The storable set is rebuilt from
            // the new data, so resources already storable at init don't raise
            // NewResourceTypeAvailable.
            Unsubscribe();
            _data = data;
            _level = GetLevelFromExp(Experience);
            _storableResources = new HashSet<string>(GetAvailableResources() ?? new string[0]);

            var player = _data.self.player;
            // Attaches the item handlers to the current dictionaries. The whole-dictionary events
            // hooked below move them when a dictionary is replaced.
            Hook(ref _resources, player.resources, OnResourceItemChanged);
            Hook(ref _limits, _data.self.resourceLimits, OnResourceLimitItemChanged);
            Hook(ref _levels, _data.self.levels, OnItemLevelChanged);
            player.resourcesChanged += OnResourcesChanged;
            _data.self.resourceLimitsChanged += OnResourceLimitsChanged;
            _data.self.levelsChanged += OnLevelsChanged;
            player.expChanged += OnExpChanged;
            player.nameChanged += OnNameChanged;
            player.ratingChanged += OnRatingChanged;
            _data.self.clanWarRewardChanged += OnClanWarRewardChanged;
        }

        private void Unsubscribe()
        {
            if (_data == null)
            {
                return;
            }

            var player = _data.self.player;
            // Passing null detaches each item handler and clears its field.
            Hook(ref _resources, null, OnResourceItemChanged);
            Hook(ref _limits, null, OnResourceLimitItemChanged);
            Hook(ref _levels, null, OnItemLevelChanged);
            player.resourcesChanged -= OnResourcesChanged;
            _data.self.resourceLimitsChanged -= OnResourceLimitsChanged;
            _data.self.levelsChanged -= OnLevelsChanged;
            player.expChanged -= OnExpChanged;
            player.nameChanged -= OnNameChanged;
            player.ratingChanged -= OnRatingChanged;
            _data.self.clanWarRewardChanged -= OnClanWarRewardChanged;
            // Marks that nothing is hooked, so a later Unsubscribe, for example from Dispose,
            // returns early.
            _data = null;
        }

        /// <summary>
        /// The player's resources, limits and item levels are each a dictionary that the game
        /// data may replace whole (when it first gets one, for example): the handler moves to the
        /// new one.
        /// </summary>
        private static void Hook(ref DispatchingDictionary<string, int, int?> hooked, DispatchingDictionary<string, int, int?> dictionary, Action<string, int?> handler)
        {
            // Detaching before attaching means hooking the same dictionary again leaves a single
            // subscription.
            if (hooked != null)
            {
                hooked.ItemChanged -= handler;
            }
            hooked = dictionary;
            if (hooked != null)
            {
                hooked.ItemChanged += handler;
            }
        }

        private void OnResourcesChanged(DispatchingDictionary<string, int, int?> resources)
        {
            Hook(ref _resources, resources, OnResourceItemChanged);
            if (resources != null)
            {
                // Iterates over a snapshot, so listeners that change the dictionary don't break
                // the loop.
                foreach (var kvp in resources.ToList())
                {
                    OnResourceItemChanged(kvp.Key, kvp.Value);
                }
            }
        }

        private void OnResourceLimitsChanged(DispatchingDictionary<string, int, int?> limits)
        {
            Hook(ref _limits, limits, OnResourceLimitItemChanged);
            if (limits != null)
            {
                foreach (var kvp in limits.ToList())
                {
                    OnResourceLimitItemChanged(kvp.Key, kvp.Value);
                }
            }
        }

        private void OnLevelsChanged(DispatchingDictionary<string, int, int?> levels)
        {
            Hook(ref _levels, levels, OnItemLevelChanged);
            if (levels != null)
            {
                foreach (var kvp in levels.ToList())
                {
                    OnItemLevelChanged(kvp.Key, kvp.Value);
                }
            }
        }

        private void OnResourceItemChanged(string resource, int? value)
        {
            if (ResourceChanged != null)
            {
                // A null item value is reported as 0.
                ResourceChanged(resource, value.GetValueOrDefault());
            }
        }

        /// <summary>
        /// The limits are already changed when this runs, so the resources that had room are
        /// kept aside to tell a new one.
        /// </summary>
        private void OnResourceLimitItemChanged(string resource, int? limit)
        {
            if (ResourceLimitChanged != null)
            {
                ResourceLimitChanged(resource, limit.GetValueOrDefault());
            }

            // Add runs even with no listener, so the set stays current. For example, oil going
            // from 0 to 5 adds it and fires once; a later change to 10 finds it in the set and
            // doesn't fire. A limit falling back to 0 leaves the resource in the set.
            if (limit.GetValueOrDefault() > 0 && _storableResources.Add(resource) && NewResourceTypeAvailable != null)
            {
                NewResourceTypeAvailable(resource);
            }
        }

        private void OnItemLevelChanged(string defId, int? level)
        {
            // Fires only when the changed item's definition is a HeadquartersDef. The new level is
            // not passed; listeners read it themselves.
            if (HeadquarterLevelChanged != null && _logic.Defs.mapItems.ContainsKey(defId) && _logic.Defs.mapItems[defId] is HeadquartersDef)
            {
                HeadquarterLevelChanged();
            }
        }

        private void OnExpChanged(int? exp)
        {
            if (ExpChanged != null)
            {
                ExpChanged(exp.GetValueOrDefault());
            }

            // ExpChanged fires first. LevelChanged fires only when the computed level differs, and
            // _level is updated before it, so listeners reading Level see the new value.
            // Experience rising within the same level fires ExpChanged alone.
            int level = GetLevelFromExp(exp.GetValueOrDefault());
            if (level != _level)
            {
                _level = level;
                if (LevelChanged != null)
                {
                    LevelChanged(level);
                }
            }
        }

        private void OnNameChanged(string name)
        {
            if (NameChanged != null)
            {
                NameChanged(name);
            }
        }

        private void OnRatingChanged(int? rating)
        {
            if (RatingChanged != null)
            {
                RatingChanged(rating.GetValueOrDefault());
            }
        }

        private void OnClanWarRewardChanged(Dictionary<string, int> rewards)
        {
            if (ClanWarRewardGot != null)
            {
                // The rewards dictionary is passed on as received, which may be null.
                ClanWarRewardGot(rewards);
            }
        }
    }
}
