/*
 * Adds a material icon to the enemy-cell popup. Init hides the Image when the item reports no icon
 * id; otherwise it requests the sprite from ResourceStorage and assigns it in the load callback.
 * Destroy releases that resource before the base teardown.
 */
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.GlobalMap;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.GlobalItemPopups
{
	/// <summary>
	/// Popup of an equipment cell: the enemy cell popup plus the icon of the material the cell
	/// gives.
	/// </summary>
	public class EquipGlobalItemPopup : GlobalItemPopup
	{
		[SerializeField]
		private Image _materialIcon;

		private IResource<Sprite> _materialSprite;

		public override void Init(GlobalMapItem item, DataCenter dataCenter, Dictionary<CanvasButtonType, UnityAction> callbacks)
		{
			base.Init(item, dataCenter, callbacks);

			var iconId = item.GetMaterialIcon();
			// A null or empty id hides the icon and loads nothing, leaving _materialSprite as it
			// was.
			_materialIcon.gameObject.SetActive(!string.IsNullOrEmpty(iconId));
			if (!string.IsNullOrEmpty(iconId))
			{
				_materialSprite = ResourceStorage.Instance.Get<Sprite>(iconId);
				// The sprite is assigned in the callback, which may run after Init has returned.
				_materialSprite.GetAsset(sprite => _materialIcon.sprite = sprite);
			}
		}

		public override void Destroy()
		{
			if (_materialSprite != null)
			{
				_materialSprite.Dispose();
				_materialSprite = null;
			}
			base.Destroy();
		}
	}
}
