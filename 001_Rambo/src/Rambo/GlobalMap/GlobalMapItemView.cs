/*
 * Displays one cell of the global map and relays the player's taps on it. The model-based Init
 * subscribes to the cell model, player and camera, stores state, then calls the definition-based
 * Init, which creates the cell's object from its prefab. Once that object is ready,
 * OnMapObjectInited picks a material and builds the bubble. Which bubble appears depends on
 * whether the cell has a live model, is a clan base, or is a story cell whose previous story cell
 * has progressed. OnDestroy undoes the subscriptions made during Init.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.EventSystems;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using lanvetor;
using lanvetor.rambo;
using lanvetor.rambo.defData;
using Rambo.Views;
using UnityEngine;
using UnityEngine.EventSystems;
using Elravan.Locale;

namespace Rambo.GlobalMap
{
    /// <summary>
    /// Works in two modes: with a live GlobalMapItem model, or from a GlobalMapCellDef alone when
    /// _model stays null. Most methods branch on that null check.
    /// </summary>
    public class GlobalMapItemView : MapItemBase, IHighlightable
    {
        #region Events
        public event Action<Vector2?> Clicked;
        public event Action<string, bool> MenuStatusChanged;
        #endregion Events
        #region Properties
        public bool IsQueuedToPlayEffect { get;set; }
        public bool IsWaitingForDisposal { get; set; }
        public GlobalMapCellDef CellDef
        {
            get
            {
                return _cellDef;
            }
        }
        protected override MapItemMenuManager MenuManager
        {
            get { return _menuManager; }
        }

        #endregion Properties
        #region Fields
        protected GlobalMapItemMenuManager _menuManager;
        /// <summary>
        /// Live cell state. It stays null when only Init(cellDef, dataCenter) was called, and then
        /// no model events are subscribed.
        /// </summary>
        protected GlobalMapItem _model;
        protected GlobalMapCellDef _cellDef;
        protected ITickScheduler _tickScheduler;
        protected GuiManager _guiManager;
        private GameCamera _camera;
        #endregion Fields

        #region Implementation
        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons){}
        protected override void CreateMenuManager()
        {
            _menuManager = gameObject.GetComponentInChildren<GlobalMapItemMenuManager>(true);
            if (_menuManager != null)
            {
                _menuManager.MenuStatusChanged += MenuManagerOnMenuStatusChanged;
                _menuManager.SetParent(_mapObject);
            }
        }
        /// <summary>
        /// Forwards the menu's open or close state together with the cell id. Nothing is raised
        /// when there are no listeners or the view has no model, because there is no cell id to
        /// send.
        /// </summary>
        private void MenuManagerOnMenuStatusChanged(bool b)
        {
            if(MenuStatusChanged != null)
            {
                if(_model != null)
                {
                    MenuStatusChanged(_model.CellId,b);
                }
            }
        }

        #endregion Implementation
        #region Public interface
        /// <summary>
        /// Assigns _model and subscribes to its events before the definition-based Init runs
        /// CreateObject. Later calls that read _model, such as CreatePopupInitializer and
        /// UpdateBubble, therefore see the model.
        /// </summary>
        public virtual void Init(GlobalMapItem model, DataCenter dataCenter, GuiManager guiManager, ITickScheduler tickScheduler)
        {
            _guiManager = guiManager;
            _model = model;
            SetDataCenter(dataCenter);
            _tickScheduler = tickScheduler;
            _dataCenter.PlayerModel.NewResourceTypeAvailable += OnNewResourceTypeAvailable;
            _model.PlayerIdChanged += OnPlayerIdChanged;
            _model.RewardChanged += OnRewardChanged;
            _model.TakeoverTimeChanged += OnTakeoverTimeChanged;
            _camera = CameraManager.Instance.GetCamera(CameraType.GlobalMap);
            _camera.DragStarted += OnCameraDragStarted;

            Init(model.Def,dataCenter);
        }
        /// <summary>
        /// Dragging the global map camera drops this item's selection, so a selection does not stay
        /// active while the map pans.
        /// </summary>
        private void OnCameraDragStarted()
        {
            if(IsThisSelected)
            {
                ClearSelection();
            }
        }
        /// <summary>
        /// When a resource type, the owner or the reward changes, the menu buttons are rebuilt,
        /// since any of these can change which actions apply.
        /// </summary>
        private void OnNewResourceTypeAvailable(string resType)
        {
            InitMenuButtons();
        }
        private void OnPlayerIdChanged(string cellId, string playerId)
        {
            InitMenuButtons();
            UpdateBubble();
        }
        private void OnRewardChanged()
        {
            InitMenuButtons();
        }
        /// <summary>
        /// The takeover time affects only the bubble, so the menu buttons are left alone.
        /// </summary>
        private void OnTakeoverTimeChanged(long time)
        {
            UpdateBubble();
        }
        public void Init(GlobalMapCellDef cellDef, DataCenter dataCenter)
        {
            _cellDef = cellDef;
            SetDataCenter(dataCenter);
            _moveable = false;

            CreateObject(GetPrefabId());
        }
        protected virtual string GetPrefabId()
        {
            return _cellDef == null ? null : _cellDef.prefabId;
        }
        /// <summary>
        /// Only cells with a model get a popup initializer. Def-only cells pass null to the menu
        /// manager's Setup.
        /// </summary>
        protected virtual IPopupInitializer CreatePopupInitializer()
        {
            return _model == null ? null : new GlobalMapItemPopupInitializer(_model,_dataCenter,DynamicCanvas.CanvasRect.size);
        }
        protected override void InitMenu()
        {
            base.InitMenu();
            if (_menuManager != null)
            {
                _menuManager.Setup(CreatePopupInitializer());
                _menuManager.SetTopGuiAnchor(ViewData.TopGuiAnchor);
            }
        }
        public virtual void PlayEffect(Action<GameObject> completeCallback = null)
        {

        }
        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();
            
            if((_renderHelper != null))
            {

                // A def-only cell whose view data is GlobalItemViewData animates from white to
                // white with the sepia shader. The untinted shader therefore sets its look. Every
                // other case uses the default material.
                if(_model == null && ViewData is GlobalItemViewData)
                {
                    _renderHelper.AnimateColors(Color.white, Color.white, 0, false,(ViewData as GlobalItemViewData).SepiaShader);    
                }
                else
                {
                    _renderHelper.SetDefaultMaterial();    
                }
            }
            else
            {
                Debug.LogError(" _renderHelper should be defined ");
            }

            UpdateBubble();
        }

        public void UpdateBubble()
        {
            if (_menuManager != null)
            {
                // Bubble pointer events go to the item's own handlers, so tapping or dragging the
                // bubble acts like doing so on the item.
                Dictionary<EventTriggerType, UnityEngine.Events.UnityAction<BaseEventData>> callbacks = new Dictionary<EventTriggerType, UnityEngine.Events.UnityAction<BaseEventData>> {
				    { EventTriggerType.PointerClick, OnPointerClick },
                    { EventTriggerType.PointerDown, OnPointerDown},
                    { EventTriggerType.PointerUp, OnPointerUp},
                    { EventTriggerType.Drag, OnDrag},
                    { EventTriggerType.Deselect, OnDeselected },
			    };
                if (_model != null)
                {
                    var cell = _dataCenter.GlobalMapModel.GetOpenCell(_model.CellId);
                    var model = _model as ClanBaseMapItem;
                    // An ordinary cell gets a bubble marked as enemy when the open cell's owner
                    // differs from the local player. A clan base gets a bubble that shows its clan
                    // logo and level instead.
                    if (model == null)
                    {
                        bool isEnemey = cell.PlayerId != _dataCenter.PlayerModel.PlayerId;
                        _menuManager.SetupBubble(cell,isEnemey,callbacks);
                    }
                    else
                    {
                        _menuManager.SetupBubble(cell, model.ClanLogo, model.ClanLevel, _dataCenter.Defs.clan, callbacks);
                    }
                }
                else if (!(_cellDef is GlobalMapCellMineDef))
                {
                    var prevStoryCellId = _cellDef.GetNearestPrevStoryCell(_dataCenter.Defs);
                    if(prevStoryCellId != null)
                    {
                        GlobalMapItem prevStoryCell = _dataCenter.GlobalMapModel.GetOpenCell(prevStoryCellId);
                        if(prevStoryCell != null)
                        {
                            if (prevStoryCell.IsEverTakeover || prevStoryCell.IsOwn)
                            {
                                SetupBubble(callbacks);
                            }
                        }
                    }
                    else
                    {
                        SetupBubble(callbacks);
                    }
                }
            }
        }

        private void SetupBubble(Dictionary<EventTriggerType, UnityEngine.Events.UnityAction<BaseEventData>> callbacks)
        {
            int? destroyedCount = null;
            // The count passed to the bubble is the level of the cell's default NPC base. It stays
            // null when the def names no NPC base or the id is not in the defs.
            if (_cellDef.npcDefaultMapId != null && _dataCenter.Defs.npcBases.ContainsKey(_cellDef.npcDefaultMapId))
            {
                destroyedCount = _dataCenter.Defs.npcBases[_cellDef.npcDefaultMapId].level;
            }
            _menuManager.SetupBubble(this, destroyedCount, callbacks);
        }

        public override void OnPointerClick(BaseEventData eventData)
        {
            _pressTime = -1f;
            
            // Only a non-drag click changes selection. A cell whose coordinates are open gets
            // selected, and a closed cell clears it. The Clicked event is raised for drags as
            // well.
            if(!((PointerEventData)eventData).dragging)
            {
                if (_dataCenter.GlobalMapModel.IsCellOpen(_cellDef.coords.x,_cellDef.coords.y))
                {
                    SetSelected();
                }
                else
                {
                    ClearSelection();
                }
            }
            
            if(Clicked!= null)
            {
                // Cells with a model send null, so listeners fall back to their own position
                // handling. Only def-only cells send their definition coordinates.
                Vector2? coord = null;
                if(_model == null)
                {
                    //если это одна из звезд, то мы должны отправлять координаты звезды, 
                    //а не те, по которым стоит бубен, иначе карта не сможет правильно открыться и приблизиться к звезде.
                    coord = new Vector2(_cellDef.coords.x,_cellDef.coords.y);
                }

                Clicked(coord);
            }
        }
        public override void OnDestroy()
        {
            if(_camera != null)
            {
                _camera.DragStarted -= OnCameraDragStarted;
            }
            if(_menuManager != null)
            {
                _menuManager.MenuStatusChanged -= MenuManagerOnMenuStatusChanged;
            }
            // The resource-type subscription is removed only inside this check. It is added only
            // in the model-based Init, so a def-only view never made it.
            if (_model != null)
            {
                _model.RewardChanged -= OnRewardChanged;
                _model.PlayerIdChanged -= OnPlayerIdChanged;
                _model.TakeoverTimeChanged -= OnTakeoverTimeChanged;
                _dataCenter.PlayerModel.NewResourceTypeAvailable -= OnNewResourceTypeAvailable; 
            }
            
            // Clearing Clicked drops every outside subscriber, so a destroyed view keeps no
            // references to them.
            Clicked = null;
            
            base.OnDestroy();
        }

        public void SetBubbleInteractable(bool value)
        {
            if (_menuManager != null)
            {
                _menuManager.SetBubbleInteractable(value);
            }
        }

        public void SetBubbleVisibleWithFade(bool visible)
        {
            if (_menuManager != null)
            {
                _menuManager.SetBubbleVisibleWithFade(visible);
            }
        }

        /// <summary>
        /// Turning the highlight on animates between a dark blue and a lighter blue. Turning it off
        /// restores the default material, which also replaces the sepia look set for def-only
        /// cells.
        /// </summary>
        public void Highlight(bool highlight)
        {
            if(_renderHelper != null)
            {
                if (highlight)
                {
                    _renderHelper.AnimateColors(new Color(0,0,0.3f,1),new Color(0.3f,0.3f,1,1),0.7f,true,null);
                }
                else
                {
                    _renderHelper.SetDefaultMaterial();
                }
            }
            else
            {
                Debug.LogError("no _renderHelper for map item: " + _currentObjId);
            }
            
        }

        /// <summary>
        /// Delegates to the missions model to check whether this story cell's mission condition is
        /// complete.
        /// </summary>
        public bool NeedShowMissionBubble()
        {
            return _dataCenter.Missions.CheckCompleteMissionConditionForStoryCell(_cellDef);
        }

        /// <summary>
        /// The icon comes from the global map model, which is looked up by this cell's definition.
        /// </summary>
        public string GetMaterialIcon()
        {
            return _dataCenter.GlobalMapModel.GetMaterialIconForEquipCell(_cellDef);
        }

        #endregion Public interface


    }
}
