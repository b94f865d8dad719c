/*
 * Popup for the clan base cell that shows a title, an optional description, and only the buttons
 * for which a callback was supplied. The three click handlers, which are wired to buttons, map to
 * Repair, Clan and GoHome and call the matching callback. Clicks do nothing until Init has stored
 * the callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Canvases;
using Rambo.Views.Behaviours;
using Elravan.Locale;

namespace Rambo.GlobalMap
{
	public class ClanBaseMapItemPopup : GlobalItemPopupBase
	{
		[SerializeField]
		private Text _title;
		[SerializeField]
		private Text _description;
		
		public void Init(GlobalMapItem item, string description, Dictionary<CanvasButtonType, UnityAction> callbacks)
		{
			_title.text = item.Name;
			if (!string.IsNullOrEmpty(description))
			{
				_description.text = description;
			}
			// When the description is null or empty it is hidden, and any earlier text is left in
			// place behind it.
			_description.gameObject.SetActive(!string.IsNullOrEmpty(description));
			_callbacks = callbacks;
			foreach (var entry in _buttons)
			{
				// A button is shown only when its type is a key in the callbacks. An empty
				// dictionary hides every button.
				var enabled = _callbacks.ContainsKey(entry.ButtonType);
				entry.Button.gameObject.SetActive(enabled);
			}
		}

		public void OnGoToRepairDockClicked()
		{
			OnButtonClicked(CanvasButtonType.Repair);
		}
		
		public void OnGoToJoinClanClicked()
		{
			OnButtonClicked(CanvasButtonType.Clan);
		}

		public void OnGoToCarrierClicked()
		{
			OnButtonClicked(CanvasButtonType.GoHome);
		}

		private void OnButtonClicked(CanvasButtonType type)
		{
			// A click before Init, or for a type with no callback, is ignored.
			if (_callbacks != null && _callbacks.ContainsKey(type))
			{
				_callbacks[type]();
			}
		}
	}
}
