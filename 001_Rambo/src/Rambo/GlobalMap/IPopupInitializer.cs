/*
 * Builds global map popups. Create makes the popup GameObject under a parent, and Init takes the
 * anchors and a map from button type to UnityAction, returning an IGlobalItemPopup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
	public interface IPopupInitializer
	{

		GameObject Create(Transform parent);

		IGlobalItemPopup Init(Vector3 followPoint, Vector3 topGuiAnchor, Vector3 bottomGuiAnchor, Dictionary<Rambo.Views.Behaviours.CanvasButtonType, UnityAction> entries);
	}
}
