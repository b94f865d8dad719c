using System;
using Rambo.Models;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	/// <summary>
	/// Popup over a world map cell that can be bought: its price and the button that confirms the
	/// purchase.
	/// </summary>
	public class CellPopup : GlobalItemPopupBase
	{
		[SerializeField]
		private Text _priceText;

		private Action _onBuy;

		public void Init(PlayerResources price, Action onBuy)
		{
			_onBuy = onBuy;
			// As on the cell price, only the "bucks" resource is shown.
			_priceText.text = Formatter.SplitNumber((long) price.GetResource("bucks"));
		}

		public void OnBuyClicked()
		{
			if (_onBuy != null)
			{
				_onBuy();
			}
		}
	}
}
