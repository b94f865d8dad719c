/*
 * Drives the on-screen UI for one global map item: a popup menu built in the temporary canvas
 * container through an IPopupInitializer, and a bubble created once from the settings prefab in
 * the persistent container. Showing the menu creates the popup and hides the bubble, and hiding it
 * does the reverse. The container update methods place both at camera-projected canvas positions
 * and rescale the bubble only when the scale changes or _inited is cleared. UpdateEnabled keeps
 * the component enabled only while a popup exists or the bubble is visible. Setup and SetParent
 * must be called before the popup or bubble is first updated.
 */
using System;
using System.Collections.Generic;
using Elravan.EventSystems;
using Elravan.Resources;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Views.Behaviours;

namespace Rambo.GlobalMap
{
    public class GlobalMapItemMenuManager : MapItemMenuManager
    {
        /// <summary>
        /// A value of -1 means no bubble scale is applied. It is reset to -1 when the bubble is
        /// shrunk away, so the next visible update reapplies the real scale.
        /// </summary>
        protected float _oldScale = -1;

        public event Action<bool> MenuStatusChanged;

        protected IGlobalItemPopup _popup;

        protected string _name;
        protected int _attackCost;
        protected PlayerResources _rewards;
        protected IPopupInitializer _initializer;

        protected GlobalItemBubble _bubble;
        protected RectTransform _bubbleTransform;

        protected Dictionary<CanvasButtonType, UnityAction> _popupEntries;

        protected GameObject _parent;

        protected override Vector3 FollowPoint { get { return _followPoint;}}

        protected GlobalMapItemSettings Settings { get { return _settings as GlobalMapItemSettings; } }

        protected override Common.CameraType CameraType { get { return Common.CameraType.GlobalMap; } }

        /// <summary>
        /// False forces the next persistent update to rescale the bubble; it is cleared after every
        /// bubble setup and menu toggle.
        /// </summary>
        protected bool _inited;
        protected Vector3 _bubblePoint;

        public GlobalMapItemMenuManager()
        {
        }

        public virtual void Setup(IPopupInitializer initializer)
        {
            _initializer = initializer;
        }

        public void SetParent(GameObject parent)
        {
            _parent = parent;
        }

        public override void SetTopGuiAnchor(Vector3 topGuiAnchor)
        {
            base.SetTopGuiAnchor(topGuiAnchor);
            // The bubble sits at the follow point offset by the top GUI anchor. It is computed
            // only here, so later changes to the follow point do not move it until this is called
            // again.
            _bubblePoint = FollowPoint + _topGuiAnchor;
        }

        public override void InitButtons(Dictionary<CanvasButtonType, UnityAction> entries)
        {
            // Entries are kept for the next popup, and an already open popup is rebuilt right away
            // so it shows the new buttons.
            _popupEntries = entries;
            if (_popup != null)
                CreatePopup();
        }

        protected override void SetVisible(bool enable)
        {
            base.SetVisible(enable);
            if (_bubble != null) _bubble.gameObject.SetActive(enable);
        }

        public override int ButtonsCount()
        {
            // Throws until InitButtons has supplied entries.
            return _popupEntries.Count;
        }

        private void CreatePopup()
        {
            // Any existing popup is destroyed first, so repeated calls replace popups rather than
            // stack them. Create must precede Init, which throws otherwise.
            if (_popup != null) _popup.Destroy();
            _initializer.Create(TemporaryContainerRoot);
            _popup = _initializer.Init(FollowPoint, _topGuiAnchor, _bottomGuiAnchor, _popupEntries);
            _popup.UpdatePosition();
            // Places the new popup at once, using the last recorded bubble scale.
            UpdateTemporaryContainer(_oldScale);
            enabled = true;
        }

        private void DestroyPopup()
        {
            if (_popup != null)
            {
                _popup.Destroy();
                _popup = null;
            }
            UpdateEnabled();
        }

        protected virtual void UpdateEnabled()
        {
            enabled = _popup != null || (_bubble != null && _bubble.Visible);
        }

        protected override void UpdateShowMenu()
        {
            if (_menuShown)
                CreatePopup();
            else
                DestroyPopup();
            // Subscribers hear about menu changes only once button entries exist.
            if (_popupEntries != null && MenuStatusChanged != null)
                MenuStatusChanged(_menuShown);
            // The bubble is hidden while the menu is open and shown again when it closes.
            if (_bubble != null) _bubble.gameObject.SetActive(!_menuShown);
            UpdateEnabled();
            _inited = false;
        }

