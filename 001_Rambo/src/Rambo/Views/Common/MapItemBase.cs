/*
 * Makes a map item that can be selected and dragged, and loads its visual prefab by id. Loading is
 * asynchronous: the loaded instance becomes a child object, its box collider moves onto this
 * object, footprint bounds are computed, and then the menu is built. SwitchState toggles
 * selection, which starts or stops the move effect, colour pulse, levitation and sounds. Dragging
 * snaps the item to whole units, clamps it inside the build area and rechecks vacancy with the map
 * model. Effects and arrows requested before ViewData exists are queued and replayed once it
 * arrives; SetDataCenter must be called before Init.
 */
using System;
using System.Collections.Generic;
using Elravan.Audio;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Common.Tasks;
using Rambo.Fx;
using Rambo.Gui.Canvases;
using Rambo.Input;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Rambo.Views.Common {
	public abstract class MapItemBase : EventProvider, IDisposable, IEffectDataProvider {
		protected MapItemDef _def;

		protected GameObject _mapObject;
		protected DataCenter _dataCenter;
		protected RenderHelper _renderHelper;
		private MoveEffect _moveEffect;
		protected Levitation _levitation;
		protected bool _moveable = true;

		/// <summary>
		/// Offset from the ground hit to the item's position, captured on the first drag event;
		/// OnPointerDown clears it so each new drag measures it again.
		/// </summary>
		protected Vector3? _moveOffset;
		/// <summary>
		/// Item position (x, z) when selection began, or null while unselected; vacancy checks
		/// receive it along with the current position.
		/// </summary>
		protected Vector2? _startPos;
		protected Vector2 _curPos;

		/// <summary>
		/// Centre of the copied box collider with y set to 0; the footprint bounds are built around
		/// it.
		/// </summary>
		private Vector3 _centerPoint;
		protected Vector3 _boundsMin;
		protected Vector3 _boundsMax;
		protected Vector3 _minGroundBounds;
		protected Vector3 _maxGroundBounds;
		/// <summary>
		/// Last snapped drag position, so a pointer move that rounds to the same cell does no work.
		/// </summary>
		protected Vector3 _prevNormPos;
		
		protected Dictionary<EffectType, GameObject> _effectPoint = new Dictionary<EffectType, GameObject>();
		/// <summary>
		/// Callbacks for effects requested while ViewData or its prefab name was missing; the
		/// ViewData setter creates them again.
		/// </summary>
		private readonly Dictionary<EffectType, Action<GameObject>> _deferredEffects = new Dictionary<EffectType, Action<GameObject>>();

		private ViewData _viewData;
		private AudioData _audioData;

		protected string _currentObjId;
		private IResource<GameObject> _loadingObject;
		private GameObject _arrow;
		private CommonMapItemSettings _settings;

		private bool _isValidPos = true;

		protected MapItemBase() {
		}

		/// <summary>
		/// One-shot handlers run and then cleared by InitViewData.
		/// </summary>
		private Action _viewDataInited;

		private event Action OnViewDataInited {
			add { _viewDataInited += value; }
			remove { _viewDataInited -= value; }
		}

		protected abstract MapItemMenuManager MenuManager { get; }

		/// <summary>
		/// SwitchState(true) runs before Selected is nulled, because MapItemBase.SwitchState only
		/// proceeds when Selected is null or is this item.
		/// </summary>
		public static void ClearSelection() {
			if (EventProvider.Selected == null) return;

			EventProvider.Selected.SwitchState(true);
			EventProvider.Selected = null;
			EventSystemManager.SetClickedObject(null);
		}

		public bool Loaded { get; protected set; }

		protected virtual CommonMapItemSettings Settings {
			get {
				if (_settings == null) _settings = GetComponent<CommonMapItemSettings>();
				return _settings;
			}
		}

		private AudioData AudioData {
			get {
				// Cached only once _mapObject exists; until then it returns null and tries again
				// on the next call.
				if (_audioData == null && _mapObject != null) _audioData = _mapObject.GetComponent<AudioData>();
				return _audioData;
			}
		}

		public ViewData ViewData {
			get { return _viewData; }
			set {
				_viewData = value;
				if (_deferredEffects.Count > 0) {
					// Iterates over a copy because CreateEffect can write to _deferredEffects
					// again when a prefab name is still empty.
					var deferredEffects = new Dictionary<EffectType, Action<GameObject>>(_deferredEffects);
					foreach (var p in deferredEffects) {
						CreateEffect(p.Key, p.Value);
					}
				}
			}
		}

		public bool IsValidPos {
			get { return _isValidPos; }
			private set { _isValidPos = value; }
		}

		protected void SetDataCenter(DataCenter dataCenter) {
			_dataCenter = dataCenter;
		}

		/// <summary>
		/// Throws if def is null or SetDataCenter was not called first. Because _isValidPos starts
		/// true, a first Init records the current position as the start, and the item is then
		/// marked valid if it cannot move or if its cells are vacant.
		/// </summary>
		protected void Init(MapItemDef def) {
			if (def == null) {
				throw new ArgumentNullException("def");
			}

			if (_dataCenter == null) {
				throw new Exception("dataCenter should not be null. Invoke SetDataCenter method before Init.");
			}

			_def = def;
			_moveable = _def.canMove;
			_minGroundBounds = _dataCenter.MapModel.GetBuildLocationBounds().min;
			_maxGroundBounds = _dataCenter.MapModel.GetBuildLocationBounds().max;

			if(IsValidPos) SaveStartPosition();

			_curPos = _startPos == null ? Converter.Vector3ToVector2(transform.position) : _startPos.Value;
			if (!_moveable) {
				SetValidPos(true);
			}
			else {
				SetValidPos(_dataCenter.MapModel.IsVacantPlace((int)_curPos.x, (int)_curPos.y, _def.size, _startPos));
			}
		}

		/// <summary>
		/// Raises ValidPosChanged only when the value actually flips.
		/// </summary>
		protected void SetValidPos(bool valid) {
			if (IsValidPos != valid) {
				IsValidPos = valid;
				ValidPosChanged();
			}
		}

		protected virtual void ValidPosChanged() {
		}

		/// <summary>
		/// While moving, this hides the ground plane and the menu, tints the move effect by
		/// validity and passes the footprint centre to the location view.
		/// </summary>
		protected virtual void SetLocationMode(LocationMode mode) {
			if (ViewData != null && ViewData.GroundPlane != null) ViewData.GroundPlane.SetActive(mode != LocationMode.Moving);
			if (_moveEffect != null) _moveEffect.SetLocationMode(mode, IsValidPos);
			ShowMenu(IsThisSelected && mode != LocationMode.Moving);
			if (_dataCenter != null) _dataCenter.LocationView.SetLocationMode(mode, transform.position + _centerPoint);
		}

		protected virtual void ShowMenu(bool show) {
			if (MenuManager != null) MenuManager.ShowMenu(show);
		}

		/// <summary>
		/// Example: the item is at (10,0,6) and the first hit is (10.4,0,5.6), so the offset is
		/// (-0.4,0,0.4). A later hit of (12.7,0,5.6) gives (12.3,0,6), which rounds to (12,0,6).
		/// </summary>
		public override void OnDrag(BaseEventData eventData) {
			base.OnDrag(eventData);

			if (!_moveable) return;

			if (IsThisSelected) {
				PointerEventData pointerEventData = eventData as PointerEventData;
				if (pointerEventData == null) return;

				Vector3? groundCollision = CameraManager.Instance.GetGroundCollision(pointerEventData.position);
				if (groundCollision == null) return;

				if (_moveOffset == null) {
					Vector3? groundCollisionOffset = CameraManager.Instance.GetGroundCollision(pointerEventData.position);
					if (groundCollisionOffset == null) return;

					_moveOffset = transform.position - groundCollisionOffset;
					AudioSystem.Instance.PlaySound(AudioLibrary.Sound_building_move);
				}

				Vector3 position = (Vector3)groundCollision + (Vector3)_moveOffset;
				position = RoundVector(position);
				if (!position.Equals(_prevNormPos)) {
					// Clamps so the footprint stays inside the build area. For example, a ground
					// min x of 0 and a _boundsMin x of -1.5 round to a lowest x of 2.
					position = MaxVector(RoundVector(_minGroundBounds - _boundsMin), position);
					position = MinVector(RoundVector(_maxGroundBounds - _boundsMax), position);
					transform.position = position;
					_prevNormPos = position;
					_curPos = Converter.Vector3ToVector2(position);
					StartLevitation();
					OnMoved();
				}

				// Marks the event as consumed even when the snapped position did not change.
				eventData.Use();
			}
		}

		/// <summary>
		/// Requires Init to have set _def and _dataCenter.
		/// </summary>
		protected virtual void OnMoved() {
			bool isValid = _dataCenter.MapModel.IsVacantPlace((int)_curPos.x, (int)_curPos.y, _def.size, _startPos);
			SetValidPos(isValid);

			SetLocationMode(LocationMode.Moving);
		}

		public void StartLevitation() {
			// Adds the Levitation component at most once; StopLevitation destroys it.
			if (_levitation == null && _mapObject != null) _levitation = _mapObject.AddComponent<Levitation>();
		}

		public void StopLevitation() {
			if (_levitation != null) Destroy(_levitation);
			_levitation = null;
		}

		protected void SaveStartPosition() {
			_startPos = Converter.Vector3ToVector2(transform.position);
		}

		private void PlaySelectedSound() {
			if (AudioData != null) AudioData.Play(AudioLibrary.MapItemSelect, AudioPriority.Default);
		}

		public virtual void PlaySelectedAnimation() {
			if (QualitySettings.GetQualityLevel() == 0) {
				return;
			}

			if (_renderHelper != null) {
				_renderHelper.PlaySelectAnimation(Settings);
			}
		}

		/// <summary>
		/// Does nothing while another item is selected. After base.SwitchState, a non-null Selected
		/// means this item has just been selected; otherwise it has just been deselected.
		/// </summary>
		public override void SwitchState(bool clear = false) {
			if (EventProvider.Selected != null && !IsThisSelected) return;

			base.SwitchState(clear);

			if (EventProvider.Selected != null) {
				EventProvider.Selected = this;

				if (_def != null) {
					// Keeps the start position saved by Init or an earlier selection, so an item
					// that was moved is compared against where it began.
					if (_startPos == null) {
						SaveStartPosition();
						_curPos = _startPos == null ? Converter.Vector3ToVector2(transform.position) : _startPos.Value;
					}
				}

				// _moveEffect is cleared on deselect, so OnMoveEffectCreated plays its show
				// animation on each new selection.
				if (_moveable) CreateEffect(EffectType.Move, OnMoveEffectCreated);

				if (_renderHelper != null) {
					_renderHelper.AnimateColors(Color.white, Color.gray, 0.7f);
				}

				PlaySelectedAnimation();
				PlaySelectedSound();
			}
			else {
				// Must run before _startPos is cleared, since it compares against it.
				CheckPositionChanged();

				EventProvider.Selected = null;
				_startPos = null;

				if (_moveable) {
					StopLevitation();
					DestroyEffect(EffectType.Move);
					_moveEffect = null;
				}

				if (_renderHelper != null) {
					_renderHelper.SetDefaultMaterial();
				}

				SetLocationMode(LocationMode.Normal);
			}
			
			// The looped selection sound is muted whenever nothing is selected.
			if(ViewData != null) ViewData.BattleAudio.SetMuteLoopedSelectedSound(EventProvider.Selected == null);
			ShowMenu(IsThisSelected);
		}

		public override void OnPointerDown(BaseEventData eventData) {
			base.OnPointerDown(eventData);
			_moveOffset = null;
		}

		public override void OnPointerUp(BaseEventData eventData) {
			base.OnPointerUp(eventData);

			// Commits the move when the pointer is released on a position different from the
			// start.
			CheckPositionChanged();
		}

		private void CheckPositionChanged() {
			if (_startPos != null && !_curPos.Equals(_startPos.Value)) {
				OnPositionChanged(_curPos);
			}
		}

		/// <summary>
		/// Throws on null or empty. A new id cancels any pending load and starts an asynchronous
		/// one. The same id with no pending load only rebuilds the menu, and the same id during a
		/// load does nothing.
		/// </summary>
		protected void CreateObject(string objId) {
			if(string.IsNullOrEmpty(objId)) throw new ArgumentNullException();

			if (_currentObjId != objId) {
				_currentObjId = objId;
				DisposeResource(ref _loadingObject);
				Loaded = false;
				_loadingObject = ResourceStorage.Instance.Get<GameObject>(objId);
				_loadingObject.GetAsset(OnObjectLoaded);
			}
			else if(_loadingObject == null) {
				OnMapObjectInited();
			}
		}

		/// <summary>
		/// Taken by ref so the caller's field is nulled after disposal.
		/// </summary>
		protected void DisposeResource(ref IResource<GameObject> resource) {
			if (resource == null) return;

			resource.Dispose();
			resource = null;
		}

		public virtual void Dispose() {
			DisposeResource(ref _loadingObject);
		}

		/// <summary>
		/// Removes every effect attached to this item's effect points, cancels a pending load and
		/// clears the global selection if it points here.
		/// </summary>
		public virtual void OnDestroy() {
			if(ViewData != null && ViewData.BattleAudio != null) ViewData.BattleAudio.StopLoopedSelectedSound();

			EffectsController effectsController = null;
			if (_dataCenter != null && _dataCenter.MapView != null)
				effectsController = _dataCenter.MapView.GetEffectsController();
			if (effectsController != null) {
				foreach (var pair in _effectPoint) {
					if (pair.Value != null) effectsController.DestroyEffect(pair.Value.transform, pair.Key);
				}
			}

			DisposeResource(ref _loadingObject);

			if (IsThisSelected) EventProvider.Selected = null;
		}

		protected DynamicCanvas DynamicCanvas {
			get { return DynamicCanvas.Instance; }
		}

		protected virtual void InitMenu() {
			if (MenuManager != null) {
				MenuManager.Dispose();
			}

			CreateMenuManager();

			if (MenuManager != null) {
				MenuManager.Init(Settings, DynamicCanvas, gameObject.transform);
				// Without ViewData, the menu anchor falls back to the bounds maximum minus one
				// unit on x and z.
				MenuManager.SetBottomGuiAnchor(ViewData == null ? _boundsMax - new Vector3(1,0,1) : ViewData.BottomGuiAnchor);
			}
		}

		protected void InitMenuButtons() {
			if (MenuManager == null) return;

			var buttons = new Dictionary<CanvasButtonType, UnityAction>();
			AddMenuButtons(buttons);
			MenuManager.InitButtons(buttons);
		}

		protected abstract void CreateMenuManager();
		protected abstract void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons);

		/// <summary>
		/// Keeps the current height. It sets IsValidPos directly, so ValidPosChanged is not raised.
		/// </summary>
		protected void ReturnToStartPos() {
			if (_startPos == null) {
				Debug.LogError("Can't return object : " + name + " to start pos. Object has no start rect");
				return;
			}

			_curPos = _startPos.Value;
			transform.position = new Vector3(_curPos.x, transform.position.y, _curPos.y);
			IsValidPos = true;
		}

		protected virtual void OnPositionChanged(Vector2 point) {
			AudioSystem.Instance.PlaySound(AudioLibrary.Sound_building_place);
		}

		/// <summary>
		/// The first move effect of a selection animates in; the effect is sized to the item's
		/// footprint and starts in Normal mode.
		/// </summary>
		protected void OnMoveEffectCreated(GameObject effectObject) {
			if (effectObject == null || _def == null) return;

			bool isCreatedFirst = _moveEffect == null;
			_moveEffect = effectObject.GetComponent<MoveEffect>();
			_moveEffect.SetSize(_def.size);
			_moveEffect.ShowAnimated(isCreatedFirst);
			_moveEffect.SetLocationMode(LocationMode.Normal, IsValidPos);
		}

		/// <summary>
		/// Replaces targetObj with a new instance parented at this object's origin. It returns
		/// false if obj is null, this object is destroyed, or the instance is not a GameObject.
		/// </summary>
		protected virtual bool InstantiateObject(UnityEngine.Object obj, ref GameObject targetObj) {
			if(obj == null) Debug.Log("obj is null");
			if(this == null) Debug.Log("this is null");
			if (obj == null || this == null) return false;

			DestroyObject(ref targetObj);

			var inst = Instantiate(obj);
			if (inst == null) {
				Debug.Log("inst is null");
				return false;
			}

			targetObj = inst as GameObject;
			if (targetObj == null) {
				Debug.Log("targetObj is null." + inst.GetType());
				return false;
			}

			targetObj.transform.parent = gameObject.transform;
			targetObj.transform.localPosition = Vector3.zero;

			return true;
		}

		protected void DestroyObject(ref GameObject obj) {
			if (obj != null) {
				// Unparenting takes effect immediately, while Destroy completes only later in the
				// frame.
				obj.transform.parent = null;
				Destroy(obj);
				obj = null;
			}
		}

		protected virtual void OnMapObjectInstantiated() {
		}

		/// <summary>
		/// The order matters: CopyCollider sets _centerPoint before UpdateLocalBounds reads it, and
		/// ViewData is set before its terrain load, whose completion calls OnMapObjectInited.
		/// </summary>
		protected virtual void OnObjectLoaded(UnityEngine.Object obj) {
			if (!InstantiateObject(obj, ref _mapObject)) {
				_loadingObject = null;
				Debug.LogError("cant load map item view: " + _currentObjId);
				return;
			}

			_loadingObject = null;

			OnMapObjectInstantiated();

			_renderHelper = _mapObject.GetComponentInChildren<RenderHelper>(true);

			InitViewData();

			CopyCollider();
			UpdateLocalBounds();

			if (ViewData == null) {
				OnMapObjectInited();
			}
			else {
				ViewData.LoadTerrain(OnMapObjectInited);
			}

			if(ViewData != null) ViewData.BattleAudio.StartLoopedSelectedSound(true);
		}

		/// <summary>
		/// Synchronous counterpart of CreateObject that passes the preload asset straight to
		/// OnObjectLoaded and does not keep the resource handle.
		/// </summary>
		public virtual void Preload() {
			string preloadPrefabId = _def.preloadPrefabId;
			if (preloadPrefabId == null) {
				Debug.LogWarning("No preloadPrefabId for " + name);
				return;
			}

			var loadingObject = ResourceStorage.Instance.Get<GameObject>(preloadPrefabId);
			var obj = loadingObject.Asset;
			OnObjectLoaded(obj);
		}

		/// <summary>
		/// Known effect types have their existing point moved to the new position. New points are
		/// reparented under this object, so destroying _mapObject later does not destroy them.
		/// </summary>
		protected virtual void InitViewData() {
			ViewData viewData = _mapObject.GetComponentInChildren<ViewData>(true);
			if (viewData != null) {

				if (_dataCenter != null) {
					viewData.SetTerrainType(_dataCenter.MapModel.GetTerrainType());
				}

				foreach (KeyValuePair<EffectType, Effects.EffectLink> pair in viewData.Links) {
					if (_effectPoint.ContainsKey(pair.Key)) {
						_effectPoint[pair.Key].transform.position = pair.Value.EffectPoint.transform.position;
					} else if(pair.Value.EffectPoint != null) {
						_effectPoint.Add(pair.Key, pair.Value.EffectPoint);
						_effectPoint[pair.Key].transform.parent = transform;
					}
				}

				// Assigning through the setter replays any deferred effects.
				ViewData = viewData;

				if (_viewDataInited != null) _viewDataInited();
				_viewDataInited = null;
			}
			else {
				Debug.LogWarning("no ViewData script for" + _mapObject.name);
			}
		}

		/// <summary>
		/// Without an effects controller this returns silently. When ViewData or the prefab name is
		/// missing, the callback is queued; the warning is logged only if ViewData exists.
		/// </summary>
		protected void CreateEffect(EffectType type, Action<GameObject> callback = null) {
			var effectsController = _dataCenter.MapView.GetEffectsController();
			if (effectsController == null) return;
			if (ViewData == null || string.IsNullOrEmpty(ViewData.GetPrefabName(type))) {
				_deferredEffects[type] = callback;
				if (ViewData != null)
					Debug.LogWarning("No settings for " + type + " in " + ViewData.name);
				return;
			}
			effectsController.CreateEffect(this, type, callback);
		}

		protected void DestroyEffect(EffectType type) {
			// Dropping the queued entry keeps a later ViewData assignment from creating an effect
			// that was already cancelled.
			if (_deferredEffects.ContainsKey(type)) _deferredEffects.Remove(type);
			if (ViewData == null) return;

			var effectsController = _dataCenter.MapView.GetEffectsController();
			if (effectsController == null) return;
			if(_effectPoint == null)return;
			if (!_effectPoint.ContainsKey(type)) return;

			effectsController.DestroyEffect(_effectPoint[type].transform, type);
		}

		protected virtual void OnMapObjectInited() {
			Loaded = true;

			InitAndShowMenu();
		}
		
		protected void InitAndShowMenu() {
			InitMenu();
			InitMenuButtons();
			ShowMenu(IsThisSelected);
		}

		/// <summary>
		/// Half-extents come from the collider, or from _def.size when a def exists. Example: size
		/// 3 and a centre of (0,0,0) give bounds of (-1.5,0,-1.5) to (1.5,0,1.5).
		/// </summary>
		private void UpdateLocalBounds() {
			if (collider != null) {
				Vector3 localBoundsSize;
				localBoundsSize = new Vector3(collider.bounds.size.x / 2, 0, collider.bounds.size.z / 2);

				if (_def != null) localBoundsSize = new Vector3(1, 0, 1) * _def.size / 2;

				_boundsMin = _centerPoint - localBoundsSize;
				_boundsMax = _centerPoint + localBoundsSize;
			}
		}

		protected Vector3 MinVector(Vector3 vector1, Vector3 vector2) {
			return new Vector3(Mathf.Min(vector1.x, vector2.x), Mathf.Min(vector1.y, vector2.y), Mathf.Min(vector1.z, vector2.z));
		}

		protected Vector3 MaxVector(Vector3 vector1, Vector3 vector2) {
			return new Vector3(Mathf.Max(vector1.x, vector2.x), Mathf.Max(vector1.y, vector2.y), Mathf.Max(vector1.z, vector2.z));
		}

		protected Vector3 RoundVector(Vector3 vector) {
			return new Vector3(Mathf.Round(vector.x), Mathf.Round(vector.y), Mathf.Round(vector.z));
		}

		/// <summary>
		/// Copies the loaded object's box collider size and centre onto this object, then destroys
		/// the original.
		/// </summary>
		private void CopyCollider() {
			if (_mapObject == null) return;

			var mapObjectCollider = _mapObject.collider as BoxCollider;
			if (mapObjectCollider != null) {
				var boxCollider = gameObject.EnsureComponent<BoxCollider>();
				boxCollider.size = mapObjectCollider.size;
				_centerPoint = boxCollider.center = mapObjectCollider.center;
				_centerPoint.y = 0;
				
				Destroy(mapObjectCollider);
			}
		}

		/// <summary>
		/// If ViewData is not ready yet, showing the arrow is queued until InitViewData runs.
		/// </summary>
		public void ShowArrow(float rotation = -90) {
			if (ViewData != null) {
				ShowArrowView(rotation);
			}
			else {
				Debug.LogWarning("arrow effect point not found for map item id: " + _currentObjId);
				OnViewDataInited += () => ShowArrowView(rotation);
			}
		}

		/// <summary>
		/// Does nothing if there is no Arrow link. The rotation is written to the material's
		/// _Direction float, and the arrow is parented to the effect point.
		/// </summary>
		private void ShowArrowView(float rotation) {
			if(!ViewData.Links.ContainsKey(EffectType.Arrow)) return;

			var link = ViewData.Links[EffectType.Arrow];
			var prefab = Resources.Load<GameObject>("Prefabs/Tutorial/BuildingTutorialArrow/BuildingTutorialArrow");
			var arrow = (GameObject)Instantiate(prefab, link.EffectPoint.transform.position, Quaternion.identity);
			var digit = arrow.GetComponentInChildren<Renderer>();
			digit.material.SetFloat("_Direction", rotation);
			arrow.transform.parent = link.EffectPoint.transform;

			_arrow = arrow;
		}

		public void HideArrow() {
			Destroy(_arrow);
			_arrow = null;
		}

		/// <summary>
		/// Does nothing if this item is already selected; otherwise it clears the other selection
		/// before selecting this item.
		/// </summary>
		public void SetSelected() {
			if (IsThisSelected) return;

			ClearSelection();
			SwitchState();
			EventSystemManager.SetClickedObject(gameObject);
		}

		public string GetPrefabName(EffectType type) {
			if (ViewData == null) return null;
			return ViewData.GetPrefabName(type);
		}

		/// <summary>
		/// Falls back to this item's own transform when no effect point exists for the type.
		/// </summary>
		public Transform GetParent(EffectType type) {
			return _effectPoint.ContainsKey(type) ? _effectPoint[type].transform : transform;
		}
	}
}
