/*
 * Subscribes to the handler's events, then Refresh hides every optional part and calls the
 * handler's Init. That call fires LevelSet, Disable, PriceSet or LoadIcon to switch on the parts
 * that apply. The handler's Initialize event reruns Refresh, so the handler can redraw the cell at
 * any time. Sprites are held as IResource and released on each reload and on destroy.
 */
using System;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Gui.Controllers.Elements.Upgrade;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	/// <summary>
	/// One cell of the research grid: the item's name, level and icon, and either its upgrade
	/// price or the reason it can't be upgraded. The handler says what to show; the info and
	/// upgrade buttons pass the handler's entry on.
	/// </summary>
	public class ResearchElement : MonoBehaviour
	{
		[SerializeField] private Text _name;
		[SerializeField] private Text _level;
		[SerializeField] private Image _icon;
		[SerializeField] private Image _back;
		[SerializeField] private GameObject _priceBlock;
		[SerializeField] private Text _price;
		[SerializeField] private Text _disabledText;
		[SerializeField] private Button _upgradeButton;

		private ResearchItemHandler _handler;
		private IResource<Sprite> _iconResource;
		private IResource<Sprite> _backResource;

		public event Action<InfoDialogEntry> InfoClicked;
		public event Action<InfoDialogEntry> UpgradeClicked;

		public void Init(ResearchItemHandler handler)
		{
			_handler = handler;
			_handler.LevelSet += OnLevelSet;
			_handler.Disable += OnDisabled;
			_handler.LoadIcon += OnLoadIcon;
			_handler.PriceSet += OnPriceSet;
			// These subscriptions must come before Refresh, so the callbacks fired during
			// _handler.Init reach this element.
			_handler.Initialize += Refresh;
			Refresh();
		}

		/// <summary>
		/// Clears what the handler set before and has it set everything again.
		/// </summary>
		private void Refresh()
		{
			_name.text = Locale.TryGet(_handler.Entry.Name);
			_level.gameObject.SetActive(false);
			_priceBlock.SetActive(false);
			_disabledText.gameObject.SetActive(false);
			// The button stays disabled unless OnPriceSet runs. A later Disable turns it off
			// again.
			_upgradeButton.interactable = false;
			_handler.Init();
		}

		private void OnLevelSet(int level)
		{
			_level.gameObject.SetActive(true);
			_level.text = Locale.TryGet("formated_level", level);
		}

		private void OnDisabled(string message)
		{
			_disabledText.gameObject.SetActive(true);
			_disabledText.text = message;
			_upgradeButton.interactable = false;
		}

		private void OnPriceSet(PlayerResources price, bool isEnough)
		{
			_priceBlock.SetActive(true);
			// Only the first resource of the price is shown, and the loop breaks after one. An
			// empty price shows the block but leaves the previous _price text.
			foreach (var resource in price.GetData().Keys)
			{
				_price.text = Formatter.SplitNumber(price.GetResource(resource));
				break;
			}
			_upgradeButton.interactable = true;
		}

		private void OnLoadIcon(string icon, string back)
		{
			// Releases the previous sprites first, so repeated LoadIcon calls don't keep old
			// resources alive.
			DisposeResources();
			_iconResource = LoadSprite(icon, _icon);
			_backResource = LoadSprite(back, _back);
		}

		private static IResource<Sprite> LoadSprite(string id, Image image)
		{
			// An empty id leaves the Image's current sprite in place and stores a null resource.
			if (string.IsNullOrEmpty(id))
			{
				return null;
			}
			var resource = ResourceStorage.Instance.Get<Sprite>(id);
			if (resource != null)
			{
				// The assignment happens in the callback, possibly after this method returns.
				resource.GetAsset(sprite => image.sprite = sprite);
			}
			return resource;
		}

		public void OnInfoClick()
		{
			if (InfoClicked != null)
			{
				InfoClicked(_handler.Entry);
			}
		}

		public void OnUpgradeClick()
		{
			if (UpgradeClicked != null)
			{
				UpgradeClicked(_handler.Entry);
			}
		}

		private void DisposeResources()
		{
			if (_iconResource != null)
			{
				_iconResource.Dispose();
				_iconResource = null;
			}
			if (_backResource != null)
			{
				_backResource.Dispose();
				_backResource = null;
			}
		}

		private void OnDestroy()
		{
			DisposeResources();
			if (_handler != null)
			{
				_handler.Initialize -= Refresh;
				_handler.PriceSet -= OnPriceSet;
				// The element disposes the handler here, so the handler it was given in Init
				// belongs to it from then on.
				_handler.Dispose();
				_handler = null;
			}
		}
	}
}
