/*
 * Base for world-anchored menus that follow a map item and scale with the camera. Init caches the
 * settings, canvas, follow transform and the camera for the subclass's CameraType, then disables
 * the component, so LateUpdate runs only after something re-enables it. While enabled, LateUpdate
 * computes a UI scale at the follow point plus the bottom anchor and passes it to the subclass's
 * persistent and temporary container updates. It does this only when the camera moved, the
 * visibility of an assigned renderer changed, or the cache was cleared. ShowMenu toggles the shown
 * flag and lets the subclass react in UpdateShowMenu.
 */
using System.Collections.Generic;
using Rambo.Common;
using Rambo.Gui.Canvases;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.Views.Behaviours
{
	public abstract class MapItemMenuManager : MonoBehaviour, System.IDisposable
	{
		protected CommonMapItemSettings _settings { get; private set; }
		protected DynamicCanvas _dynamicCanvas { get; private set; }
		protected GameCamera _gameCamera { get; private set; }
		protected Vector3 _topGuiAnchor { get; private set; }
		protected Vector3 _bottomGuiAnchor { get; private set; }

        /// <summary>
        /// Reads the live transform position on each access, unlike _followPoint, which is captured
        /// once in Init.
        /// </summary>
        virtual protected Vector3 FollowPoint {
            get {
                return _followTransform.position;
            }
        }

		private Transform _followTransform;
	    protected Vector3 _followPoint;

		protected Camera _camera;
		protected Transform _cameraTransform;
		protected CameraManager _cameraManager;
		/// <summary>
		/// Resetting _prevPos to this far-off point makes the next LateUpdate treat the camera as
		/// moved and recalculate.
		/// </summary>
		private Vector3 _prevPos = new Vector3(-1000, -1000, -1000);
		protected bool _isInited;
	    private bool _wasVisible;
	    protected string _parentName;

	    protected bool _menuShown { get; private set; }


		public abstract void InitButtons(Dictionary<CanvasButtonType, UnityAction> buttonCallbacks);

		protected abstract RectTransform TemporaryContainerRoot { get; }
		protected abstract RectTransform PersistentContainerRoot { get; }
		protected abstract CameraType CameraType { get; }
		protected abstract void UpdateTemporaryContainer(float scale);
		protected abstract void UpdatePersistentContainer(float scale);
		protected abstract void UpdateShowMenu();

        protected Renderer _renderer;
        protected bool _isRendererVisible;


		public void Init(CommonMapItemSettings commonSettings, DynamicCanvas dynamicCanvas, Transform followTransform)
		{
			_settings = commonSettings;
			_dynamicCanvas = dynamicCanvas;
			_followTransform = followTransform;
			_followPoint = _followTransform.position;
		    _parentName = _followTransform.gameObject.name;
			_menuShown = false;

			_cameraManager = CameraManager.Instance;
			_gameCamera = _cameraManager.GetCamera(CameraType);
			_camera = _gameCamera.camera;
			_cameraTransform = _gameCamera.transform;

			// Stays disabled until a caller enables it; LateUpdate does not run in the meantime.
			enabled = false;

			ClearCameraCache();

			_isInited = true;
		}

		public void ClearCameraCache()
		{
			_prevPos = new Vector3(-1000, -1000, -1000);
		}

		public virtual void SetTopGuiAnchor(Vector3 topGuiAnchor)
		{
			_topGuiAnchor = topGuiAnchor;
		}

		public void SetBottomGuiAnchor(Vector3 point)
		{
			_bottomGuiAnchor = point;
		}

		public void ShowMenu(bool show)
		{
			// The cache is cleared even when the state does not change, so a repeat call still
			// triggers a layout refresh.
			ClearCameraCache();

			if (show == _menuShown)
			{
				return;
			}

			_menuShown = show;

			UpdateShowMenu();
		}

        virtual protected void SetVisible(bool enable)
        {
        }

		protected void LateUpdate()
		{
			if (_isInited)
			{
				var forceUpdate = false;

				// With no renderer assigned, the visibility check is skipped and updates depend
				// only on camera movement.
				if (_renderer != null)
				{
                    _isRendererVisible = _renderer.isVisible;
                    if (_wasVisible != _isRendererVisible)
                    {
                        SetVisible(_isRendererVisible);
                        _wasVisible = _isRendererVisible;
                        // A visibility change forces an update even when the camera is still, so
                        // the containers are laid out as soon as the item comes back on screen.
                        forceUpdate = true;
                    }
				    if (!_isRendererVisible) {
                        return;
				    }
				}

			    var pos = _cameraTransform.position;

			    if (pos != _prevPos || forceUpdate)
			    {
			        var scale = _gameCamera.GetUIScaleRatio(FollowPoint + _bottomGuiAnchor);
			        // The persistent container is updated before the temporary one, and both get
			        // the same scale.
			        UpdatePersistentContainer(scale);
			        UpdateTemporaryContainer(scale);
			        _prevPos = pos;
			    }
            }
        }

        void OnDestroy ()
        {
            Dispose ();
        }

		public virtual void Dispose()
		{
		    _settings = null;
		}

		public virtual int ButtonsCount()
		{
			return 0;
		}
	}
}
