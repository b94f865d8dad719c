using System;
using System.Collections;
using Rambo.Fx;
using UnityEngine;

namespace Rambo.Common
{
	/// <summary>
	/// One scene camera (local island, global map, clan map): looks at a point on the ground from a
	/// fixed angle, pans by drag inside its bounds, zooms between its near and far distance and finds
	/// where a screen point meets the ground collider.
	/// </summary>
	public class GameCamera : MonoBehaviour
	{
		[SerializeField]
		private Collider _groundCollider;
		[SerializeField]
		private float _minDistance = 20f;
		[SerializeField]
		private float _maxDistance = 60f;
		[SerializeField]
		private float _zoomSpeed = 1f;
		[SerializeField]
		private float _fogNear = 60f;
		[SerializeField]
		private float _fogFar = 120f;
		[SerializeField]
		private float _hiLodDistance = 40f;

		private Rect _dragBounds = new Rect(float.MinValue / 2, float.MinValue / 2, float.MaxValue, float.MaxValue);
		private Vector3 _startLookPoint;
		private Vector3 _lookPoint;
		private float _distance;
		private Vector3 _direction = new Vector3(0f, -1f, 1f).normalized;
		private Vector3? _dragStartPoint;
		private Coroutine _moveAnimation;

		public event Action ZoomChanged;
		public event Action DragStarted;
		/// <summary>
		/// Raised with true when zooming out past the detail distance, with false when zooming back in.
		/// </summary>
		public event Action<bool> SwithToLow;

		public bool IsHiLod { get { return _distance <= _hiLodDistance; } }

		private void Awake()
		{
			_distance = _maxDistance;
			if (transform.forward != Vector3.zero && transform.forward.y < 0)
			{
				_direction = transform.forward;
			}
		}

		public void Initialize()
		{
			LookAtStartPoint();
		}

		public void Clear()
		{
			_groundCollider = null;
			_dragStartPoint = null;
		}

		public void SetCollider(Collider groundCollider)
		{
			_groundCollider = groundCollider;
		}

		public void SetDragBounds(Rect bounds)
		{
			_dragBounds = bounds;
			SetCurLookPoint(_lookPoint);
		}

		public void SetStartLookPoint(Vector3 lookPoint)
		{
			_startLookPoint = lookPoint;
		}

		public void LookAtStartPoint()
		{
			SetCurLookPoint(_startLookPoint);
		}

		public void SetCurLookPoint(Vector3 lookPoint)
		{
			lookPoint.x = Mathf.Clamp(lookPoint.x, _dragBounds.xMin, _dragBounds.xMax);
			lookPoint.z = Mathf.Clamp(lookPoint.z, _dragBounds.yMin, _dragBounds.yMax);
			_lookPoint = lookPoint;
			transform.position = _lookPoint - _direction * _distance;
		}

		/// <summary>
		/// The zoom as 0 when closest and 1 when farthest out.
		/// </summary>
		public float GetDistanceNormalized()
		{
			return Mathf.InverseLerp(_minDistance, _maxDistance, _distance);
		}

		/// <summary>
		/// Fog distance for the current zoom: near fog when close, far fog when zoomed out.
		/// </summary>
		public float GetFogSettings()
		{
			float t = Mathf.InverseLerp(_minDistance, _maxDistance, _distance);
			return Mathf.Lerp(_fogNear, _fogFar, t);
		}

		/// <summary>
		/// Scale of the interface drawn over a world point: 1 when the point is at the near distance
		/// from the camera, smaller as it gets farther (half at twice the distance).
		/// </summary>
		public float GetUIScaleRatio(Vector3 worldPosition)
		{
			var distance = Vector3.Distance(transform.position, worldPosition);
			return distance > 0f ? _minDistance / distance : 1f;
		}

		public void SetShadowProjector()
		{
			var projector = GetComponentInChildren<CustomShadowProjector>();
			if (projector != null)
			{
				projector.gameObject.SetActive(true);
			}
		}

		public Vector3? GetGroundCollision(Vector2 screenPosition)
		{
			var ray = camera.ScreenPointToRay(screenPosition);
			RaycastHit hit;
			if (_groundCollider != null && _groundCollider.Raycast(ray, out hit, float.MaxValue))
			{
				return hit.point;
			}
			// Without a ground collider the ground is the plane y = 0.
			if (ray.direction.y >= 0)
			{
				return null;
			}
			return ray.origin + ray.direction * (-ray.origin.y / ray.direction.y);
		}

		public void DragStart()
		{
			StopMoveAnimation();
			_dragStartPoint = _lookPoint;
			if (DragStarted != null)
			{
				DragStarted();
			}
		}

		public void DragEnd()
		{
			_dragStartPoint = null;
		}

		/// <summary>
		/// Moves the look point against the pointer's move, so the ground under it follows the finger.
		/// </summary>
		public void DragMove(Vector3 curMousePos, Vector3 mouseDelta)
		{
			var from = GetGroundCollision(curMousePos - mouseDelta);
			var to = GetGroundCollision(curMousePos);
			if (from == null || to == null)
			{
				return;
			}
			SetCurLookPoint(_lookPoint + (from.Value - to.Value));
		}

		/// <summary>
		/// A positive value zooms in; float.MaxValue snaps to the farthest distance.
		/// </summary>
		public void Zoom(float value)
		{
			bool wasHiLod = IsHiLod;
			float distance = value == float.MaxValue ? _maxDistance : _distance - value * _zoomSpeed;
			_distance = Mathf.Clamp(distance, _minDistance, _maxDistance);
			if (wasHiLod != IsHiLod && SwithToLow != null)
			{
				SwithToLow(!IsHiLod);
			}
			SetCurLookPoint(_lookPoint);
			if (ZoomChanged != null)
			{
				ZoomChanged();
			}
		}

		public void MoveAnimated(Vector3 to, float time)
		{
			StopMoveAnimation();
			_moveAnimation = StartCoroutine(MoveTo(to, time));
		}

		private void StopMoveAnimation()
		{
			if (_moveAnimation != null)
			{
				StopCoroutine(_moveAnimation);
				_moveAnimation = null;
			}
		}

		private IEnumerator MoveTo(Vector3 to, float time)
		{
			var from = _lookPoint;
			float elapsed = 0;
			while (elapsed < time)
			{
				elapsed += Time.deltaTime;
				SetCurLookPoint(Vector3.Lerp(from, to, elapsed / time));
				yield return null;
			}
			SetCurLookPoint(to);
			_moveAnimation = null;
		}
	}
}