        public void SetupBubble(GlobalMapItem cell, bool isEnemy,
            Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
        {
            if (_bubble == null)
            {
                // The bubble is created once and reused by every later SetupBubble call. Settings
                // must be GlobalMapItemSettings, or the null result of the cast throws here.
                _bubble = Settings.BubblePrefab.InstantiateInParent<GlobalItemBubble>(PersistentContainerRoot, false);
                _bubbleTransform = _bubble.transform as RectTransform;
            }
            _bubble.Init(cell, isEnemy, callbacks);
            // Setup can only turn the component on; turning it off is left to UpdateEnabled.
            if (_bubble.Visible)
                enabled = true;
            _inited = false;
        }

        public void SetupBubble(GlobalMapItem cell, int? clanLogo, int? clanLevel, ClanDef clanDef,
            Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
        {
            if (_bubble == null)
            {
                _bubble = Settings.BubblePrefab.InstantiateInParent<GlobalItemBubble>(PersistentContainerRoot, false);
                _bubbleTransform = _bubble.transform as RectTransform;
            }

            _bubble.Init(cell, clanLogo, clanLevel, clanDef, callbacks);
            if (_bubble.Visible)
                enabled = true;
            _inited = false;
        }

        public void SetupBubble(GlobalMapItemView cellView, int? level,
            Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
        {
            if (_bubble == null)
            {
                _bubble = Settings.BubblePrefab.InstantiateInParent<GlobalItemBubble>(PersistentContainerRoot, false);
                // Only this overload moves a newly created bubble to the last sibling, so it draws
                // over earlier siblings in the container.
                _bubble.transform.SetAsLastSibling();
                _bubbleTransform = _bubble.transform as RectTransform;
            }
            _bubble.Init(cellView, level, callbacks);
            if (_bubble.Visible)
                enabled = true;
            _inited = false;
        }

        protected override RectTransform TemporaryContainerRoot { get { return _dynamicCanvas.GlobalTemporaryContainer; } }
        protected override RectTransform PersistentContainerRoot { get { return _dynamicCanvas.GlobalPersistentContainer; } }

        protected override void UpdateTemporaryContainer(float scale)
        {
            if (_popup != null)
            {
                // The popup must derive from GlobalItemPopupBase for this cast to succeed.
                var transform = (GlobalItemPopupBase) _popup;
                var rect = (RectTransform) transform.transform;
                rect.anchoredPosition = _cameraManager.GetCanvasPosition(_camera, FollowPoint);
                rect.localScale = Vector3.one * (scale);
                _popup.UpdatePosition();
            }
        }

        protected override void UpdatePersistentContainer(float scale)
        {
            // The renderer is looked up lazily under the parent set through SetParent, so _parent
            // must not be null on the first call.
            if (_renderer == null) _renderer = _parent.GetComponentInChildren<MeshRenderer>();
            if (_bubble == null || !_bubble.Visible)
                return;
            // Once the bubble has been placed, an invisible renderer shrinks it to 1% size rather
            // than hiding it. Only the first such update does so, because _oldScale is then -1.
            if (_renderer != null && !_isRendererVisible && _inited)
            {
                if (_oldScale > 0)
                {
                    _oldScale = -1;
                    _bubbleTransform.localScale = Vector3.one * 0.01f;
                }
                return;
            }

            // The position follows the camera on every call, but the scale is rewritten only on
            // reset or when it moves by more than 0.001. For example, going from 1.0 to 1.0005
            // keeps the old scale, while going from 1.0 to 1.002 applies the new one.
            _bubbleTransform.anchoredPosition = _cameraManager.GetCanvasPosition(_camera, _bubblePoint);
            if (!_inited || Math.Abs(_oldScale - scale) > 0.001)
            {
                _inited = true;
                _oldScale = scale;
                _bubbleTransform.localScale = Vector3.one * scale;
            }
        }

        public override void Dispose()
        {
            // The base cleanup runs first; then the popup and bubble are destroyed and the camera
            // and parent references are dropped.
            base.Dispose();
            if (_popup != null)
            {
                _popup.Destroy();
                _popup = null;
            }
            if (_bubble != null)
            {
                Destroy(_bubble.gameObject);
                _bubble = null;
                _bubbleTransform = null;
            }
            _cameraManager = null;
            _camera = null;
            _parent = null;

        }

        public void SetBubbleInteractable(bool value)
        {
            if (_bubble != null) _bubble.SetInteractable(value);
        }

        public void SetBubbleVisibleWithFade(bool visible)
        {
            if (_bubble != null) _bubble.SetVisibleWithFade(visible);
        }
    }
}
