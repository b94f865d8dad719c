/*
 * Popup placed by a follow point and top and bottom anchors, with position update and removal.
 */
using UnityEngine;

namespace Rambo.GlobalMap
{
	public interface IGlobalItemPopup
	{
		void Init(Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor);

		void Destroy();

		void UpdatePosition();
	}
}
