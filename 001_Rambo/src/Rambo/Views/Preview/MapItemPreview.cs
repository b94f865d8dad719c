/*
 * Generic base for map item views in preview mode, typed on the item model it displays. Init
 * stores the model and collaborators and picks the destroyed or normal prefab plus an optional
 * extra prefab. It then places the view by following the model's coordinates or, for slotted
 * items, at a slot position from the level data, waiting for the level to load if needed.
 * Selection switches between the health bar and a boosted-material highlight for heroes that
 * affect the item. Menu labels come from virtual getters that subclasses override, and the
 * IMapItemView members forward to the base class.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Gui;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine;
using Assets.Scripts.Rambo.Views;
using UnityEngine.EventSystems;

namespace Rambo.Views.Preview
{
    public abstract class MapItemPreview<T> : MapItemBase, IMapItemView where T : IMapItemModel
    {
        protected T _model;
        protected GuiManager _guiManager;
        private string _currentPrefabId;
        private LocationMapItemMenuManager _menuManager;
        private IResource<GameObject> _loadingExtraObject;
        private GameObject _extraObject;

        public virtual void Init(IMapItemModel model, ITickScheduler scheduler, DataCenter dataCenter, GuiManager guiManager,
            bool swappable, IDamageStateProxy damageProxy)
        {
           // The cast throws if the model is not a T.
           _model = (T) model;
           _guiManager = guiManager; 
           // Must be set before UpdatePrefab, which reads IsDestroyed.
           _damageProxy = damageProxy;
           _moveable = false;
           SetDataCenter(dataCenter);

           UpdatePrefab();
           // Items without a slot follow model coordinate changes until OnDestroy unsubscribes.
           // The direct call places the view at the current coordinates.
           if (_model.SlotId == null)
           {
               _model.CoordsChanged += OnCoordsChanged;
               OnCoordsChanged(_model.Coords);
           }
           else
           {
               PlaceInSlot();
           }

           Init(model.MapItemDef);
        }

        public event Action StopMoving;
        public event Action<Vector3> CoordsChanged;
        public event Action<IMapItemView> ObjectSelected;
        private IDamageStateProxy _damageProxy;

        public void Destroy()
        {
            Destroy(gameObject);
        }

        public Vector3 Coords
        {
            get
            {
                return transform.position;
            }
        }

        public Vector2 CurrentPosition
        {
            get { return Converter.Vector3ToVector2(transform.position); }
            set { transform.position = Converter.Vector2ToVector3(value); }
        }

        private void OnCoordsChanged(Vector2 coords)
        {
            transform.position = Converter.Vector2ToVector3(coords);
        }

        public bool IsBuilding
        {
            get { return _model.IsBuilding; }
        }

        public string SlotId
        {
            get { return _model.SlotId; }
        }

        public int ItemId
        {
            get { return _model.ItemId; }
        }

        public IMapItemModel Model
        {
            get { return _model; }
        }

        private void PlaceInSlot()
        {
            // The view stays hidden until the level data exists.
            if (_dataCenter.LocationView.LevelData == null)
            {
                gameObject.SetActive(false);
                _dataCenter.LocationView.LevelLoadDone += OnLevelDataLoaded;
            }
            else
            {
                OnLevelDataLoaded();
            }
        }

        public event Action<IMapItemView> MapObjectInited;

        private void OnLevelDataLoaded()
        {
            // Unsubscribing also runs on the direct call, where removing a handler that was never
            // added does nothing.
            _dataCenter.LocationView.LevelLoadDone -= OnLevelDataLoaded;
            var slot = _dataCenter.LocationView.LevelData.GetSlotPosition(_model.SlotId);
            // A slot id with no position in the level hides the item.
            if (slot == null)
            {
                Debug.Log("No slot defined for slot " + _model.SlotId + ", hiding map item " + gameObject.name);
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                gameObject.transform.position = slot.position;
            }
        }

        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();

            if (MapObjectInited != null)
            {
                MapObjectInited(this);
            }
        }

        protected override MapItemMenuManager MenuManager
        {
            get { return _menuManager; }
        }

        protected override void CreateMenuManager()
        {
            // May find nothing; every use of _menuManager checks for null.
            _menuManager = GetComponentInChildren<LocationMapItemMenuManager>();
        }

        protected override void InitMenu()
        {
            base.InitMenu();
            if (_menuManager != null)
            {
                // The health bar appears only for damaged items.
                ShowHealthBar();
                _menuManager.SetupLabels(GetObjectNameText(), GetObjectLevelText(), GetObjectBonusText(),
                    GetButtonsText(), GetObjectStats());
            }                                         
        }

        protected virtual string GetButtonsText()
        {
            return null;
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
        {
        }

        public int Size
        {
            get { return _model.Size; }
        }

        private void UpdatePrefab()
        {
            // Returns early when the prefab id is unchanged, so the extra object is not reloaded
            // either. An empty id keeps the current object and id but still refreshes the extra
            // prefab.
            var prefab = _damageProxy.IsDestroyed ? _model.GetDestroyedPrefabId() : _model.GetPrefabId();        
            if (_currentPrefabId == prefab)
            {
                return;
            }                           
           
            if (!string.IsNullOrEmpty(prefab))
            {                                
                _currentPrefabId = prefab;
                CreateObject(prefab);
            }

            // Releases any earlier extra-object load before a new one is requested.
            DisposeResource(ref _loadingExtraObject);

            var extraPrefab = _model.GetExtraPrefabId();
            if (extraPrefab != null)
            {
                _loadingExtraObject = ResourceStorage.Instance.Get<GameObject>(extraPrefab);
                _loadingExtraObject.GetAsset(OnExtraObjectLoaded);
            }
            else
            {
                // With no extra prefab, an existing extra object is removed.
                DestroyObject(ref _extraObject);
            }
        }
      
        private void OnExtraObjectLoaded(UnityEngine.Object obj)
        {
            InstantiateObject(obj, ref _extraObject);
        }

        public override void SwitchState(bool clear = false)
        {
            // Reset to false before the base switch on every state change.
            _moveable = false;
            base.SwitchState(clear);
            // Selected items hide the health bar and get the highlight if any hero affects them.
            // Deselected items show the bar when damaged and lose the highlight.
            if (IsThisSelected)
            {
                if (_menuManager != null)
                {
                    _menuManager.RemoveHealthProgressBar();
                }
                AddBoostedEffect(_dataCenter.MapModel.HeroEffectManager.GetAffectingHeroes(_model.ItemId));
            }
            else
            {
                ShowHealthBar();
                RemoveBoostedEffect();
            }
        }

        private void ShowHealthBar()
        {
            if (_menuManager != null && _damageProxy.IsDamaged)
            {
                _menuManager.AddHealthProgressBar(_model);                                
            }
        }

        public override void OnDestroy()
        {
            // Drops subscribers, unsubscribes from the model and releases a pending extra load
            // before the base cleanup.
            MapObjectInited = null;
            if (_model != null)
            {
                _model.CoordsChanged -= OnCoordsChanged;
            }
            DisposeResource(ref _loadingExtraObject);            
            base.OnDestroy();
        }

        public void AddBoostedEffect(int[] heroIds)
        {
            // An empty list removes the highlight. Otherwise the boosted material from
            // LocationMapItemSettings is switched on, which needs that component on the same
            // object.
            if (heroIds.Length == 0)
            {
                RemoveBoostedEffect();
                return;
            }
            if (_renderHelper != null)
            {
                _renderHelper.UseExtraMaterial(GetComponent<LocationMapItemSettings>().BoostedMaterial, true);
            }
        }

        public void RemoveBoostedEffect()
        {
            if (_renderHelper != null)
            {
                _renderHelper.UseExtraMaterial(GetComponent<LocationMapItemSettings>().BoostedMaterial, false);
            }
        }

        #region Views Data

        protected string GetObjectNameText()
        {
            return _model.GetObjectNameText();
        }

        protected string GetObjectImage()
        {
            return _model.GetObjectImage();
        }

        protected virtual string GetObjectLevelText()
        {
            return _model.GetObjectLevelText();
        }

        protected virtual string GetObjectBonusText()
        {
            return _model.GetObjectBonusText();
        }

        protected virtual Dictionary<MapItemMenuLabels.StatKey, float> GetObjectStats()
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Explicit interface members forward to the base methods of the same name.
        /// </summary>
        void IMapItemView.SetSelected()
        {
            SetSelected();
        }

        void IMapItemView.StartLevitation()
        {
            StartLevitation();
        }

        void IMapItemView.StopLevitation()
        {
            StopLevitation();
        }

        bool IMapItemView.Loaded
        {
            get { return Loaded; }
        }

        ViewData IMapItemView.ViewData
        {
            get { return ViewData; }
        }
    }
}
