// Stand-in for Unity's UnityEngine.EventSystems.PhysicsRaycaster: rays from its camera against the scene's colliders.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class PhysicsRaycaster : BaseRaycaster
	{
		public LayerMask eventMask { get; set; } = -1;

		public override Camera eventCamera
		{
			get { return GetComponent<Camera>(); }
		}

		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			Camera cam = eventCamera;
			if (cam == null)
			{
				return;
			}
			// Unlike Unity, the ray ignores the far clip plane and the camera's culling mask.
			foreach (RaycastHit hit in Physics.RaycastAll(cam.ScreenPointToRay(eventData.position)))
			{
				if ((eventMask.value & (1 << hit.collider.gameObject.layer)) != 0)
				{
					resultAppendList.Add(new RaycastResult { gameObject = hit.collider.gameObject, module = this, distance = hit.distance, worldPosition = hit.point, screenPosition = eventData.position });
				}
			}
		}
	}
}
