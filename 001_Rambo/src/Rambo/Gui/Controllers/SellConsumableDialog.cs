/*
 * Lets the player pick how many of one owned consumable to sell, then sends the sale. Init reads
 * the definition and the owned count, then sets Value. The Value setter clamps to 0.._total and
 * refreshes the amount text, the total price, the step buttons and the sell button's look. A click
 * steps Value once, and holding a step button repeats the step through a chain of coroutines.
 * Selling sends the command, raises Sold and closes the dialog. OnDestroy releases the icon
 * resource and the listeners.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;

using lanvetor.rambo.defData;

using Rambo.Gui;
using Rambo.Utils.GuiEffect;
using Rambo.Models;
using lanvetor.rambo.gameData;

using System.Linq;
using Elravan.Social;
using Rambo.Gui.Data;
using Rambo.Gui.Controllers.Elements;
using Rambo.Social.SocialButtonClickHandlers;

namespace Rambo.Gui.Controllers
{
	public class SellConsumableDialog : GuiController
	{
		/// <summary>
		/// Seconds of holding before steps start repeating; after that each repeat waits 0.05 s.
		/// </summary>
		private const float _holdingButtonDelay = 0.4f;
		private const string _amountFormat = "{0}/{1}";

		[SerializeField]
		private Text _title = null;	
		[SerializeField]
		private Text _name = null;
		[SerializeField]
		private Image _icon = null;
		[SerializeField]
		private Text _cost = null;
		[SerializeField]
		private Text _buttonCost = null;
		[SerializeField]
		private Text _amount = null;
		[SerializeField]
		private Button _incButton = null;
		[SerializeField]
		private Button _decButton = null;
		[SerializeField]
		private Button _sellButton = null;

		private int _value = 0;
		private int _total = 0;
		private IResource<Sprite> _resource;
		private string _consumableId;
		private int _costForOne;

		private event Action _onSold;
		public event Action Sold
		{
			add { _onSold += value; }
			remove { _onSold -= value; }
		}

		public void Init(string consumableId)
		{
			_consumableId = consumableId;       
			var def = _logic.Defs.heroBoostConsumables[consumableId];

			_name.text = Locale.TryGet(def.name).ToUpper();
			// Only the first sellCost entry is used as the unit price.
			_costForOne = def.sellCost.First().Value;
			_cost.text = _costForOne.ToString();

			_resource = ResourceStorage.Instance.Get<Sprite>(def.icon);
			_resource.GetAsset((sprite) =>
			{
				_icon.sprite = sprite;
				_icon.SetNativeSize();
			});

			_total = _logic.Data.self.heroBoostConsumables[consumableId];
			// The dialog opens with every owned item selected.
			Value = _total;
		}


		public void OnSellClicked()
		{
			if (Value > 0)
			{
				_logic.Commands.SellBoostConsumables(_consumableId, Value);

				if (_onSold != null)
					_onSold();

				Close();
			}
		}

		/// <summary>
		/// Stopping coroutines cancels any hold repeat started by OnChangeValuePointerDown before
		/// this click applies its own single step.
		/// </summary>
		public void OnChangeValueClicked(int delta)
		{
			StopAllCoroutines();
			Value += delta;
		}

		private int Value
		{
			get { return _value; }
			set
			{
				// Example: with _total 5, setting 7 stores 5 and disables the increase button;
				// setting -1 stores 0, disables the decrease button and desaturates the sell
				// button.
				_value = Mathf.Clamp(value, 0, _total);
				_decButton.interactable = _value > 0;
				_incButton.interactable = _value < _total;

				if (_amount != null)
					_amount.text = string.Format(_amountFormat, _value, _total);

				// For example, 3 selected at 25 each shows 75.
				_buttonCost.text = (_value * _costForOne).ToString();

				if (_value > 0)
					GuiEffect.Reset(_sellButton.gameObject);
				else
					GuiEffect.Desaturate(_sellButton.gameObject, false);
			}
		}

		public void OnChangeValuePointerDown(int delta)
		{
			StartCoroutine(OnPressing(delta, _holdingButtonDelay));
		}

		private IEnumerator OnPressing(int delta, float delay)
		{
			yield return new WaitForSeconds(delay);
			Value += delta;

			// The chain stops at either bound because any further step would be clamped to no
			// effect.
			if (Value <= 0 || Value >= _total)
				StopAllCoroutines();
			else
				StartCoroutine(OnPressing(delta, 0.05f));
		}

		/// <summary>
		/// Disposing the icon resource and clearing _onSold drops the references this dialog holds.
		/// </summary>
		protected void OnDestroy()
		{
			if (_resource != null)
			{
				_resource.Dispose();
				_resource = null;
			}

			StopAllCoroutines();
			_onSold = null;
		}
	}
}
