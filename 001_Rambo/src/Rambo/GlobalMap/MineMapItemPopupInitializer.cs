/*
 * Lets the base initializer create the popup from this prefab path, then configures the
 * MineGlobalItemPopup component on the created object. The component gets its follow point and
 * anchors first, then the map item, the data center and the button callbacks.
 */
using System;
using System.Collections.Generic;

using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Elements.GlobalItemPopups;
using Rambo.Views.Behaviours;

using UnityEngine;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
	/// <summary>
	/// Builds a mine's popup from the "Gui/GlobalMap/MineGlobalItemPopup" prefab.
	/// CreateObject must be called first.
	/// </summary>
	public class MineMapItemPopupInitializer : GlobalMapItemPopupInitializerBase
	{
		public MineMapItemPopupInitializer(GlobalMapItem item, DataCenter dataCenter, Vector2 canvasSize) : base(item, dataCenter, canvasSize)
		{
		}

		protected override string PrefabId
		{
			get
			{
				return "Gui/GlobalMap/MineGlobalItemPopup";
			}
		}

		public override IGlobalItemPopup Init(Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor, Dictionary<CanvasButtonType, UnityAction> entries)
		{
			if (_popupObject == null)
			{
				// Throws instead of returning null, because there is no component to configure
				// until the base has created _popupObject.
				throw new Exception("Create popup object first");
			}

			var component = _popupObject.GetComponent<MineGlobalItemPopup>();
			// Two component Init overloads run in this order: placement first, then the content
			// and callbacks.
			component.Init(followPoint, topAnchor, bottomAnchor);
			component.Init(_item, _dataCenter, entries);
			return component;
		}
	}
}
