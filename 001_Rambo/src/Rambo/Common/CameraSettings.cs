/*
 * Registers one camera type's scene setup with the CameraManager singleton when the component
 * starts: its collider, its drag bounds shifted by this object's position and, optionally, a start
 * look point. The manager's Awake must already have run. If it has not, an error is logged and
 * nothing is registered.
 */
using UnityEngine;

namespace Rambo.Common
{
	public class CameraSettings : MonoBehaviour
	{
		#pragma warning disable 649

		[SerializeField]
		private CameraType _cameraType;

		[SerializeField]
		private Collider _collider;

		[SerializeField]
		private Rect _boundsRect;

		[SerializeField]
		private Vector3 _startLookPoint;
		[SerializeField]
		private bool _useStartLookPoint = true;

		#pragma warning restore 649

		public void Start()
		{
			if (CameraManager.Instance == null)
			{
				Debug.LogError("Cant setup ground layer for " + _cameraType + " camera manager is null");
				return;
			}
			CameraManager.Instance.SetCollider(_cameraType, _collider);
			CameraManager.Instance.SetDragBounds(_cameraType, GetAbsoluteRect());
			if (_useStartLookPoint)
			{
				CameraManager.Instance.SetStartLookPoint(_cameraType, _startLookPoint);
			}
		}

		private Rect GetAbsoluteRect()
		{
			// The bounds are local to this object. The rect's x gets position.x and its y gets
			// position.z, the ground plane. For example, a rect at x 5, y -3 on an object at (10,
			// 0, 20) becomes x 15, y 17.
			var absRect = new Rect(_boundsRect);
			absRect.x += gameObject.transform.position.x;
			absRect.y += gameObject.transform.position.z;

			return absRect;
		}
	}
}
