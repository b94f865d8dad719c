/*
 * Shows one black market lot tile. Init stores the lot definition found by id and calls Refresh.
 * Refresh resolves name, icon and tooltip description for whichever of consumable, hero part or
 * chest the lot id names, loads the icon, and shows either stock with prices or a desaturated sold
 * block. Clicks leave through Clicked with the lot id and a sold-out flag, and hero-part lots
 * raise HeroInfoClicked from the info button. OnDestroy clears both events and disposes the sprite
 * resource handle.
 */
using System;
using System.Collections.Generic;
using Elravan.Resources;
using Rambo.SharedLogic;
using Rambo.Utils.GuiEffect;
using lanvetor;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui.Controllers.Elements.Tooltips;
using Locale = Elravan.Locale;

namespace Rambo.Gui.Controllers.Elements
{

	public class BlackMarketElement : MonoBehaviour
	{
		[SerializeField] private Image _back;
		[SerializeField] private Image _backIcon;
		[SerializeField] private Image _icon;
		[SerializeField] private Text _name;
		[SerializeField] private GameObject _availableBlock;
		[SerializeField] private GameObject _soldBlock;
		[SerializeField] private Text _availableValue;
		[SerializeField] private Text _forceCost;
		[SerializeField] private Text _loyalityCost;
		[SerializeField] private Text _bucksCost;
		[SerializeField] private ButtonHelpTooltip _infoButton;
		[SerializeField] private ColorsMap _colorsMap;
		
		/// <summary>
		/// Handle to the icon sprite requested in Refresh; it is disposed in OnDestroy.
		/// </summary>
		Elravan.Common.Resources.IResource<Sprite> _resource;
		private BlackMarketLotDef _lotDef;
		/// <summary>
		/// Name and description key are cached by Refresh so the tooltip can show them later.
		/// </summary>
		private string _nameValue;
		private string _desc;
		private ISharedLogic _logic;

		public event Action<string, bool> Clicked;
		public event Action<string> HeroInfoClicked;

		public string Id { get; private set; }
		
		/// <summary>
		/// Init has to run before Refresh, because Refresh reads _lotDef and _logic set here.
		/// </summary>
		public void Init(ISharedLogic logic, string lotId, int count)
		{
			Id = lotId;
			_logic = logic;
			_lotDef = _logic.Defs.blackMarketLots[lotId];

			Refresh(count);

			_infoButton.OnTooltipCreated += OnInfoClicked;
		}
		
		public void Refresh(int count)
		{
			string iconId;
			GetLotDesc(_lotDef.id, out _nameValue, out iconId, out _desc);
			
			// The back icon is only made visible, in white, for hero-part lots; other lots get the
			// transparent color.
			_backIcon.color = _lotDef.id.heroPart != null ? _colorsMap.GetColor("color_white") : _colorsMap.GetColor("color_transparent");
			
			_name.text = _nameValue.ToUpper();
			
			_resource = ResourceStorage.Instance.Get<Sprite>(iconId);
			
			if (_resource != null)
			{
				_resource.GetAsset(sprite => { _icon.sprite = sprite; });
			}
			
			SetQuantity(count);
		}

		private void SetQuantity(int count)
		{
			// A count of zero or below counts as sold out.
			var soldOut = count <= 0;
			_availableBlock.SetActive(!soldOut);
			_soldBlock.SetActive(soldOut);

			if (!soldOut)
			{
				_availableValue.text = count.ToString();
				// Force and loyality prices come from reputationCost, bucks from resourcesCost; a
				// missing key hides that price's row.
				SetReputationPrice("force", _forceCost, _lotDef.reputationCost);
				SetReputationPrice("loyality", _loyalityCost, _lotDef.reputationCost);
				SetReputationPrice("bucks", _bucksCost, _lotDef.resourcesCost);
				GuiEffect.Reset(_back.gameObject);
			}
			else
			{
				GuiEffect.Desaturate(_back.gameObject, true);
			}
		}

		/// <summary>
		/// The branches are tried in the order consumable, hero part, chest, and the first non-null
		/// id wins. An unknown id logs an error and leaves name and description empty and the icon
		/// null.
		/// </summary>
		private void GetLotDesc(BlackMarketLotDef_id id, out string name, out string icon, out string desc)
		{
			name = desc = String.Empty;
			icon = null;
			if (id.consumable != null)
			{
				if (_logic.Defs.heroBoostConsumables.ContainsKey(id.consumable))
				{
					var def = _logic.Defs.heroBoostConsumables[id.consumable];
					name = Locale.Locale.TryGet(def.name);
					icon = def.icon;
					desc = "blackmarket_consumable_desc";
				}
				else
				{
					Debug.LogError("Unknown consumable type: " + id.consumable);
				}
			}
			else if (id.heroPart != null)
			{
				if (_logic.Defs.heroes.ContainsKey(id.heroPart))
				{
					var def = _logic.Defs.heroes[id.heroPart];
					
					// The owned part count defaults to 0 when the player has no parts dictionary
					// or no entry; owning 3 of 10 parts passes 3 and 10 into the localized name
					// format.
					var playerAmount = 0;
					
					if (_logic.Data.self.heroParts != null && _logic.Data.self.heroParts.ContainsKey(id.heroPart))
						playerAmount = _logic.Data.self.heroParts[id.heroPart];
					
					name = Locale.Locale.TryGet("blackmarket_hero_part", Locale.Locale.TryGet(def.name), playerAmount, def.partCount);
					icon = def.smallIcon;

					// For hero parts the info button's Button raises HeroInfoClicked with the hero
					// id, and the ButtonHelpTooltip component itself is then destroyed.
					if (_infoButton != null)
					{
						var button = _infoButton.gameObject.GetComponent<Button>();
						button.onClick.AddListener(()=>
						{
							if (HeroInfoClicked != null)
								HeroInfoClicked(id.heroPart);
						});

						GameObject.Destroy(_infoButton);
					}
				}
				else
				{
					Debug.LogError("Unknown hero type: " + id.heroPart);
				}
			}
			else if (id.chest != null)
			{
				if (_logic.Defs.chests.ContainsKey(id.chest))
				{
					var def = _logic.Defs.chests[id.chest];
					name = Locale.Locale.TryGet(def.name);
					icon = def.icon;
					desc = "blackmarket_chest_desc";
				}
				else
				{
					Debug.LogError("Unknown chest type: " + id.chest);
				}
			}
		}

		private void SetReputationPrice(string type, Text priceField, Dictionary<string, int> cost)
		{
			if (cost == null || !cost.ContainsKey(type))
			{
				// The parent is hidden so the whole price row disappears, not just the number.
				priceField.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				priceField.text = cost[type].ToString();
			}
		}

		private void OnInfoClicked(HelpTooltip tooltip)
		{
			// The tooltip shows the name and description key cached by the last Refresh.
			tooltip.GetTooltipBehaviour<BlackMarketItemTooltip>().Init(_nameValue, _desc);
		}

		public void OnClicked()
		{
			// The second argument is true when the sold block is active, that is, when the lot is
			// sold out.
			if (Clicked != null)
				Clicked(Id, _soldBlock.activeSelf);
		}

		private void OnDestroy()
		{
			// Clearing the events drops the subscribers' delegates along with this element.
			HeroInfoClicked = null;
			Clicked = null;
			if (_resource != null)
			{
				_resource.Dispose();
				_resource = null;
			}
		}
	}
}
