/*
 * Shows one map slot as a loaded prefab and reacts to taps on it. Init subscribes to the model's
 * availability and loads the available or unavailable prefab at once. It then places the object at
 * the level's slot position, hiding the object and waiting for LevelLoadDone if level data is not
 * there yet. A finished load parents the instance under the slot and, while the slot is available,
 * adds a menu manager showing a build tooltip. OnDestroy drops the pending load and the
 * subscriptions.
 */
using Assets.Scripts.Rambo.Gui.Controllers;
using Rambo.Common;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Models;
using Rambo.Views.Behaviours;
using UnityEngine.EventSystems;
using Elravan.Gui;
using Elravan.Locale;
using UnityEngine;
using Rambo.Gui.Controllers;

namespace Rambo.Views.Common
{
    public class MapSlotView : EventProvider
    {
        private MapSlotModel _model;
        /// <summary>
        /// Prefab id of the instance shown or still loading; it is compared on each availability
        /// change so that an unchanged id does not reload.
        /// </summary>
        private string _currentPrefabId;
        private GameObject _currentInstance;
        /// <summary>
        /// Pending load handle; null once the asset has arrived or the load was disposed.
        /// </summary>
        IResource<GameObject> _loadingAsset;
        LocationView _locationView;
        private GuiManager _guiManager;

        private LocationMapItemMenuManager _menuManager;

        public void Init(MapSlotModel model, LocationView locationView, GuiManager guiManager)
        {
            _guiManager = guiManager;
            _model = model;
            _model.AvailableChanged += OnAvailableChanged;
            // Called once by hand so the first prefab loads without waiting for a change.
            OnAvailableChanged(_model.Available);

            _locationView = locationView;

            if (_locationView.LevelData == null)
            {
                gameObject.SetActive(false);
                _locationView.LevelLoadDone += OnLevelDataLoaded;
            }
            else
            {
                OnLevelDataLoaded();
            }
        }

        private void OnLevelDataLoaded()
        {
            // Unsubscribes itself, so a handler attached in Init runs once; when Init calls this
            // directly, removing a handler that was never added does nothing.
            _locationView.LevelLoadDone -= OnLevelDataLoaded;
            var slotTransform = _locationView.LevelData.GetSlotPosition(_model.Id);
            if (slotTransform == null)
            {
                Debug.Log("No slot defined for slot " + _model.Id + ", hiding slot object " + gameObject.name);
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            gameObject.transform.position = slotTransform.position;
        }

        void OnAvailableChanged(bool available)
        {
            var newPrefabId = available ? _model.Def.availablePrefabId : _model.Def.unavailablePrefabId;

            // The same id, including both being null, means the right prefab is already shown or
            // loading, so only the tooltip is retried.
            if (newPrefabId == _currentPrefabId)
            {
                TryShowTooltip(GetComponentInChildren<ViewData>());
                return;
            }

            DisposeLoadingAsset();

            // An empty id leaves any existing instance and _currentPrefabId as they are, after the
            // pending load was dropped.
            if (string.IsNullOrEmpty(newPrefabId))
                return;

            if (_currentInstance != null)
            {
                Destroy(_currentInstance);
                _currentInstance = null;
            }

            // The id is recorded before the load completes, so a repeat change to the same id
            // during loading takes the early branch and does not start a second load.
            _currentPrefabId = newPrefabId;
            _loadingAsset = ResourceStorage.Instance.Get<GameObject>(newPrefabId);
            _loadingAsset.GetAsset(OnAssetLoaded);
        }

        public void OnClick()
        {
            if (_model.Available)
            {
                var market = _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Popup, true);
                market.Init(MarketType.Support, _model.Def.type, false, true);
            }
            else
            {
                if (_model.Def.restriction != null && _model.Def.restriction.headquarterLevel != null)
                {
                    // The hint gets headquarterLevel plus one, so a restriction of 2 passes 3.
                    _guiManager.ShowAlert(Locale.TryGet("map_slot_unavailable_hint", _model.Def.restriction.headquarterLevel.Value + 1));
                }
            }
        }

        public override void OnPointerClick(BaseEventData eventData)
        {
            OnClick();
        }

        void OnDestroy()
        {
            DisposeLoadingAsset();
            _locationView.LevelLoadDone -= OnLevelDataLoaded;
            _model.AvailableChanged -= OnAvailableChanged;
            _model = null;
            if (_menuManager != null)
            {
                _menuManager.HideTooltip();
            }
            _menuManager = null;
        }

        private void DisposeLoadingAsset()
        {
            if (_loadingAsset != null)
            {
                _loadingAsset.Dispose();
                _loadingAsset = null;
            }
        }

        private void OnAssetLoaded(GameObject prefab)
        {
            // Cleared first so a later DisposeLoadingAsset does not dispose a finished handle.
            _loadingAsset = null;
            GameObject go = Instantiate(prefab);
            _currentInstance = go;
            go.transform.parent = gameObject.transform;
            go.transform.localPosition = Vector3.zero;

            TryShowTooltip(go.GetComponent<ViewData>());
        }

        private void TryShowTooltip(ViewData viewData)
        {
            // Checking for the component rather than the field keeps at most one menu manager on
            // the object across repeated calls.
            if ((_model.Available) && (GetComponent<LocationMapItemMenuManager>() == null))
            {
                _menuManager = gameObject.AddComponent<LocationMapItemMenuManager>();
                _menuManager.Init(GetComponent<LocationMapItemSettings>(), DynamicCanvas.Instance, transform);
                _menuManager.ShowTooltip(Locale.TryGet("build_tooltip"));
                if (viewData != null)
                {
                    _menuManager.SetTopGuiAnchor(viewData.TopGuiAnchor);
                }
            }
        }

        public MapSlotModel GetModel()
        {
            return _model;
        }
    }
}
