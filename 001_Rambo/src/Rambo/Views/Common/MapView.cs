/*
 * Builds and tears down a location map's views: item views, slot views, builders and three tribute
 * transport managers. Init picks the view factory and subscribes to map model events. Item views
 * are then created and destroyed as the model reports them, and kept by item id. A location change
 * to the primary owned map rebuilds slot views and requests boat and pickup tribute, pickups only
 * once the global map is initialized. On another map only trucks run, and only on the own clan's
 * map. UpdateTribute marks the managers ready; Dispose removes the subscriptions and destroys the
 * created objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Rambo.Views;
using Rambo.Common;
using Rambo.Fx;
using Elravan.Resources;
using Rambo.Views.Behaviours;
using Rambo.Gui;
using Rambo.Models;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;
using Elravan.Locale;
using Debug = UnityEngine.Debug;
using Elravan.Common;

namespace Rambo.Views.Common
{
    /// <summary>
    /// Инкапсулирует логику отрисовки карты - строений и что с ними можно сделать
    /// </summary>
    public class MapView : IDisposable
    {
        /// <summary>
        /// Raised after a new item view is stored and, when asked, selected; not raised for entries
        /// left without a view.
        /// </summary>
        public event Action<IMapItemView> OnMapItemCreated;

        public const string MainPrefabName = "Common/MapItemBase";
        public const string DefaultFlagIcon = "IconAOH";

        private readonly MapModel _mapModel;
        private readonly DataCenter _dataCenter;
        private readonly ITickScheduler _tickScheduler;
        private readonly EffectsController _effectsController;
        private readonly GuiManager _guiManager;

        /// <summary>
        /// Set only by Init, so Init must run before the model reports new items.
        /// </summary>
        private IMapItemViewFactory _factory;

        /// <summary>
        /// Maps item id to view; an entry holds null while its view is being made or when no view
        /// is made for it, so readers skip null values.
        /// </summary>
        private readonly Dictionary<int, IMapItemView> _mapItems = new Dictionary<int, IMapItemView>();
        private readonly BuildersManager _buildersManager;
        private readonly PickupsManager _pickupsManager;
        private readonly BoatsManager _boatsManager;
        private readonly TrucksManager _trucksManager;

        /// <summary>
        /// Keyed by slot id; a slot added again with the same id replaces the entry and the old
        /// object is destroyed.
        /// </summary>
        private readonly Dictionary<string, MapSlotView> _slots = new Dictionary<string, MapSlotView>();

        /// <summary>
        /// Only creates the helpers; nothing is subscribed or fetched until Init and UpdateTribute
        /// run.
        /// </summary>
        public MapView(DataCenter dataCenter, GuiManager guiManager, ITickScheduler tickScheduler)
        {
            _guiManager = guiManager;
            _dataCenter = dataCenter;
            _tickScheduler = tickScheduler;

            _mapModel = _dataCenter.MapModel;

            _effectsController = new EffectsController();
            _buildersManager = new BuildersManager();

            _pickupsManager = new PickupsManager(
                    _dataCenter,
                    _tickScheduler,
                    _effectsController
                );

            _boatsManager = new BoatsManager(
                _dataCenter,
                _effectsController
            );

            _trucksManager = new TrucksManager(
                _dataCenter,
                _effectsController
                );
        }

        private Assets.Scripts.Rambo.Views.IDamageStateProxy NoDamageFactoryMethod(Models.IMapItemModel model)
        {
            return new Assets.Scripts.Rambo.Views.NoDamageProxy();
        }

        private Assets.Scripts.Rambo.Views.IDamageStateProxy FullDamageFactoryMethod(Models.IMapItemModel model)
        {
            return new Assets.Scripts.Rambo.Views.FullDamageProxy(model);
        }

        /// <summary>
        /// createPreviews selects the preview factory. showDamage chooses whether item models get a
        /// damage proxy built from the model or one that shows no damage.
        /// </summary>
        public void Init(bool createPreviews = false, bool showDamage = true)
        {
            var damageFactoryMethod = showDamage
                ? (Func<IMapItemModel, Assets.Scripts.Rambo.Views.IDamageStateProxy>)FullDamageFactoryMethod
                : (Func<IMapItemModel, Assets.Scripts.Rambo.Views.IDamageStateProxy>)NoDamageFactoryMethod;
                

            if (createPreviews)
            {
                _factory = new Preview.PreviewFactory(_dataCenter, _guiManager, damageFactoryMethod);
            }
            else
            {
                // Outside carrier mode items are always editable; in carrier mode the player's
                // clan role decides.
                bool editMode = true;
                if (GameStateManager.GameState.IsCarrier)
                {
                    editMode = _dataCenter.ClanManager.GetSelfRole().CanEditCarrierItems();
                }
                _factory = new MapItemViewFactory(_tickScheduler, _dataCenter, _guiManager, editMode);
            }

            // Storage-full reports from all three transport kinds end in one alert handler.
            _pickupsManager.StorageFilled += OnStorageFilledForTribute;
            _boatsManager.StorageFilled += OnStorageFilledForTribute;
            _trucksManager.StorageFilled += OnStorageFilledForTribute;

            _mapModel.MapItemModelCreated += CreateMapItemView;
            _mapModel.MapItemModelDestroyed += DestroyMapItemView;
            _mapModel.BuildThreadsChanged += UpdateBuilders;
            _mapModel.LocationChanged += OnLocationChanged;

            _dataCenter.LocationView.LocationModeChanged += OnLocationModeChanged;
        }

        /// <summary>
        /// Setting Ready first lets the following TryGetTribute calls proceed; trucks are requested
        /// on location change rather than here.
        /// </summary>
        public void UpdateTribute()
        {
            _pickupsManager.Ready = true;
            _boatsManager.Ready = true;
            _trucksManager.Ready = true;

            _boatsManager.TryGetTribute();
            // Until the global map is initialized pickups wait; CheckGlobalMap, run on primary-map
            // location changes, requests them once it is.
            if (_dataCenter.GlobalMapModel.Initialized)
                _pickupsManager.TryGetTribute();
        }

        void OnLocationChanged(LocationDef locationDef, bool reloadLocation)
        {
            // On a map that is not the player's primary one, no slots, boats or pickups are set
            // up; trucks fetch tribute only when the map belongs to the player's own clan.
            if (!_dataCenter.MapModel.IsPrimaryOwnedMap())
            {
                if (_dataCenter.ClanManager.OwnClan != null &&
                    _dataCenter.MapModel.ClanMapId == _dataCenter.ClanManager.OwnClan.id)
                {
                    _trucksManager.TryGetTribute();
                }
                return;
            }

            // Unsubscribed first on each location change, so repeated changes do not add repeat
            // handlers.
            _mapModel.SlotAdded -= OnSlotAdded;
            _mapModel.SlotRemoved -= OnSlotRemoved;
            _mapModel.SlotAdded += OnSlotAdded;
            _mapModel.SlotRemoved += OnSlotRemoved;

            // Slots already in the model are created here; ones added later come through
            // OnSlotAdded. A slot id already present replaces its old view.
            foreach (var slot in _mapModel.Slots)
            {
                CreateSlot(slot);
            }

            _boatsManager.Init();

            CheckGlobalMap();
        }

        /// <summary>
        /// Requests pickup tribute now, or once on the initialized event; the remove before the add
        /// keeps repeated calls to a single handler.
        /// </summary>
        private void CheckGlobalMap()
        {
            if (_dataCenter.GlobalMapModel.Initialized)
            {
                HandleGlobalMapInitialized();
            }
            else
            {
                _dataCenter.GlobalMapModel.GlobalMapInitialized -= OnGlobalMapInitialized;
                _dataCenter.GlobalMapModel.GlobalMapInitialized += OnGlobalMapInitialized;
            }
        }

        /// <summary>
        /// Unsubscribes itself so the event triggers pickup tribute only once per subscription.
        /// </summary>
        private void OnGlobalMapInitialized()
        {
            _dataCenter.GlobalMapModel.GlobalMapInitialized -= OnGlobalMapInitialized;
            HandleGlobalMapInitialized();
        }

        private void HandleGlobalMapInitialized()
        {
            _pickupsManager.TryGetTribute();
        }

        /// <summary>
        /// Builds a slot from the base map item prefab, names it Slot- plus the slot id, and
        /// attaches a MapSlotView. The new view is stored under the id after any older view with
        /// that id is destroyed.
        /// </summary>
        private void CreateSlot(MapSlotModel slot)
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(MainPrefabName));
            go.name = "Slot-" + slot.Id;

            GameObjectManager.Instance.MoveToParent(GoType.Location, go.transform);

            MapSlotView view = go.AddComponent<MapSlotView>();
            view.Init(slot, _dataCenter.LocationView, _guiManager);

            MapSlotView oldView;
            if (_slots.TryGetValue(slot.Id, out oldView) && oldView != null)
                GameObject.Destroy(oldView.gameObject);

            _slots[slot.Id] = view;
        }

        void OnSlotAdded(string slotId)
        {
            CreateSlot(_mapModel.GetSlot(slotId));
        }

        /// <summary>
        /// Unknown ids are ignored, so a removal for a slot that was never created does nothing.
        /// </summary>
        void OnSlotRemoved(string slotId)
        {
            if (!_slots.ContainsKey(slotId))
                return;

            GameObject.Destroy(_slots[slotId].gameObject);
            _slots.Remove(slotId);
        }
        

        /// <summary>
        /// Logs an error and returns null for an unknown id instead of throwing.
        /// </summary>
        public MapSlotView GetSlot(string id)
        {
            if (_slots.ContainsKey(id))
            {
                return _slots[id];
            }
            else
            {
                Debug.LogError("cant find slot: " + id);
                return null;
            }
        }

        /// <summary>
        /// Returns the first slot whose def type is dock, in dictionary enumeration order, or null
        /// if none.
        /// </summary>
        public MapSlotView GetDockSlot()
        {
            foreach (MapSlotView slotView in _slots.Values)
            {
                if (slotView.GetModel().Def.type == "dock")
                    return slotView;
            }

            return null;
        }

        public DockView GetDock()
        {
            var docks = GetMapItemViews<DockView>();
            return docks.FirstOrDefault();
        }

        public EffectsController GetEffectsController()
        {
            return _effectsController;
        }

        /// <summary>
        /// Dispose order: builders, then model event handlers, then item and slot views, then
        /// effects and the transport managers; the barrier is closed last.
        /// </summary>
        public void Dispose()
        {
            if (CameraManager.Instance != null)
                CameraManager.Instance.Clear();

            _buildersManager.Dispose();

            _mapModel.MapItemModelCreated -= CreateMapItemView;
            _mapModel.MapItemModelDestroyed -= DestroyMapItemView;
            _mapModel.BuildThreadsChanged -= UpdateBuilders;
            _mapModel.LocationChanged -= OnLocationChanged;
            _dataCenter.LocationView.LocationModeChanged -= OnLocationModeChanged;
            _dataCenter.GlobalMapModel.GlobalMapInitialized -= OnGlobalMapInitialized;

            // Keys are copied because DestroyItem removes entries from the dictionary being
            // iterated.
            foreach (var mapItem in new List<int>(_mapItems.Keys))
            {
                DestroyItem(mapItem, _mapItems);
            }
            _mapItems.Clear();

            _mapModel.SlotAdded -= OnSlotAdded;
            _mapModel.SlotRemoved -= OnSlotRemoved;
            foreach (var slot in _slots.Values)
            {
                GameObject.Destroy(slot.gameObject);
            }
            _slots.Clear();

            _effectsController.Dispose();

            _pickupsManager.StorageFilled -= OnStorageFilledForTribute;
            _pickupsManager.Dispose();

            _boatsManager.StorageFilled -= OnStorageFilledForTribute;
            _boatsManager.Dispose();

            _trucksManager.StorageFilled -= OnStorageFilledForTribute;
            _trucksManager.Dispose();

            _dataCenter.LocationView.CloseBarrier();
        }

        public IEnumerable<IMapItemView> GetMapItemViews()
        {
            return _mapItems.Values;
        }

        /// <summary>
        /// Filters by type with a cast; null entries fail the cast and are left out.
        /// </summary>
        public List<T> GetMapItemViews<T>() where T : class, IMapItemView
        {
            List<T> views = new List<T>();

            foreach (var kvp in _mapItems)
            {
                T viewT = kvp.Value as T;
                if (viewT != null)
                    views.Add(viewT);
            }

            return views;
        }

        /// <summary>
        /// Returns null and logs a warning for an unknown id; a known id whose view is missing also
        /// returns null, without a warning.
        /// </summary>
        public IMapItemView GetMapItemView(int id)
        {
            IMapItemView mapItemView = null;
            if (!_mapItems.TryGetValue(id, out mapItemView))
            {
                Debug.LogWarning("Can't get MapItemView with id : " + id);
            }

            return mapItemView;
        }

        /// <summary>
        /// Unlike GetMapItemView, an unknown id throws from the dictionary indexer.
        /// </summary>
        public Vector3 GetMapItemPosition(int id)
        {
            return _mapItems[id].transform.position;
        }

        #region Private

        private void CreateMapItemView(IMapItemModel model, bool autoSelect)
        {
            // Reserves the id first; Add throws if the model reports an id that already has an
            // entry.
            _mapItems.Add(model.ItemId, null);

            // Hero tombs get no view under the preview factory, and their entry stays null.
            if ((model.MapItemDef is HeroTombDef) && (_factory is Rambo.Views.Preview.PreviewFactory))
                return;

            IMapItemView mapItemView = CreateMapItemView(model);

            // Builders and boat tribute belong only to the primary owned map. The first builders
            // base view initializes the builders manager, and each dock view requests boat
            // tribute.
            if (_dataCenter.MapModel.IsPrimaryOwnedMap())
            {
                if ((model is BuildersBaseModel) && (!_buildersManager.IsInitialized))
                    _buildersManager.Init(mapItemView);

                if (model is DockModel)
                    _boatsManager.TryGetTribute();
            }

            // The view replaces the placeholder before selection and the created event, so
            // handlers can find it by id.
            _mapItems[model.ItemId] = mapItemView;
            
            if (autoSelect)
                mapItemView.SetSelected();

            if (OnMapItemCreated != null)
                OnMapItemCreated(mapItemView);
        }

        /// <summary>
        /// Instantiates the base map item prefab, parents it by kind and lets the factory turn it
        /// into the item's view. This public overload does not add the view to the dictionary, so
        /// MapView does not track what callers build with it.
        /// </summary>
        public IMapItemView CreateMapItemView(IMapItemModel model)
        {
            var prefab = ResourceStorage.Instance.Get<GameObject>(MainPrefabName).Asset;
            var go = UnityEngine.Object.Instantiate(prefab) as GameObject;

            GameObjectManager.Instance.MoveToParent(model is ObstacleModel ? GoType.Obstacles : GoType.Location, go.transform);

            // A model with DefId X and ItemId 12 gives an object named X-12.
            go.name = model.DefId + "-" + model.ItemId;

            return _factory.Create(go, model);
        }

        /// <summary>
        /// An id with no entry throws, so a destroy report for an unknown item is treated as an
        /// error.
        /// </summary>
        private void DestroyMapItemView(IMapItemModel model)
        {
            if (_mapItems.ContainsKey(model.ItemId))
            {
                DestroyItem(model.ItemId, _mapItems);
            }
            else
            {
                throw new Exception("No such view (" + model.ItemId + ") among map items");
            }
        }

        /// <summary>
        /// Removes the entry before destroying it, and skips the destroy for a null placeholder.
        /// </summary>
        private void DestroyItem(int itemId, Dictionary<int, IMapItemView> items)
        {
            var item = items[itemId];
            items.Remove(itemId);

            if (item != null)
                item.Destroy();
        }

        private bool _showResourceEffects = true;
        public void ShowResourceEffects(bool show)
        {
            if (_showResourceEffects != show)
            {
                _showResourceEffects = show;
                UpdateResourceEffects();
            }
        }

        private void OnLocationModeChanged(LocationMode mode, Vector3 centerPoint)
        {
            UpdateResourceEffects();
        }

        /// <summary>
        /// Effects show only when the switch is on and the location is in Normal mode. Upgradable
        /// markers are updated only on the primary owned map; each is shown when effects show and
        /// the item's model can be upgraded.
        /// </summary>
        private void UpdateResourceEffects()
        {
            if (_effectsController == null) return;

            bool showResourceEffects = _dataCenter.LocationView.LocationMode == LocationMode.Normal && _showResourceEffects;
            _effectsController.ShowEffects(showResourceEffects, EffectType.Resource);

            if (!_dataCenter.MapModel.IsPrimaryOwnedMap())
                return;

            foreach (IMapItemView item in _mapItems.Values)
            {
                if (item != null && item.ViewData != null)
                {
                    item.ViewData.SetUpgradableMarkerVisible(showResourceEffects && item.Model.CanUpgrade(true));
                }
            }
        }

        /// <summary>
        /// Each non-null view whose id is in items gets the boost id it maps to, and the other
        /// views lose their boost effect. Ids in items with no view are ignored. Example: items {5:
        /// 2} adds boost 2 to item 5 and removes boosts from the rest.
        /// </summary>
        public void SetBoostedItems(Dictionary<int, int> items)
        {
            foreach (var kvp in _mapItems)
            {
                var key = kvp.Key;
                var viewItem = kvp.Value;

                if (viewItem == null) continue;

                int boostId;

                if (items.TryGetValue(key, out boostId))
                    viewItem.AddBoostedEffect(new[] { boostId });
                else
                    viewItem.RemoveBoostedEffect();
            }
        }

        public void ClearBoostedItems()
        {
            foreach (var item in _mapItems.Values)
            {
                if (item != null)
                    item.RemoveBoostedEffect();
            }
        }

        /// <summary>
        /// Looks up the view for the building a build thread is on, and passes null when
        /// buildingModel is null. A building model with no dictionary entry throws from the
        /// indexer.
        /// </summary>
        private void UpdateBuilders(int mapItemId, IMapItemModel buildingModel)
        {
            IMapItemView building = buildingModel != null ? _mapItems[buildingModel.ItemId] : null;
            _buildersManager.UpdateBuilders(mapItemId, building);
        }

        /// <summary>
        /// Throws when the id has no view or the view is not a MapItemBase, so callers receive a
        /// non-null item.
        /// </summary>
        private MapItemBase GetItemViewBase(int id)
        {
            MapItemBase item = GetMapItemView(id) as MapItemBase;
            if (item == null)
            {
                throw new Exception("View must be MapItemBase");
            }
            return item;
        }

        public void ShowMapItemArrow(int id)
        {
            MapItemBase item = GetItemViewBase(id);
            if (item == null)
            {
                Debug.LogError("cant find ItemViewBase with id: " + id);
                return;
            }

            const float defaultAngle = -90f;
            item.ShowArrow(defaultAngle);
        }

        public void HideMapItemArrow(int id)
        {
            MapItemBase item = GetItemViewBase(id);
            if (item == null)
            {
                Debug.LogError("cant find ItemViewBase with id: " + id);
                return;
            }
            item.HideArrow();
        }

        /// <summary>
        /// Views that are missing or not IHighlightable only log an error.
        /// </summary>
        public void HighlightMapItem(int id, bool highlight)
        {
            IHighlightable highlightable = GetMapItemView(id) as IHighlightable;
            if (highlightable != null)
            {
                highlightable.Highlight(highlight);
            }
            else
            {
                Debug.LogError("cant find ItemViewBase with id: " + id);
            }
        }

        /// <summary>
        /// Builds one alert line per full resource type, naming the storage for that resource. The
        /// line uses resource_storage_filled when the map has that storage def and
        /// resource_storage_unbuilt otherwise. Lines are joined with newlines, and an empty list
        /// shows nothing.
        /// </summary>
        private void OnStorageFilledForTribute(IEnumerable<string> resTypes)
        {
            var messages = new List<string>();
            foreach (var resType in resTypes)
            {
                var storageDefPair = _dataCenter.MapModel.GetStorageDefByResource(resType);
                var storageName = storageDefPair.Value == null ? null : storageDefPair.Value.name;
                var key = _dataCenter.MapModel.IsDefExist(storageDefPair.Key)
                              ? "resource_storage_filled"
                              : "resource_storage_unbuilt";

                messages.Add(Locale.TryGet(key, Locale.TryGet(storageName)));
            }

            if (messages.Count > 0)
            {
                _guiManager.ShowAlert(string.Join("\n", messages.ToArray()));
            }
        }
        #endregion
    }
}
