/*
 * A generic Unity component that ties a map item model to its game object on the location map.
 * Init casts the model to T, places the object either at the model's coordinates or in a level
 * slot, and subscribes to the model's state, damage, level, upgrade-status and bounds events.
 * Those events drive prefab reloads, menu progress bars and effects. Dragging, swapping, animated
 * moves, boost materials and highlighting are layered on the base map item behaviour. OnDestroy
 * removes every handler Init added. MapItemViewFactory picks the view class for a model type, adds
 * it as a component and calls Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elravan.Audio;
using Rambo.Common;
using Rambo.Fx;
using Elravan.Resources;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Models.ClanBase;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.Scripts.Rambo.Views;

using Elravan.Common;
using Elravan.Common.Resources;

namespace Rambo.Views.Common 
{
    /// <summary>
    /// Init casts the incoming model to T, so a model of any other type throws InvalidCastException
    /// there.
    /// </summary>
    public abstract class MapItemView<T> : MapItemBase, IHighlightable, IMapItemView where T : IMapItemModel
    {
        protected T _model;
        protected ITickScheduler _tickScheduler;
        protected GuiManager _guiManager;

        /// <summary>
        /// The state id recorded by the last InitModelState call. OnModelStateChanged compares it
        /// with the new id to tell a progress tick within one state from a real state change.
        /// </summary>
        private string _prevStateId;

        protected LocationMapItemMenuManager _menuManager;
        protected MapItemButtonsController _buttonsController;
        protected SwapDragManager _swapDragManager;

        /// <summary>
        /// Added as a component when the model's coordinates change while the user is not dragging.
        /// Update polls it until it finishes.
        /// </summary>
        private SwapTransition _moveTransition;

        protected bool _swappable;

        /// <summary>
        /// The pending one-second drag-stop coroutine. It is kept so each new drag event can cancel
        /// it and start the wait again.
        /// </summary>
        private IEnumerator _dragStopped;

        protected GameObject _extraObject;
        /// <summary>
        /// The handle of a pending extra-prefab load. It is disposed before a new load starts and
        /// again in OnDestroy.
        /// </summary>
        private IResource<GameObject> _loadingExtraObject;
        /// <summary>
        /// Handed to SetupLabels in InitMenu and reset to null right after, so any value reaches
        /// the labels only once.
        /// </summary>
        private Dictionary<MapItemMenuLabels.StatKey, float> _currentStats;
        /// <summary>
        /// Set by SetCoords and by the drag-stop coroutine when the position is valid. While an
        /// invalid drag is in progress, Coords keeps reporting this value.
        /// </summary>
        private Vector3 _lastValidCoords;
        /// <summary>
        /// The mode from the previous SetLocationMode call. It is needed to detect the edges into
        /// and out of Moving.
        /// </summary>
        private LocationMode _prevLocationMode;
        /// <summary>
        /// Ids of the heroes currently boosting this item. Null and empty both count as unboosted
        /// in UpdateBoostEffect.
        /// </summary>
        private int[] _boostingHeroes;
        private LocationMapItemSettings _settings;

        public event Action StopMoving;
        public event Action<Vector3> CoordsChanged;
        public event Action<IMapItemView> MapObjectInited;
        public event Action<IMapItemView> ObjectSelected;

        public int ItemId { get { return _model.ItemId; } }
        public int Size { get { return _model.Size; } }
        public bool IsBuilding { get { return _model.IsBuilding; } }
        public string SlotId { get { return _model.SlotId; } }

        public IMapItemModel Model { get { return _model; } }

        public Vector3 Coords { get { return _lastValidCoords; } }

        /// <summary>
        /// Writing this updates the base's _curPos and moves the transform's local position to
        /// match.
        /// </summary>
        public Vector2 CurrentPosition
        {
            get { return _curPos; }
            set
            {
                _curPos = value;
                gameObject.transform.localPosition = Converter.Vector2ToVector3(_curPos);
            }
        }

        protected override MapItemMenuManager MenuManager { get { return _menuManager; } }

        protected override CommonMapItemSettings Settings
        {
            get
            {
                // The component is looked up once and cached. If it is missing, the lookup repeats
                // on every access and returns null.
                if (_settings == null)
                {
                    _settings = GetComponent<LocationMapItemSettings>();
                }
                return _settings;
            }
        }


        protected override void CreateMenuManager()
        {
            _menuManager = gameObject.GetComponentInChildren<LocationMapItemMenuManager>(true);
            // This needs _model and _guiManager to be set, so it relies on Init having run first.
            _buttonsController = MapItemButtonsController.Create(GameStateManager.GameState, _model, _dataCenter, _guiManager, _menuManager);
        }

        protected virtual string GetObjectLevelText()
        {
            return _model.GetObjectLevelText();
        }

        protected string GetObjectBonusText()
        {
            return _model.GetObjectBonusText();
        }

        /// <summary>
        /// The order matters. The model, scheduler, GUI and data center are stored before any
        /// placement code reads them. Items without a SlotId follow the model's coordinate events.
        /// Slotted items take their position from the level data instead. Event handlers are
        /// attached before InitModelState builds the prefab and menu.
        /// </summary>
        public virtual void Init(IMapItemModel model, ITickScheduler tickScheduler, DataCenter dataCenter, GuiManager guiManager, bool swappable, IDamageStateProxy damageProxy)
        {
            _model = (T)model;
            _tickScheduler = tickScheduler;
            _guiManager = guiManager;
            SetDataCenter(dataCenter);

            // Only free items listen for CoordsChanged. A slotted item's position comes solely
            // from OnLevelDataLoaded.
            if (_model.SlotId == null)
            {
                _model.CoordsChanged += OnCoordsChanged;
                SetCoords(_model.Coords.Vector2ToVector3());
            }
            else
            {
                PlaceInSlot();
            }

            _model.StateChanged += OnModelStateChanged;
            _model.DamageStateChanged += OnDamageStateChanged;
            _model.LevelChanged += OnLevelChanged;
            _model.UpgradeStatusChanged += OnUpgradeStatusChanged;
            _model.BoundsChanged += ModelOnBoundsChanged;
            

            InitModelState();

            Init(model.MapItemDef);
            _swappable = swappable;
            // The item stays draggable only if the base allowed it and the model reports it as
            // movable.
            _moveable = _moveable && _model.IsMovable;
        }

        /// <summary>
        /// Re-reads the build area from the map model whenever the model reports changed bounds.
        /// Drag positions are then limited to the new min and max.
        /// </summary>
        private void ModelOnBoundsChanged()
        {
            _minGroundBounds = _dataCenter.MapModel.GetBuildLocationBounds().min;
            _maxGroundBounds = _dataCenter.MapModel.GetBuildLocationBounds().max;
        }

        public virtual void Destroy()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Any damage change reloads the prefab. The chosen prefab and the extra object both depend
        /// on the damage state.
        /// </summary>
        private void OnDamageStateChanged(int obj)
        {
            UpdatePrefab();
        }

        /// <summary>
        /// Until level data exists, the item is hidden and waits for LevelLoadDone. Otherwise it is
        /// placed at once.
        /// </summary>
        private void PlaceInSlot()
        {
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

        protected virtual void OnLevelDataLoaded()
        {
            // The handler unsubscribes itself first, so it runs only once per wait. Removing a
            // handler that was never added is harmless for a C# event.
            _dataCenter.LocationView.LevelLoadDone -= OnLevelDataLoaded;

            var slotPosition = _dataCenter.LocationView.LevelData.GetSlotPosition(_model.SlotId);
            // With no such slot in the level, the item stays hidden and nothing else is set up
            // here.
            if (slotPosition == null)
            {
                Debug.Log("No slot defined for slot " + _model.SlotId + ", hiding map item " + gameObject.name);
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);
            gameObject.transform.position = slotPosition.position;
        }

        protected override void InitMenu()
        {
            base.InitMenu();

            // _menuManager comes from GetComponentInChildren and may be null, in which case the
            // whole menu setup is skipped.
            if (_menuManager != null)
            {
                UpdateSpeedUpCost();
                UpdateTimeProgressBar();
                // A health bar appears only when a damage state and its info exist, the state has
                // endTime or startPercent above zero, and the item is not upgrading. For example,
                // startPercent 40 in state "building" adds the bar, while the same values in
                // "upgrade" remove it.
                if (_model.DamageState != null && _model.DamageStateInfo != null)
                {
                    if (_model.DamageState.endTime > 0 || _model.DamageState.startPercent > 0)
                    {
                        if (_model.State.stateId != "upgrade")
                        {
                            _menuManager.AddHealthProgressBar(_model);
                        }
                        else
                        {
                            _menuManager.RemoveHealthProgressBar();
                        }
                    }
                    else
                    {
                        _menuManager.RemoveHealthProgressBar();
                    }
                }
                else
                {
                    _menuManager.RemoveHealthProgressBar();
                }
                _menuManager.SetupLabels(GetObjectNameText(), GetObjectLevelText(), GetObjectBonusText(), GetButtonText(), _currentStats);
                _currentStats = null;
                _menuManager.SetTopGuiAnchor(ViewData.TopGuiAnchor);
                _menuManager.ClearCameraCache();
            }
        }

        protected virtual string GetButtonText()
        {
            return null;
        }

        /// <summary>
        /// This uses the same conditions as InitMenu but only ever adds the bar. SwitchState calls
        /// it when the item is deselected, after the selected branch had removed the bar.
        /// </summary>
        private void ShowHealthBar()
        {
            if (_menuManager != null)
            {
                if (_model.DamageState != null && _model.DamageStateInfo != null)
                {
                    if (_model.DamageState.endTime > 0 || _model.DamageState.startPercent > 0)
                    {
                        if (_model.State.stateId != "upgrade")
                        {
                            _menuManager.AddHealthProgressBar(_model);
                        }
                    }
                }
            }
        }

        protected void OnInfoViewed()
        {
            _guiManager.Show<InfoDialog>().Init(_model);
        }

        /// <summary>
        /// Runs when a drag is dropped. A pending swap wins and the manager is dropped, so the next
        /// drag creates a fresh one. Otherwise, at a valid position, the model is moved only if
        /// EventProvider.Selected is set. Coordinates are truncated, so (3.7, 5.2) becomes Move(3,
        /// 5). At an invalid position with no swap nothing happens and the item keeps levitating.
        /// </summary>
        protected override void OnPositionChanged(Vector2 point)
        {
            base.OnPositionChanged(point);

            if (_swapDragManager!=null && _swapDragManager.IsSwapAvailable())
            {
                StopLevitation();
                _swapDragManager.Swap();
                _swapDragManager = null;
            } 
            else if (IsValidPos)
            {
                if (EventProvider.Selected)
                {
                    _model.Move((int)point.x, (int)point.y);
                }

                StopLevitation();
            }
        }

        protected override void OnMoved()
        {
            // The swap check runs first so that a swap target can make an occupied spot count as
            // valid.
            bool swapAvailable = HandleSwap();

            // The position is valid when the footprint of _def.size at the truncated current
            // position is vacant for this item's start position, or when a swap is possible.
            bool validPosition = _dataCenter.MapModel.IsVacantPlace((int) _curPos.x, (int) _curPos.y, _def.size, _startPos) || swapAvailable;

            SetValidPos(validPosition);
            SetLocationMode(LocationMode.Moving);
        }

        /// <summary>
        /// Non-swappable items never swap. Otherwise one manager is created lazily and reused for
        /// every drag event until OnPositionChanged consumes a swap.
        /// </summary>
        protected virtual bool HandleSwap()
        {
            if (!_swappable)
            {
                return false;
            }
            if(_swapDragManager==null)
            {
                _swapDragManager = new SwapDragManager(_dataCenter,this);
            }
            _swapDragManager.HandleDrag();
            return _swapDragManager.IsSwapAvailable();
        }
        public override void OnPointerUp(BaseEventData eventData)
        {
            // The mode is set before the base handles pointer-up. An item released at an invalid
            // spot stays in Moving.
            if (IsThisSelected)
            {
                SetLocationMode(!IsValidPos ? LocationMode.Moving : LocationMode.Normal);
            }

            base.OnPointerUp(eventData);

            if (IsValidPos)
            {
                StopLevitation();
            }
        }
        /// <summary>
        /// Necessary as OnDragStopped may be called multiple times.
        /// </summary>
        public override void OnDrag(BaseEventData eventData)
        {
            // Each drag event cancels the pending timer and starts a new one. The coroutine body
            // therefore runs only after a full second without drag events.
            if (_dragStopped != null)
                StopCoroutine(_dragStopped);

            _dragStopped = OnDragStopped();
            StartCoroutine(_dragStopped);
            base.OnDrag(eventData);
        }

        private IEnumerator OnDragStopped()
        {
            //anyway, we don't know, when your beloved drag will be precisely done, so let's wait a bit and say it's done...

            yield return new WaitForSeconds(1.0f);

            // The field is cleared so the next OnDrag does not try to stop a coroutine that has
            // already finished. StopMoving fires only if the final spot is valid.
            _dragStopped = null;
            if (IsValidPos)
            {
                _lastValidCoords = transform.position;
                if (StopMoving != null)
                {
                    StopMoving();
                }
            }
        }

        protected sealed override void SetLocationMode(LocationMode mode)
        {
            // The obstacle bitmap is repainted only on the edges: entering Moving from any other
            // mode, or going from Moving to Normal. Repeated Moving calls, and Moving to any mode
            // other than Normal, leave it alone.
            if (_prevLocationMode != LocationMode.Moving && mode == LocationMode.Moving || //begin moving
                _prevLocationMode == LocationMode.Moving && mode == LocationMode.Normal//end moving
                )
            {
                // The footprint is taken at the model's stored coordinates shifted by the map's
                // zero point, not at the drag position.
                var emptyPoint = _model.Coords + _dataCenter.MapModel.GetZeroPoint();
                Texture2D map = _dataCenter.MapModel.GetBitmap() as Texture2D;
                // One colour per footprint cell, so Size 3 fills 9 pixels. Entering Moving paints
                // them AvailableColor; returning to Normal paints them UnavailableColor.
                Color[] colors = new Color[_model.Size * _model.Size];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = mode == LocationMode.Moving ? ObstaclesController.AvailableColor : ObstaclesController.UnavailableColor;
                }
                map.SetPixels((int)emptyPoint.x, (int)emptyPoint.y, _model.Size, _model.Size, colors);
                // Apply uploads the SetPixels changes to the GPU texture. Without it, the edit
                // stays in CPU memory only.
                map.Apply();
            }
            
            base.SetLocationMode(mode);
            if (mode == LocationMode.Moving)
            {
                // While moving, the boost effect is recomputed for the current drag position.
                UpdateMovingEffects();
            }
            // The mode is stored only after the base call, so the edge test above always compares
            // against the mode from the previous call.
            _prevLocationMode = mode;
        }

        protected virtual void UpdateMovingEffects()
        {
            // This overload passes the current drag position, so the heroes reflect where the item
            // would land.
            AddBoostedEffect(_dataCenter.MapModel.HeroEffectManager.GetAffectingHeroes(_model.ItemId, _curPos));
        }

        public override void SwitchState(bool clear = false)
        {
            // A selected free item (no slot type) left at an invalid spot jumps back to its start
            // position before the state switch.
            if (IsThisSelected && _model.MapItemDef.slotType == null && !IsValidPos)
            {
                ReturnToStartPos();
            }

            // Destroyed items skip the base state switch, but the boost and health-bar handling
            // below still runs.
            if (!_model.IsDestroyed)
            {
                base.SwitchState(clear);
            }

            if (IsThisSelected)
            {
                // Uses the overload without a position, so the heroes are computed for the model's
                // current placement rather than a drag point.
                AddBoostedEffect(_dataCenter.MapModel.HeroEffectManager.GetAffectingHeroes(_model.ItemId));
                if (_menuManager != null) 
                    _menuManager.RemoveHealthProgressBar();

            }
            else
            {
                RemoveBoostedEffect();
                ShowHealthBar();
            }

            if (IsThisSelected)
            {
                InvokeObjectSelected();
            }
                
        }
        
        protected void InvokeObjectSelected()
        {
            if (ObjectSelected != null)
            {
                ObjectSelected(this);
            }
        }

        protected void EnableCanvasButton(CanvasButtonType type, bool enable)
        {
            if (_menuManager != null)
            {
                _menuManager.EnableButton(type, enable);
            }
        }

        /// <summary>
        /// All coroutines are stopped first, which ends the OnTickInfo chain before it may be
        /// restarted below.
        /// </summary>
        private void OnModelStateChanged(int itemId)
        {
            UpdateSpeedUpCost();
            UpdateTimeProgressBar();
            StopAllCoroutines();
            // The same state id means a progress update within one state, for example "building"
            // to "building". In that case only the ticker is restarted.
            if (_prevStateId == _model.State.stateId)
            {
                if (_model.TickingStateInfo != null)
                {
                    StartCoroutine(OnTickInfo(0));
                }
                return;
            }

            // A SimpleDialog is closed when the new state is neither building nor upgrade.
            if (_model.State.stateId != "building" && _model.State.stateId != "upgrade")
            {
                _guiManager.TryGet<SimpleDialog>(dlg => _guiManager.Close(dlg));
            }

            // The market counter is refreshed when leaving "building" or when the previous state
            // had no id.
            if (_prevStateId == "building" || _prevStateId == null)
            {
                _guiManager.TryGet<ScreenLocal>(screen => screen.UpdateMarketCounter());
            }

            // A finished build plays the completion sound and the BuildingDone effect. A finished
            // upgrade plays only the sound, because OnLevelChanged creates the upgrade effect.
            if (_prevStateId == "building")
            {
                AudioSystem.Instance.PlaySound(AudioLibrary.Sound_build_complete);
                CreateEffect(EffectType.BuildingDone);
            }

            if (_prevStateId == "upgrade")
            {
                AudioSystem.Instance.PlaySound(AudioLibrary.Sound_build_complete);
            }

            // Entering "upgrade" selects the item.
            if (_model.State.stateId == "upgrade")
            {
                SetSelected();
            }
            // InitModelState stores the new id as _prevStateId, so the next call compares against
            // it.
            InitModelState();
        }

        /// <summary>
        /// This records the state id, rebuilds the prefab, then builds and shows the menu. The
        /// ticker starts only on an active object, because Unity cannot start a coroutine on an
        /// inactive GameObject; a slotted item still hidden here gets no ticker.
        /// </summary>
        protected virtual void InitModelState()
        {
            _prevStateId = _model.State.stateId;
            UpdatePrefab();
            InitAndShowMenu();
            if (_model.TickingStateInfo != null && gameObject.activeInHierarchy)
            {
                StartCoroutine(OnTickInfo(0));
            }
        }

        private void OnLevelChanged(int itemId)
        {
            CreateEffect(EffectType.UpgradeDone);
            UpdatePrefab();
        }

        private void UpdatePrefab()
        {
            // Destroyed items use their destroyed prefab. An empty id leaves the current object
            // and its bars untouched.
            var prefabId = !_model.IsDestroyed ? _model.GetPrefabId() : _model.GetDestroyedPrefabId();
            if (!string.IsNullOrEmpty(prefabId))
            {
                if (_menuManager != null)
                {
                    // Both bars are removed before the object is replaced.
                    _menuManager.RemoveTimeProgressBar();
                    _menuManager.RemoveHealthProgressBar();
                }
                CreateObject(prefabId);
            }

            // Any pending extra load is disposed first, so an older request cannot finish after a
            // newer one.
            DisposeResource(ref _loadingExtraObject);
            // The extra prefab is loaded only when this is false. That holds when the damage state
            // or its info is missing, or when endTime or startPercent is non-zero. When it is
            // true, any existing extra object is destroyed.
            bool isExtrObjectNeeded = _model.DamageState != null && _model.DamageStateInfo != null && _model.DamageState.endTime == 0 && _model.DamageState.startPercent == 0;
            var extraPrefabId = _model.GetExtraPrefabId();
            if (!string.IsNullOrEmpty(extraPrefabId) && !isExtrObjectNeeded)
            {
                _loadingExtraObject = ResourceStorage.Instance.Get<GameObject>(extraPrefabId);
                // The load is asynchronous. OnExtraObjectLoaded instantiates the result into
                // _extraObject.
                _loadingExtraObject.GetAsset(OnExtraObjectLoaded);
            }
            else
            {
                DestroyObject(ref _extraObject);
            }
        }

        protected virtual void OnExtraObjectLoaded(UnityEngine.Object obj)
        {
            InstantiateObject(obj, ref _extraObject);
        }

        /// <summary>
        /// Once the base has built the map object, the boost materials are applied to its new
        /// renderers before listeners are told.
        /// </summary>
        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();

            UpdateBoostEffect();

            if (MapObjectInited != null)
            {
                MapObjectInited(this);
            }
        }

        protected virtual void UpdateTimeProgressBar()
        {
            // Without a menu manager there is nowhere to show the bar.
            if(_menuManager == null) 
                return;

            long duration = _model.GetDurationStateTime();
            long elapsed = _model.GetElapsedStateTime();

            // The bar shows only for a positive duration on an item that is not destroyed. For
            // example, duration 600 and elapsed 150 add a bar; duration 0 removes it.
            if (duration > 0 && !_model.IsDestroyed)
            {
                _menuManager.AddTimeProgressBar(duration, elapsed, GetTimeProgressBarIcon());
            }
            else
            {
                _menuManager.RemoveTimeProgressBar();
            }
        }

        protected virtual string GetTimeProgressBarIcon()
        {
            return _model.State.stateId;
        }

        /// <summary>
        /// Waits for the delay, refreshes the speed-up cost, then starts a new copy with a
        /// one-second delay. The chain ends once TickingStateInfo is null or when StopAllCoroutines
        /// runs.
        /// </summary>
        private IEnumerator OnTickInfo(float delay)
        {
            yield return new WaitForSeconds(delay);
            if (_model.TickingStateInfo != null)
            {
                UpdateSpeedUpCost();
                StartCoroutine(OnTickInfo(1));
            }
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
        {
            // This relies on CreateMenuManager having created _buttonsController.
            _buttonsController.AddMenuButtons(buttons);
        }

        protected void UpdateSpeedUpCost()
        {
            // The controller may be null before the menu is created or after OnDestroy. The
            // screen-wide cost is updated either way.
            if (_buttonsController != null)
            {
                _buttonsController.UpdateSpeedUpCost();
            }

            _guiManager.TryGet<ScreenLocal>(screen => screen.UpdateSpeedUpAllCost());
        }

        protected override void ShowMenu(bool show)
        {
            base.ShowMenu(show);
            if (show)
            {
                UpdateSpeedUpCost();
            }
        }

        private void OnCoordsChanged(Vector2 coords)
        {
            var newPos = coords.Vector2ToVector3();

            // The move is animated only for a movable item that the user is not currently
            // dragging, and only when the jump's squared distance exceeds 0.1, about 0.32 units. A
            // 1-unit move (squared distance 1) animates; a 0.2-unit move (0.04) snaps.
            if (_model.IsMovable && !EventProvider.Selected && (transform.position - newPos).sqrMagnitude > 0.1f)
            {
                _moveTransition = gameObject.AddComponent<SwapTransition>();
                _moveTransition.Launch(this, coords);
            } 
            else
            {
                SetCoords(newPos);
            }
        }

        /// <summary>
        /// Commits a position: it updates Coords and the transform, stores it as the drag start
        /// position, then raises CoordsChanged with it.
        /// </summary>
        private void SetCoords(Vector3 newPos)
        {
            _lastValidCoords = newPos;
            transform.position = newPos;

            SaveStartPosition();

            if (CoordsChanged != null)
            {
                CoordsChanged(Coords);
            }
        }

        /// <summary>
        /// Polls the running transition. When it finishes, the transition is completed, its
        /// component removed, and its end position committed through SetCoords.
        /// </summary>
        public override void Update()
        {
            base.Update();

            if (_moveTransition == null) return;
            if (!_moveTransition.IsFinished) return;

            _moveTransition.Finish();
            Destroy(_moveTransition);
            _moveTransition = null;

            SetCoords(transform.position);
        }

        /// <summary>
        /// Detaches every model handler that Init attached, plus LevelLoadDone, which is harmless
        /// if it was never attached. It then cancels any running move, releases the pending extra
        /// load and the buttons controller, and calls the base last.
        /// </summary>
        public override void OnDestroy()
        {
            _dragStopped = null;
            MapObjectInited = null;

            StopAllCoroutines();
            _model.CoordsChanged -= OnCoordsChanged;
            _model.StateChanged -= OnModelStateChanged;
            _model.DamageStateChanged -= OnDamageStateChanged;
            _model.LevelChanged -= OnLevelChanged;
            _model.UpgradeStatusChanged -= OnUpgradeStatusChanged;
            _dataCenter.LocationView.LevelLoadDone -= OnLevelDataLoaded;
            _model.BoundsChanged -= ModelOnBoundsChanged;

            if (_menuManager != null)
            {
                _menuManager.RemoveTimeProgressBar();
                _menuManager.RemoveHealthProgressBar();
            }

            if (_moveTransition != null)
            {
                _moveTransition.Cancel();
                Destroy(_moveTransition);
                _moveTransition = null;
            }

            DisposeResource(ref _loadingExtraObject);

            if (_buttonsController != null)
            {
                _buttonsController.Dispose();
                _buttonsController = null;
            }

            base.OnDestroy();
        }

        #region proxy
        /// <summary>
        /// These explicit interface members forward to the base's own members so callers holding
        /// IMapItemView can reach them.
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
        #endregion

        /// <summary>
        /// The heroes are stored and the materials reapplied. Passing null or an empty array has
        /// the same effect as RemoveBoostedEffect.
        /// </summary>
        public virtual void AddBoostedEffect(int[] heroes)
        {
            _boostingHeroes = heroes;
            UpdateBoostEffect();
        }

        public virtual void RemoveBoostedEffect()
        {
            _boostingHeroes = null;
            UpdateBoostEffect();
        }

        /// <summary>
        /// The material each renderer had before its first boost. It is cleared once the item is no
        /// longer boosted.
        /// </summary>
        private readonly Dictionary<Renderer, Material> _unboostedMaterials = new Dictionary<Renderer, Material>();

        /// <summary>
        /// While heroes boost the item, its model's renderers show the settings' boosted material;
        /// their own materials come back when no hero boosts it.
        /// </summary>
        private void UpdateBoostEffect()
        {
            // Before the map object exists there are no renderers. OnMapObjectInited calls this
            // again once it does.
            if (_mapObject == null) return;

            bool boosted = _boostingHeroes != null && _boostingHeroes.Length > 0;
            var settings = Settings as LocationMapItemSettings;
            var boostedMaterial = settings != null ? settings.BoostedMaterial : null;
            foreach (var renderer in _mapObject.GetComponentsInChildren<Renderer>())
            {
                if (boosted && boostedMaterial != null)
                {
                    // The original is recorded only the first time, so repeated boosts never save
                    // the boosted material as the original.
                    if (!_unboostedMaterials.ContainsKey(renderer)) _unboostedMaterials[renderer] = renderer.sharedMaterial;
                    renderer.sharedMaterial = boostedMaterial;
                }
                else if (_unboostedMaterials.ContainsKey(renderer))
                {
                    renderer.sharedMaterial = _unboostedMaterials[renderer];
                }
            }
            // If the item is boosted but the settings give no boosted material, no renderer is
            // changed and the cache is kept.
            if (!boosted) _unboostedMaterials.Clear();
        }

        protected virtual string GetObjectNameText()
        {
            return _model.GetObjectNameText();
        }

        protected string GetObjectImage()
        {
            return _model.GetObjectImage();
        }

        protected override void InitViewData()
        {
            base.InitViewData();
            // The upgradable marker starts from CanUpgrade(true). Later changes arrive through
            // OnUpgradeStatusChanged.
            ViewData.SetUpgradableMarkerVisible(_model.CanUpgrade(true));
           
        }

        protected void OnUpgradeStatusChanged(bool canUpgrade)
        {
            // The status event can arrive before the view data has been created, in which case it
            // is ignored.
            if (ViewData == null)
            {
                return;
            }

            ViewData.SetUpgradableMarkerVisible(canUpgrade);
        }

        public void Highlight(bool highlight)
        {
            // Damaged items are never highlighted, and a highlight is not cleared here either.
            if (_model.IsDamaged)
            {
                return;
            }

            if (_renderHelper != null)
            {
                if (highlight)
                {
                    // Highlighting animates between a dark blue and a light blue; turning it off
                    // restores the default material.
                    _renderHelper.AnimateColors(new Color(0, 0, 0.3f, 1), new Color(0.3f, 0.3f, 1, 1), 0.7f, true);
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
    }

    /// <summary>
    /// Maps each model class to the view component that displays it, and creates and initialises
    /// that view.
    /// </summary>
    public class MapItemViewFactory : IMapItemViewFactory
    {

        /// <summary>
        /// Lookups use the model's exact runtime type, so a subclass of a listed model has no
        /// entry.
        /// </summary>
        private readonly Dictionary<Type, Type> _map = new Dictionary<Type, Type>
        {
            {typeof (HeadquartersModel), typeof (HeadquartersView)},
            {typeof (OutpostModel), typeof (OutpostView)},
            {typeof (ResGeneratorModel), typeof (ResGeneratorView)},
            {typeof (CommandPostModel),typeof(CommandPostView)},
            {typeof (ResStorageModel), typeof (ResourceStorageView)},
            {typeof (TrainingGroundModel), typeof (TrainingGroundView)},
            {typeof (DockModel), typeof (DockView)},
            {typeof (SniperTowerModel), typeof (SniperTowerView)},
            {typeof (BuildersBaseModel), typeof (BuildersBaseView)},
            {typeof (HeroPlaceModel), typeof (HeroPlaceView)},
            { typeof (MercenaryCenterModel), typeof (MercenaryCenterView) },
            {typeof (AcademyModel), typeof (AcademyView)},
            {typeof (SafeBoxModel),typeof(SafeBoxView)},
            {typeof (ObstacleModel),typeof(ObstacleView)},
            {typeof (MineModel),typeof(MineView)},
            {typeof (RocketLauncherModel),typeof(RocketLauncherView)},
            {typeof (TimeTowerModel),typeof(TimeTowerView)},
            {typeof (AcidGunModel),typeof(AcidGunView)},
            {typeof (SupplyMapItemModel), typeof (SupplyMapItemView)},
            { typeof (HeroTombModel), typeof (HeroTombView) },
            { typeof (DeployTransportModel), typeof (DeployTransportView) },
            {typeof(ClanHeadquartersModel), typeof(ClanHeadquartersView)},
            {typeof(ClanFactoryModel),typeof(ClanFactoryView)},
            {typeof(ClanClubModel),typeof(ClanClubView)},
            {typeof(ClanLockedAreaModel),typeof(ClanLockedAreaView)},
            {typeof(AirportModel),typeof(AirportView)},
            {typeof(BlackMarketModel), typeof(BlackMarketView)}
        };

        private readonly ITickScheduler _tickScheduler;
        private readonly GuiManager _guiManager;
        private readonly DataCenter _dataCenter;
        private readonly bool _allowItemSwap;

        public MapItemViewFactory(ITickScheduler tickScheduler, DataCenter dataCenter, GuiManager guiManager, bool allowItemSwap)
        {
            _tickScheduler = tickScheduler;
            _dataCenter = dataCenter;
            _guiManager = guiManager;
            _allowItemSwap = allowItemSwap;
        }

        public IMapItemView Create(GameObject parent, IMapItemModel model)
        {
            Type modelType = model.GetType();
            if (!_map.ContainsKey(modelType))
            {
                // An unmapped model type fails loudly here instead of producing an item without a
                // view.
                throw new Exception(string.Format("No view type specified for {0}. Check MapItemViewFactory", modelType.Name));
            }


            Type viewType = _map[modelType];


            // AddComponent creates the view on the given object. The cast requires every mapped
            // view type to implement IMapItemView.
            var mapItem = (IMapItemView)parent.AddComponent(viewType);
            // Every view receives the factory's shared swap setting and a null damage proxy.
            mapItem.Init(model, _tickScheduler, _dataCenter, _guiManager, _allowItemSwap, null);
            // The object is put on the "Interactive" layer after Init has run.
            parent.layer = LayerMask.NameToLayer("Interactive");

            return mapItem;
        }
    }
}
