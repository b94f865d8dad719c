/*
 * Fills the clan base popup after the popup object has been created. It picks one action from the
 * player's own data: repair when the dock is absent or at level -1, join a clan when clanId is
 * empty, and otherwise go home to the carrier. Only that action's callback is passed on, so the
 * popup shows at most one button. The first two cases also get a localized hint.
 */
using System;
using System.Collections.Generic;

using Elravan.Locale;

using Rambo.Utils;
using Rambo.Views;
using Rambo.Gui.Controllers.Elements;
using Rambo.Views.Behaviours;

using UnityEngine;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
	public class ClanBaseMapItemPopupInitializer : GlobalMapItemPopupInitializerBase
	{
		public ClanBaseMapItemPopupInitializer(GlobalMapItem item, DataCenter dataCenter, Vector2 canvasSize) : base(item, dataCenter, canvasSize)
		{
		}
		
		protected override string PrefabId 
		{ 
			get
			{
				return "Gui/GlobalMap/ClanBaseItemPopup";
			}
		}

		public override IGlobalItemPopup Init(Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor, Dictionary<CanvasButtonType, UnityAction> entries)
		{
			if (_popupObject == null)
			{
				throw new Exception("Create popup object first");
			}

			var component = _popupObject.GetComponent<ClanBaseMapItemPopup>();
			component.Init(followPoint, topAnchor, bottomAnchor);
			string text = null; 
			var actionButton = CanvasButtonType.GoHome;
			// The checks run in order, so a missing dock takes priority over a missing clan. For
			// example, levels without a "dock" key give Repair and the restore hint even when
			// clanId is also empty.
			if (!_dataCenter.Data.self.levels.ContainsKey("dock") || _dataCenter.Data.self.levels["dock"] == -1) {
				text = "clans_carrier_restore_dock";
				actionButton = CanvasButtonType.Repair;
			}
			else 
			if (string.IsNullOrEmpty(_dataCenter.Data.self.clanId))
			{
				text = "clans_carrier_need_to_join";
				actionButton = CanvasButtonType.Clan;
			}
			component.Init(_item, Locale.TryGet(text), GetSubentries(entries, actionButton));
			return component;
		}

		/// <summary>
		/// Copies at most one entry. A null map, or one missing the chosen type, gives an empty
		/// dictionary and therefore no buttons.
		/// </summary>
		private Dictionary<CanvasButtonType, UnityAction> GetSubentries(Dictionary<CanvasButtonType, UnityAction> entries, CanvasButtonType type)
		{
			var result = new Dictionary<CanvasButtonType, UnityAction>();
			if (entries != null && entries.ContainsKey(type))
			{
				result.Add(type, entries[type]);
			}
			return result;
		}

	}
}
