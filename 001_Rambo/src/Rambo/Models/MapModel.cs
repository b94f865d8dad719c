/*
 * Keeps a client-side model of one base map in step with the shared game data. It builds one model
 * per map item and keeps several structures in step with those models: an obstacle grid, a battle
 * helper, the set of free slots and the build threads. Init must run first; it creates the slot
 * models and the thread controller and subscribes to data changes, either at once or when the data
 * finishes loading. Map and item change events then flow through OnMapChanged, CreateMapItemModel
 * and DestroyMapItemModel, which update these structures and raise the public events. Dispose
 * tears everything down in reverse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Elravan.Common;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

using Object = System.Object;

namespace Rambo.Models
{
    public class MapModel : IDisposable
    {
        /// <summary>
        /// State ids compared against an item's State.stateId; building and upgrade mark an item as
        /// holding a builder, and training marks a training ground whose speed-up is collected
        /// below.
        /// </summary>
        public const string IdleStateId = "idle";
        public const string BuildingStateId = "building";
        public const string UpgradeStateId = "upgrade";
        public const string TrainingStateId = "training";
        public const string ResearchingStateId = "researching";
        public const string ProcessingStateId = "processing";

        private const string _hqDefId = "headquarters";
        public const string DockSlotType = "dock";

        /// <summary>
        /// Stays -1 until the first headquarters level arrives; OnHqLevelChanged uses -1 to avoid
        /// raising HeadquartersLevelChanged for that first value.
        /// </summary>
        private int _headquartersLevel = -1;

        /// <summary>
        /// Set by UpdateSignificantDefs to whichever item has a headquarters or clan headquarters
        /// def, and cleared by DestroyItems.
        /// </summary>
        private IMapItemModel _headquarters;

        public event Action<IMapItemModel, bool> MapItemModelCreated;
        public event Action<IMapItemModel> MapItemModelDestroyed;
        public event Action<LocationDef, bool> LocationChanged;
        public event Action<int, IMapItemModel> BuildThreadsChanged;
        public event Action<string> SlotAdded;
        public event Action<string> SlotRemoved;
        public event Action<int> HeadquartersLevelChanged;
        public event Action OnMapModelInited;
        public event Action<MineUpgrades> MineUpgrade;

        private MapItemModelFactory _factory;
        private readonly ISharedLogic _logic;
        private readonly DataCenter _dataCenter;
        private MapData _map;
        /// <summary>
        /// Models keyed by the item id from the map data; CreateMapItemModel uses Add, so an id
        /// must not already have a model.
        /// </summary>
        private readonly Dictionary<int, IMapItemModel> _mapItems = new Dictionary<int, IMapItemModel>();
        /// <summary>
        /// Holds only slots with no item in them: CreateMapItemModel removes a slot when an item
        /// takes it, and DestroyMapItemModel puts it back.
        /// </summary>
        private readonly Dictionary<string, MapSlotModel> _slots = new Dictionary<string, MapSlotModel>();
        private BuildThreadsController _buildThreads;
        /// <summary>
        /// Replaced with a new controller each time the location changes, so callers should fetch
        /// it again rather than keep an old reference.
        /// </summary>
        private ObstaclesController _obstaclesMap;

        private string _locationId;
        public MapItemHeroEffectManager HeroEffectManager { get; private set; }

        private LocationDef _locationDef;
        private MapItemLocation _mapItemLocation;

        /// <summary>
        /// Mirrors the footprints of free-standing items that are not ignored in battle; items are
        /// added and removed alongside their models.
        /// </summary>
        public readonly rambo.ClientMapHelper BattleMapHelper = new rambo.ClientMapHelper();

        private bool _isInitializing = false;

        private ClanDataBase _clan;
        /// <summary>
        /// Taken from the loaded map's clanId; a non-empty value means this is a clan map, which
        /// IsPrimaryOwnedMap uses.
        /// </summary>
        public string ClanMapId { get; private set; }

        public MapModel(ISharedLogic logic, DataCenter dataCenter)
        {
            _logic = logic;
            _dataCenter = dataCenter;
        }

        public int HeadquartersLevel
        {
            get { return _headquartersLevel; }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown id, and also for a slot that is now occupied,
        /// since occupied slots are removed from the dictionary.
        /// </summary>
        public MapSlotModel GetSlot(string id)
        {
            return _slots[id];
        }

        /// <summary>
        /// Returns a new list with only the free slots of that type; it is empty when none match.
        /// </summary>
        public List<MapSlotModel> GetSlotsWithType(string type)
        {
            var slots = new List<MapSlotModel>();
            foreach (var slot in _slots.Values)
            {
                if(slot.Def.type == type)
                    slots.Add(slot);    
            }
            return slots;
        }

        public IEnumerable<MapSlotModel> Slots
        {
            get { return _slots.Values; }
        }

        public ObstaclesController GetObstaclesMap()
        {
            return _obstaclesMap;
        }

        /// <summary>
        /// A null locationId makes OnMapChanged fall back to the player's primary location.
        /// OnMapModelInited is raised here, before any map data has been loaded when that data is
        /// still pending.
        /// </summary>
        public void Init(string locationId)
        {
            _locationId = locationId;

            // Starts with a model for every slot in the defs; slots that already hold an item are
            // removed once the map items are created.
            foreach (string key in _logic.Defs.mapSlots.Keys)
            {
                _slots[key] = new MapSlotModel(key, _logic.Defs.mapSlots[key]);
            }

            _buildThreads = new BuildThreadsController();
            _buildThreads.Changed += OnBuildThreadsChanged;

            // If the data already exists, only the change handlers are attached; the map itself is
            // loaded by a later mapChanged or by InitClanMap. Otherwise OnInit does both once the
            // data is ready.
            if (_logic.Data != null)
            {
                _logic.Data.self.levels.ItemChanged += OnHqLevelChanged;
                _logic.Data.mapChanged += OnMapChanged;
            }
            else
            {
                _logic.DataInited += OnInit;
            }

            // GetObstaclesMap is passed as a delegate, so the factory's models get whichever
            // controller is current when they call it, not the one that exists now.
            _factory = new MapItemModelFactory(_logic, _logic.MapTicks, _dataCenter, GetObstaclesMap);
            _mapItemLocation = MapItemLocation.Create(GameStateManager.GameState, _logic, _dataCenter);

            HeroEffectManager = new MapItemHeroEffectManager(this, _dataCenter.HeroesModel);
            if (OnMapModelInited != null)
                OnMapModelInited();
        }

        /// <summary>
        /// Loads a clan's map instead of the player's own. Hero keys in clan data are strings and
        /// are parsed to ints, so a non-numeric key throws FormatException.
        /// </summary>
        public void InitClanMap(ClanDataBase clan)
        {
            this._clan = clan;
            var heroes = new Dictionary<int, Hero>();
            if (_clan.heroes != null)
            {
                foreach (var hero in _clan.heroes)
                {
                    heroes.Add(int.Parse(hero.Key), hero.Value);
                }
            }
            // The clan map is loaded at once; later base relocations reuse the current items
            // without reloading the main prefab.
            OnMapChanged(_clan.map, heroes);

            this._clan.clanBaseLocationChanged += OnClanBaseLocationChanged;
        }

        private void OnClanBaseLocationChanged(string locationDefId)
        {
            OnLocationChanged(locationDefId, false);
        }

        /// <summary>
        /// Handles the first data load: attaches the change handlers, clears any existing models,
        /// seeds the headquarters level, then builds the map.
        /// </summary>
        private void OnInit(GameData gameData)
        {
            gameData.self.levels.ItemChanged += OnHqLevelChanged;
            gameData.mapChanged += OnMapChanged;

            DestroyItems();

            // Seeding the level before the map loads means HeadquartersLevelChanged is not raised
            // for the initial value, because the stored level is still -1 at that point.
            if (gameData.self.levels.ContainsKey(_hqDefId))
            {
                int? level = gameData.self.levels[_hqDefId];
                OnHqLevelChanged(_hqDefId, level);
            }
            OnMapChanged(gameData.map);
        }

        /// <summary>
        /// Records every headquarters level but raises the event only for a rise from a known
        /// level. For example, -1 to 3 is silent, 3 to 4 raises with 4, and 4 to 3 is silent.
        /// </summary>
        private void OnHqLevelChanged(string defId, int? i)
        {
            if (defId == _hqDefId)
            {
                int oldHqLevel = HeadquartersLevel;
                _headquartersLevel = i.Value;
                if (i.Value > oldHqLevel && oldHqLevel != -1 && HeadquartersLevelChanged != null)
                {
                    HeadquartersLevelChanged(HeadquartersLevel);
                }
            }
        }

        /// <summary>
        /// Re-raises MapItemModelCreated with autoSelect false for every existing model, so
        /// listeners that attached late can build their views without reloading data.
        /// </summary>
        public void Reinit()
        {
            foreach (var mapItem in _mapItems.Values)
            {
                if (MapItemModelCreated != null)
                    MapItemModelCreated(mapItem, false);
            }
        }

        /// <summary>
        /// Destroys the items before the handlers are removed, so MapItemModelDestroyed still
        /// reaches listeners for each model; the listed events are cleared last.
        /// </summary>
        public void Dispose()
        {
            if (HeroEffectManager != null)
                HeroEffectManager.Dispose();

            DestroyItems();

            if (_logic.Data != null)
            {
                _logic.Data.self.levels.ItemChanged -= OnHqLevelChanged;
                _logic.Data.mapChanged -= OnMapChanged;
            }

            _logic.DataInited -= OnInit;

            if (_map != null)
            {
                _map.buildersChanged -= OnBuildersChanged;
                _map.items.ItemChanged -= OnItemChanged;
                _map = null;
            }

            if (_buildThreads != null)
            {
                _buildThreads.Changed -= OnBuildThreadsChanged;
            }

            if (_clan != null)
            {
                _clan.clanBaseLocationChanged -= OnClanBaseLocationChanged;
            }

            _clan = null;

            foreach (MapSlotModel slot in _slots.Values)
            {
                slot.Dispose();
            }

            SlotAdded = SlotRemoved = null;
            MapItemModelCreated = null;
            MapItemModelDestroyed = null;
            LocationChanged = null;
            BuildThreadsChanged = null;
        }

        /// <summary>
        /// True only when the map has no clan id and the shared queries also report the primary
        /// owned map.
        /// </summary>
        public bool IsPrimaryOwnedMap()
        {
            return string.IsNullOrEmpty(ClanMapId) && _logic.Queries.IsPrimaryOwnedMap();
        }

        /// <summary>
        /// Before Init there is no thread controller, so this returns false with both outputs null.
        /// </summary>
        public bool GetCheapestSpeedUp(string resType, out IMapItemModel model, out PlayerResources cheapestCost)
        {
            if (_buildThreads == null)
            {
                model = null;
                cheapestCost = null;
                return false;
            }
            return _buildThreads.GetCheapestSpeedUp(resType, out model, out cheapestCost);
        }

        /// <summary>
        /// Checks the obstacle grid first, then scans the free-standing models. Slotted items are
        /// skipped, and so is the item at originalCoords (within 0.1 units), so an item being moved
        /// does not block its own place.
        /// </summary>
        public bool IsVacantPlace(int x, int y, int size, Vector2? originalCoords)
        {
            bool result = _obstaclesMap.IsVacantPlace(x, y, size, originalCoords);

            if (result)
                foreach (IMapItemModel mapItem in _mapItems.Values)
                {
                    // Items in slots do not take space on the free grid; sqrMagnitude below 0.01
                    // means the two positions are less than 0.1 apart.
                    if (!string.IsNullOrEmpty(mapItem.SlotId) ||
                        (originalCoords.HasValue &&
                         (mapItem.Coords - originalCoords.Value).sqrMagnitude < 0.01f))
                        continue;

                    // Two square footprints overlap only when their x ranges and their y ranges
                    // both overlap.
                    if (SegmentsIntersect(mapItem.Coords.x, mapItem.Coords.x + mapItem.Size, x, x + size))
                    {
                        if (SegmentsIntersect(mapItem.Coords.y, mapItem.Coords.y + mapItem.Size, y, y + size))
                        {
                            result = false;
                            break;
                        }
                    }
                }

            return result;
        }

        /// <summary>
        /// Both old positions are captured before the swap, because the item models' Coords change
        /// once the location layer syncs them.
        /// </summary>
        public void SwapMapItems(int itemId1, int x1, int y1, int itemId2, int x2, int y2)
        {
            IMapItemModel item1 = _mapItems[itemId1];
            IMapItemModel item2 = _mapItems[itemId2];
            
            Vector2 coords1 = item1.Coords;
            Vector2 coords2 = item2.Coords;

            // Runs after synchronisation. Both old footprints are cleared before either new one is
            // added, so when the items trade places a later removal cannot erase a footprint that
            // was just added.
            Action itemsPostSynchronizationCallback = () =>
            {
                _obstaclesMap.RemoveItemFromWorldMap(coords1, item1.Size, true);
                _obstaclesMap.RemoveItemFromWorldMap(coords2, item2.Size, true);

                _obstaclesMap.AddItemToWorldMap(item1.Coords, item1.Size, true);
                _obstaclesMap.AddItemToWorldMap(item2.Coords, item2.Size, true);
            };

            _mapItemLocation.SwapMapItems(itemId1, x1, y1, itemId2, x2, y2, itemsPostSynchronizationCallback);
        }

        /// <summary>
        /// Treats the ranges as half-open, so touching edges do not count. For [0,3) and [3,5):
        /// 0&lt;3, then 3&gt;3 is false, so there is no overlap. For [2,5) and [0,3): 2 is not
        /// below 0, and 3&gt;2, so they overlap.
        /// </summary>
        private bool SegmentsIntersect(float aS, float aE, float bS, float bE)
        {
            if (aS < bS)
            {
                return aE > bS;
            }

            return bE > aS;
        }

        /// <summary>
        /// The point is truncated to whole grid cells before the search, so (4.7, 2.2) searches
        /// from (4, 2).
        /// </summary>
        public bool TryGetNearestFreeRect(Vector2 point, int size, out Vector2 rectPos)
        {
            bool result = _obstaclesMap.GetNearestFreeRect((int)point.x, (int)point.y, size, out rectPos);
            return result;
        }

        /// <summary>
        /// Matches by the def's type, not by def id, so every item of that type counts.
        /// </summary>
        public int GetMapItemsCount(string defType)
        {
            int count = 0;
            foreach (KeyValuePair<int, IMapItemModel> mapItem in _mapItems)
            {
                if (mapItem.Value.MapItemDef.type == defType)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Headquarters, outposts and clan headquarters are capped at one. Other types take the
        /// amount from the current headquarters level plus the BuildingLimit perk; for example, an
        /// amount of 3 with a perk value of 1 gives 4. Types the level does not list, or any type
        /// when there is no headquarters, give 0.
        /// </summary>
        public int GetMapItemsLimit(string defType)
        {
            if (_logic.Defs.mapItems.ContainsKey(defType))
            {
                if (_logic.Defs.mapItems[defType] is HeadquartersDef
                    || _logic.Defs.mapItems[defType] is OutpostDef
                    || _logic.Defs.mapItems[defType] is ClanHeadquartersDef)
                {
                    return 1;
                }
            }
            if (_headquarters != null)
            {
                var headquartersLevelDef = _headquarters.MapItemLevelDef as HeadquartersLevelDef;
                if (headquartersLevelDef != null
                    && headquartersLevelDef.mapItemsAmount.ContainsKey(defType))
                {
                    return headquartersLevelDef.mapItemsAmount[defType]
                             + (int)_logic.Queries.GetPerksValue("BuildingLimit", defType);
                }
            }
            return 0;
        }

        /// <summary>
        /// Any slot still in the dictionary is empty, so the first slot of that type found is
        /// returned; the order follows the dictionary's enumeration.
        /// </summary>
        public string GetAvailableSlot(string slotType)
        {
            foreach (MapSlotModel slot in _slots.Values)
            {
                if(slot.Def.type == slotType)
                    return slot.Id;
            }

            return null;
        }

        /// <summary>
        /// Returns the lowest headquarters level index whose allowed amount reaches requiredCount
        /// after the perk bonus. Throws if there is no headquarters.
        /// </summary>
        public int GetRequiredHeadquartersLevel(string defType, int requiredCount)
        {
            if (string.IsNullOrEmpty(defType) || requiredCount < 0)
            {
                throw new ArgumentException();
            }

            if (_headquarters == null)
            {
                throw new Exception("_headquarters is null in Map Model");
            }          

            // The perk already grants extra buildings, so fewer must come from the level; a result
            // of zero or below makes level 0 qualify at once.
            requiredCount -= (int) _logic.Queries.GetPerksValue("BuildingLimit", defType);

            // Carried across levels, so a level that does not list the type keeps the last listed
            // amount. For example, with required 3 and amounts L0=1, L1 unlisted, L2=3, the walk
            // gives 1, 1, 3 and returns 2.
            int itemCount = 0;

            MapItemLevelDef[] levels = _headquarters.MapItemDef.levels;
            for (int level = 0; level < levels.Length; level++)
            {
                var headquartersLevelDef = levels[level] as HeadquartersLevelDef;
                if (headquartersLevelDef != null 
                    && headquartersLevelDef.mapItemsAmount.ContainsKey(defType))
                {
                    itemCount = headquartersLevelDef.mapItemsAmount[defType];
                }

                if (itemCount >= requiredCount)
                {
                    return level;
                }
            }

            // When no level reaches the count, the current headquarters level is returned instead
            // of a failure value.
            return _headquarters.Level;
        }

        public List<T> GetMapItems<T>() where T : class, IMapItemModel
        {
            var result = new List<T>();

            foreach (KeyValuePair<int, IMapItemModel> kvp in _mapItems)
            {
                var mapItem = kvp.Value as T;
                if (mapItem != null)
                {
                    result.Add(mapItem);
                }
            }
            return result;
        }

        public IEnumerable<IMapItemModel> GetMapItems()
        {
            return _mapItems.Values;
        }

        /// <summary>
        /// Builds the full typed list, then scans it, so this costs one pass over all models per
        /// call.
        /// </summary>
        public T GetMapItem<T>(int id) where T : class, IMapItemModel
        {
            List<T> items = GetMapItems<T>();

            return items.FirstOrDefault(mapItem => mapItem.ItemId == id);
        }

        public bool IsMapItemExist<T>() where T : class, IMapItemModel
        {
            return _mapItems.Values
                .OfType<T>()
                .Any();
        }

        /// <summary>
        /// Compares each model's ItemId rather than using the dictionary key; returns null when
        /// none matches.
        /// </summary>
        public IMapItemModel GetMapItem(int id)
        {
            foreach (var item in _mapItems)
            {
                if (item.Value.ItemId == id)
                {
                    return item.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the raw map data rather than the models, so it includes items whose models were
        /// skipped; returns -1 when no item has that def id.
        /// </summary>
        public int GetMaxLevelByDef(string defId)
        {
            int maxLevel = -1;

            foreach (MapItem mapItemData in _logic.Data.map.items.Values)
            {
                if (mapItemData.defId == defId
                    && mapItemData.level > maxLevel)

                    maxLevel = mapItemData.level;
            }

            return maxLevel;
        }

        public IMapItemModel HeadquartersModel
        {
            get { return _headquarters; }
        }

        /// <summary>
        /// Returns the first academy model found, or null. GetAcademyLevel turns null into -1.
        /// </summary>
        public IMapItemModel AcademyModel
        {
            get
            {
                foreach (var kvp in _mapItems)
                {
                    if (kvp.Value is AcademyModel)
                    {
                        return kvp.Value;
                    }
                }

                return null;
            }
        }

        public IMapItemModel AirportModel
        {
            get
            {
                foreach (var kvp in _mapItems)
                {
                    if (kvp.Value is AirportModel)
                    {
                        return kvp.Value;
                    }
                }

                return null;
            }
        }

        public int GetAcademyLevel()
        {
            IMapItemModel academy = AcademyModel;
            return academy == null ? -1 : academy.Level;
        }

        /// <summary>
        /// These three properties assume Init has run; before that the thread controller is null.
        /// </summary>
        public bool HasFreeBuilders
        {
            get { return _buildThreads.HasFreeBuilders; }
        }

        public int CurrentBuildThreads
        {
            get { return _buildThreads.CurrentThreads; }
        }

        public int MaxBuildThreads
        {
            get { return _buildThreads.MaxThreads; }
        }

        public Bounds GetBuildLocationBounds()
        {
            return _obstaclesMap.Bounds;
        }

        public LocationDef GetLocation()
        {
            return _locationDef;
        }

        /// <summary>
        /// Needs a location to have been loaded; before the first map change _locationDef is null.
        /// </summary>
        public string GetTerrainType()
        {
            return _locationDef.terrainType;
        }

        /// <summary>
        /// Finds the first storage def that the current headquarters level allows (it is listed in
        /// mapItemsAmount) and whose levels list a capacity for the resource. Returns (null, null)
        /// when none does. Needs a headquarters whose level def is a HeadquartersLevelDef, or the
        /// cast fails.
        /// </summary>
        public KeyValuePair<string, ResourceStorageDef> GetStorageDefByResource(string resourceName)
        {

            HeadquartersLevelDef levelDef = (HeadquartersLevelDef) _headquarters.MapItemLevelDef;

            foreach (KeyValuePair<string, MapItemDef> mapItemDef in _logic.Defs.mapItems)
            {
                var storageDef = mapItemDef.Value as ResourceStorageDef;
                if (storageDef != null && levelDef.mapItemsAmount.ContainsKey(mapItemDef.Key))
                {
                    foreach (MapItemLevelDef mapItemLevel in storageDef.levels)
                    {
                        var resourceItemLevelDef = mapItemLevel as ResourceStorageLevelDef;
                        if (resourceItemLevelDef != null)
                        {
                            foreach (KeyValuePair<string, int> capacity in resourceItemLevelDef.capacity)
                            {
                                if (capacity.Key == resourceName)
                                {
                                    return new KeyValuePair<string,  ResourceStorageDef>(mapItemDef.Key, storageDef);
                                }
                            }
                        }
                    }
                }
            }

            return new KeyValuePair<string, ResourceStorageDef>(null, null);
        }

        public List<TrainingGroundModel> GetTrainingGrounds()
        {
            return _mapItems.Select(mapItem => mapItem.Value)
                .OfType<TrainingGroundModel>().ToList();
        }

        /// <summary>
        /// Levels are zero-based, so the maximum is the last index: with 5 levels, an item of that
        /// type at level 4 or higher gives true. An unknown type gives false.
        /// </summary>
        public bool HasItemMaxLevel(string defType)
        {
            MapItemDef mapItemDef;
            if (!_dataCenter.Defs.mapItems.TryGetValue(defType, out mapItemDef))
            {
                return false;
            }
            foreach (KeyValuePair<int, IMapItemModel> mapItem in _mapItems)
            {
                if (mapItem.Value.MapItemDef.type == defType
                    &&  mapItem.Value.Level >= mapItemDef.levels.Count() - 1)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsDefExist(string defId)
        {
            foreach (KeyValuePair<int, IMapItemModel> mapItem in _mapItems)
            {
                if (mapItem.Value.DefId == defId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The keys are copied first because DestroyMapItemModel removes entries from _mapItems,
        /// which would break a loop over the dictionary itself.
        /// </summary>
        public void DestroyItems()
        {
            var items = new List<int>(_mapItems.Keys);
            foreach (int itemId in items)
            {
                DestroyMapItemModel(itemId);
            }

            _mapItems.Clear();
            _headquarters = null;
        }

        public Texture GetBitmap()
        {
            return _obstaclesMap.Bitmap;
        }

        public Vector2 GetZeroPoint()
        {
            return _obstaclesMap.GetZeroPoint();
        }

        /// <summary>
        /// Builds a fresh obstacle grid from the new location's build contour. It re-adds only
        /// free-standing items and hands the new controller to every model, so the grid and the
        /// models stay consistent before listeners are told.
        /// </summary>
        private void OnLocationChanged(string locationDefId, bool reloadMainPrefab)
        {
            _locationDef = _logic.Defs.locations[locationDefId];
            _obstaclesMap = new ObstaclesController(_locationDef.buildContour);

            foreach (KeyValuePair<int, IMapItemModel> kvp in _mapItems)
            {
                IMapItemModel mapItemModel = kvp.Value;
                if (mapItemModel.SlotId == null)
                {
                    _obstaclesMap.AddItemToWorldMap(mapItemModel.Coords, mapItemModel.Size, true);
                }

                mapItemModel.SetObstacleController(_obstaclesMap);
            }

            if (LocationChanged != null)
                LocationChanged(_locationDef, reloadMainPrefab);
        }

        /// <summary>
        /// Chooses the player's own heroes when the player owns the map, and otherwise the map
        /// owner's heroes, for the hero-place checks below.
        /// </summary>
        private void OnMapChanged(MapData map)
        {
            OnMapChanged(map, (map.owner == _logic.Data.self.userId) ? _logic.Data.self.heroes : _logic.Data.owner.heroes);
        }

        /// <summary>
        /// Existing models are not cleared here; callers such as OnInit clear them first, since
        /// re-adding an id would throw.
        /// </summary>
        private void OnMapChanged(MapData map, Dictionary<int, Hero> heroes)
        {
            _map = map;
            ClanMapId = _map.clanId;
            _buildThreads.MaxThreads = (map.builders == null) ? 0 : (int)map.builders;

            // Removing each handler before adding it keeps a single subscription when the same map
            // object is delivered more than once.
            _map.buildersChanged -= OnBuildersChanged;
            _map.buildersChanged += OnBuildersChanged;

            _map.items.ItemChanged -= OnItemChanged;
            _map.items.ItemChanged += OnItemChanged;

            String locationId = _locationId ?? _logic.Data.self.primaryLocation;
            // The location is loaded before the items are created, so CreateMapItemModel adds
            // their footprints to the new grid.
            OnLocationChanged(locationId, true);

            foreach (var kvp in map.items)
            {
                // skipping heroes in nests that dead in clan war
                var heroPlace = kvp.Value as HeroPlace;
                if (heroPlace != null)
                {
                    // A hero place is skipped when there are no heroes or when no hero matches its
                    // heroId.
                    if (heroes == null)
                    {
                        continue;
                    }
                    
                    var hero = (from h in heroes.Values where h.heroId == heroPlace.heroId select h).FirstOrDefault();
                    if (hero == null)
                    {
                        continue;
                    }
                    
                    var isDead = false;
                    // for clan war it is enough to fetch "deadHeroes" from clan data while this value stays on client
                    if (_clan != null && _clan.war != null && _clan.war.deadHeroes != null)
                    {
                        isDead = heroes.Any(kvpHero => 
                            kvpHero.Value.mapItemId == heroPlace.itemId && kvpHero.Value.mapItemId != null &&
                            _clan.war.deadHeroes.ContainsKey(kvpHero.Key.ToString()));
                    }

                    if (isDead)
                    {
                        continue;
                    }
                }
                
                CreateMapItemModel(kvp.Key, kvp.Value, false);
            }

            // The headquarters is chosen only after every model exists, so the last matching model
            // in enumeration order wins.
            foreach (var kvp in _mapItems)
            {
                UpdateSignificantDefs(kvp.Value);
            }

            // Slots are initialised after the items, so only the slots still free receive the
            // restriction manager.
            foreach (MapSlotModel slot in _slots.Values)
            {
                slot.Init(_dataCenter.RestrictionManager);
            }
        }

        /// <summary>
        /// A null item from the data means the item was removed; otherwise it is new, and its model
        /// is created with autoSelect true.
        /// </summary>
        private void OnItemChanged(int itemId, MapItem mapItem)
        {
            if (mapItem != null)
            {
                CreateMapItemModel(itemId, mapItem, true);
            }
            else
            {
                DestroyMapItemModel(itemId);
            }
        }

        /// <summary>
        /// A null builder count leaves the current maximum unchanged.
        /// </summary>
        private void OnBuildersChanged(int? builders)
        {
            if (builders != null)
            {
                _buildThreads.MaxThreads = (int) builders;
            }
        }

        private void UpdateSignificantDefs(IMapItemModel item)
        {
            if (item.MapItemDef is HeadquartersDef
                || item.MapItemDef is ClanHeadquartersDef)
            {
                _headquarters = item;
            }
        }

        /// <summary>
        /// Free-standing items take up the obstacle grid and, unless ignored in battle, the battle
        /// helper. A slotted item instead uses up its slot, which is disposed and removed with
        /// SlotRemoved raised. The state check at the end registers the item as a build thread when
        /// it is already building or upgrading.
        /// </summary>
        private void CreateMapItemModel(int itemId, MapItem item, bool autoSelect)
        {
            MapItemDef def = _logic.Defs.mapItems[item.defId];
            IMapItemModel mapItemModel = _factory.Create(def, item);

            mapItemModel.LevelChanged += OnItemLevelChanged;
            mapItemModel.StateChanged += OnItemStateChanged;
            _mapItems.Add(itemId, mapItemModel);

            if (item.slotId == null)
            {
                _obstaclesMap.AddItemToWorldMap(mapItemModel.Coords, mapItemModel.Size, true);
                if (!mapItemModel.IsMapItemIgnoredInBattle())
                {
                    BattleMapHelper.addItem(itemId, mapItemModel.Size, (int) mapItemModel.Coords.x, (int) mapItemModel.Coords.y);
                }
            }
            else
            {
                if (_slots.ContainsKey(item.slotId))
                {
                    MapSlotModel slot = _slots[item.slotId];
                    slot.Dispose();
                    _slots.Remove(item.slotId);

                    if (SlotRemoved != null)
                        SlotRemoved(item.slotId);
                }
            }

            if (MapItemModelCreated != null)
                MapItemModelCreated(mapItemModel, autoSelect);

            OnItemStateChanged(itemId);
        }

        /// <summary>
        /// Unknown ids only log a warning, so repeated removal does not throw.
        /// </summary>
        private void DestroyMapItemModel(int itemId)
        {
            if (!_mapItems.ContainsKey(itemId))
            {
                UnityEngine.Debug.LogWarning("No such model among map items " + itemId);
                return;
            }

            IMapItemModel itemModel = _mapItems[itemId];
            _obstaclesMap.RemoveItemFromWorldMap(itemModel.Coords, itemModel.Size, true);

            string slotId = itemModel.SlotId;

            if (slotId == null)
            {
                if (!itemModel.IsMapItemIgnoredInBattle())
                {
                    BattleMapHelper.removeItem(itemId);
                }
            }

            // The model is removed before the state check, so OnItemStateChanged finds no model
            // and drops the id from the build threads.
            DestroyItem(itemId, _mapItems);
            OnItemStateChanged(itemId);

            // A freed slot is rebuilt from the defs, initialised, and announced through SlotAdded,
            // which undoes the removal done at creation.
            if (slotId != null && !_slots.ContainsKey(slotId))
            {

                MapSlotModel slot = new MapSlotModel(slotId, _logic.Defs.mapSlots[slotId]);
                _slots[slotId] = slot;

                slot.Init(_dataCenter.RestrictionManager);

                if (SlotAdded != null)
                    SlotAdded(slotId);
            }
        }

        /// <summary>
        /// Detaches the level and state handlers before disposing, so the disposed model can no
        /// longer call back into this map.
        /// </summary>
        private void DestroyItem(int itemId, Dictionary<int, IMapItemModel> items)
        {
            IMapItemModel itemModel = items[itemId];
            itemModel.LevelChanged -= OnItemLevelChanged;
            itemModel.StateChanged -= OnItemStateChanged;
            itemModel.Dispose();
            items.Remove(itemId);

            if (MapItemModelDestroyed != null)
                MapItemModelDestroyed(itemModel);
        }

        /// <summary>
        /// A level change can switch an item's def to or from a headquarters, so the headquarters
        /// reference is checked again.
        /// </summary>
        private void OnItemLevelChanged(int itemId)
        {
            UpdateSignificantDefs(_mapItems[itemId]);
        }

        /// <summary>
        /// Only the keys are checked: an item whose state id is upgrade or building takes up a
        /// builder.
        /// </summary>
        private static readonly Dictionary<string, int> _buildThreadsStates = new Dictionary<string, int>(2) { { UpgradeStateId, 0 }, { BuildingStateId, 0 } };

        /// <summary>
        /// Adds the item to the build threads while it is in a building or upgrade state, and
        /// removes it otherwise. This includes ids that no longer have a model, or whose state id
        /// is null.
        /// </summary>
        private void OnItemStateChanged(int itemId)
        {
            IMapItemModel mapItem = null;
            if (_mapItems.ContainsKey(itemId))
            {
                mapItem = _mapItems[itemId];
            }

            if (mapItem != null)
            {
                string stateId = mapItem.State.stateId;
                if (stateId != null)
                {
                    if (_buildThreadsStates.ContainsKey(stateId))
                    {
                        _buildThreads.Add(itemId, mapItem);

                        return;
                    }
                }
            }

            _buildThreads.Remove(itemId);
        }

        /// <summary>
        /// Passes null as the model when the id has already been removed from the map.
        /// </summary>
        private void OnBuildThreadsChanged(int itemId)
        {
            if (BuildThreadsChanged != null)
                BuildThreadsChanged(itemId, _mapItems.ContainsKey(itemId) ? _mapItems[itemId] : null);
        }

        public BuildThreadsController GetBuildThreadsController()
        {
            return _buildThreads;
        }

        /// <summary>
        /// Adds up two costs over every training ground: the speed-up of those currently training,
        /// and the speed-up for a dead hero assigned to a ground. The result is empty when neither
        /// applies.
        /// </summary>
        public PlayerResources GetSpeedupTrainingCost()
        {
            PlayerResources speedupCost = new PlayerResources();
            List<TrainingGroundModel> trainingGrounds = _dataCenter.MapModel.GetMapItems<TrainingGroundModel>();
            foreach (TrainingGroundModel trainingGround in trainingGrounds)
            {
                if (trainingGround.State.stateId == TrainingStateId)
                {
                    speedupCost += trainingGround.GetTrainingSpeedUpCost();
                }
                if(trainingGround.Hero != null && trainingGround.Hero.Dead)
                {
                    speedupCost += trainingGround.Hero.CalculateSpeedUpCost();
                }
            }
            return speedupCost;
        }

        /// <summary>
        /// Uses the same two conditions as GetSpeedupTrainingCost, so it acts on exactly the items
        /// that were costed there.
        /// </summary>
        public void SpeedupTraining()
        {
            List<TrainingGroundModel> trainingGrounds = _dataCenter.MapModel.GetMapItems<TrainingGroundModel>();
            foreach (TrainingGroundModel trainingGround in trainingGrounds)
            {
                if (trainingGround.State.stateId == TrainingStateId)
                {
                    trainingGround.SpeedUp();
                }
                if (trainingGround.Hero != null && trainingGround.Hero.Dead)
                {
                    trainingGround.Hero.SpeedUp();
                }
            }
        }

        /// <summary>
        /// Acts only when the map's mineUpgrades has an entry for the current cellId. It sends the
        /// capture command first and then raises MineUpgrade with that entry.
        /// </summary>
        public void ApplyMineCapture()
        {
            if (_logic.Data.map.mineUpgrades != null)
            {
                MineUpgrades upgrades;
                if (_logic.Data.map.mineUpgrades.TryGetValue(_logic.Data.map.cellId, out upgrades))
                {
                    _logic.Commands.ApplyMineCapture();
                    if (MineUpgrade != null)
                    {
                        MineUpgrade(upgrades);
                    }
                }
            }
        }
    }
}
