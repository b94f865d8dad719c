/*
 * Keeps one GameCamera per CameraType, registered from the serialized list at Awake, and exposes
 * the manager as a static singleton. SetActiveCamera enables only the chosen camera's GameObject,
 * sets its raycaster layers and shadow projector, and refreshes fog. Later drag, zoom and
 * look-point calls are forwarded to that active camera. Fog is recomputed when any registered
 * camera raises ZoomChanged or fog data is assigned, always using the active camera's value.
 * LockCameraMovement stops drag and zoom from being forwarded.
 */
using System.Collections.Generic;
using Assets.Scripts.Rambo.Common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rambo.Common
{
	public class CameraManager : MonoBehaviour
	{
		#pragma warning disable 649

		[SerializeField]
		private Camera _uiCamera;

		[SerializeField]
		private Camera _uiEffectCamera;

		#pragma warning restore 649

		[System.Serializable]
		private class CameraPair
		{
			public GameCamera GameCamera;
			public CameraType CameraType = CameraType.LocalIsland;
		}

		[SerializeField]
		private List<CameraPair> _cameraList = new List<CameraPair>();

		private Dictionary<CameraType, GameCamera> _gameCameras = new Dictionary<CameraType, GameCamera>();

		#region SINGLETON
		private static CameraManager _cameraInstance;

		public Camera UiCamera { get { return _uiCamera; } }
		public GameCamera ActiveGameCamera { get { return _activeCamera; } }
		public Camera ActiveCamera { get { return _activeCamera != null ? _activeCamera.camera : null; } }
		public Camera UiEffectCamera { get { return _uiEffectCamera; } }

		public static CameraManager Instance
		{
			get
			{
				return _cameraInstance;
			}
		}
		#endregion

		private GameCamera _activeCamera;

		private FogData _fogData;

		private bool _lockCameraMovement;

		private void Awake()
		{
			// Each Awake overwrites the static field, so Instance returns the manager that woke
			// last. CameraSettings.Start reads it, so this must run first.
			_cameraInstance = this;

			foreach (var cameraPair in _cameraList)
			{
				// The first pair listed for a type wins, and later duplicates are ignored and
				// never subscribed.
				if (!_gameCameras.ContainsKey(cameraPair.CameraType))
				{
					_gameCameras.Add(cameraPair.CameraType, cameraPair.GameCamera);
					// Every registered camera is subscribed, not only the active one. UpdateFog
					// still reads only the active camera.
					cameraPair.GameCamera.ZoomChanged += UpdateFog;
				}
			}

			// After this copy the dictionary is the only record of the cameras.
			_cameraList.Clear();
		}

		public GameObject GetCameraGameObject(CameraType cameraType)
		{
			if (!_gameCameras.ContainsKey(cameraType))
			{
				return null;
			}
			return _gameCameras[cameraType].gameObject;
		}

		public GameCamera GetCamera(CameraType cameraType)
		{
			if (!_gameCameras.ContainsKey(cameraType))
			{
				return null;
			}
			return _gameCameras[cameraType];
		}

		public void SetCollider(CameraType cameraType, Collider cameraCollider)
		{
			if (!_gameCameras.ContainsKey(cameraType))
			{
				return;
			}
			_gameCameras[cameraType].SetCollider(cameraCollider);
		}

		public void SetDragBounds(CameraType cameraType, Rect boundsRect)
		{
			if (!_gameCameras.ContainsKey(cameraType))
			{
				return;
			}
			_gameCameras[cameraType].SetDragBounds(boundsRect);
		}

		public void SetLookPoint(Vector3 lookpoint)
		{
			if (_activeCamera != null)
			{
				_activeCamera.SetCurLookPoint(lookpoint);
			}
		}

		public void SetStartLookPoint(CameraType cameraType, Vector3 lookpoint)
		{
			if (!_gameCameras.ContainsKey(cameraType))
			{
				return;
			}

			if (_gameCameras[cameraType] != null)
			{
				_gameCameras[cameraType].SetStartLookPoint(lookpoint);
				// Besides storing the start point, this moves the camera to it right away.
				_gameCameras[cameraType].LookAtStartPoint();
			}
		}

		private void UpdateFog()
		{
		    // Returns early until both fog data and an active camera exist. Calling SetFogData
		    // before SetActiveCamera is therefore harmless, and the fog is applied once a camera
		    // becomes active.
		    if (_fogData == null || _activeCamera == null)
		    {
		        return;
		    }

			_fogData.SetFogLinearByZoom(_activeCamera.GetFogSettings());
		}

		public void SetFogData(FogData fogData)
		{
			_fogData = fogData;

			UpdateFog();
		}

		public void SetActiveCamera(CameraType cameraType)
		{
			if (!_gameCameras.ContainsKey(cameraType))
			{
				return;
			}
			foreach (var cameraPair in _gameCameras)
			{
				// Every other registered camera's GameObject is deactivated, so only one stays
				// active.
				cameraPair.Value.gameObject.SetActive(cameraPair.Key == cameraType);
			}
			_activeCamera = _gameCameras[cameraType];

			var physicsRaycaster = _activeCamera.gameObject.GetComponent<PhysicsRaycaster>();
			if (physicsRaycaster != null)
			{
				// Limits pointer raycasts from this camera to the three named layers.
				physicsRaycaster.eventMask = LayerMask.GetMask("Active", "Ground", "Interactive");
			}

			_activeCamera.SetShadowProjector();

			UpdateFog();
		}

		public Vector2 GetCanvasPosition(Camera cam, Vector3 worldPosition)
		{
			return cam.WorldToScreenPoint(worldPosition);
		}

		public Vector3? GetGroundCollision(Vector2 position)
		{
			return _activeCamera.GetGroundCollision(position);
		}

		public void Initialize()
		{
			foreach (var gameCamera in _gameCameras.Values)
			{
				gameCamera.Initialize();
			}
		}

		public void Clear()
		{
			foreach (var gameCamera in _gameCameras.Values)
			{
				gameCamera.Clear();
			}
		}

		public void DragStart()
		{
			if (_lockCameraMovement)
			{
				return;
			}
			_activeCamera.DragStart();
		}

		public void DragEnd()
		{
			if (_lockCameraMovement)
			{
				return;
			}
			_activeCamera.DragEnd();
		}

		public void DragMove(Vector3 curMousePos, Vector3 mouseDelta)
		{
			if (_lockCameraMovement)
			{
				return;
			}
			_activeCamera.DragMove(curMousePos, mouseDelta);
		}

		public void Zoom(float value, Vector3 zoomPos, Vector3 posDelta)
		{
			if (_lockCameraMovement || _activeCamera == null)
			{
				return;
			}
			// Pans by posDelta at zoomPos before applying the zoom value.
			_activeCamera.DragMove(zoomPos, posDelta);
			_activeCamera.Zoom(value);
		}

		public void SetZoom(float value)
		{
			_activeCamera.Zoom(value);
		}

		public void ResetCamera()
		{
			if (_activeCamera != null)
			{
				_activeCamera.LookAtStartPoint();
				// Recenters on the start point, then passes float.MaxValue as the zoom value.
				_activeCamera.Zoom(float.MaxValue);
			}
		}

		public void MoveCameraAnimated(Vector3 to, float time)
		{
			if (_activeCamera != null)
			{
				// A time of zero or less sets the look point at once instead of animating.
				if (time > 0)
				{
					_activeCamera.MoveAnimated(to, time);
				}
				else
				{
					_activeCamera.SetCurLookPoint(to);
				}
			}
		}

		public bool LockCameraMovement { get { return _lockCameraMovement; } set { _lockCameraMovement = value; } }
	}
}
