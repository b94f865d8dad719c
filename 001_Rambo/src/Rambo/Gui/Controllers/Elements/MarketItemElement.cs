using System;
using Elravan.Locale;
using Rambo.Models;
using Rambo.Utils;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	/// <summary>
	/// A building in a shop tab: its name, how many stand out of the limit, and its build cost.
	/// A click passes the element on; the screen decides whether it can be bought.
	/// </summary>
	public class MarketItemElement : MarketElementBase
	{
		[SerializeField] private Text _name;
		[SerializeField] private Text _count;
		[SerializeField] private Text _price;
		[SerializeField] private Image _priceIcon;
		[SerializeField] private Button _button;

		private MarketType _marketType;

		public event Action<MarketItemElement> Clicked;

		public string DefId { get; private set; }
		public MapItemDef Def { get; private set; }
		public int Count { get; private set; }
		public int Limit { get; private set; }

		public bool LimitReached { get { return Count >= Limit; } }

		public void Init(GuiManager guiManager, MarketType marketType, string defId, MapItemDef def, int count, int limit)
		{
			Init(guiManager);
			_marketType = marketType;
			DefId = defId;
			Def = def;
			Count = count;
			Limit = limit;
			name = def.name;

			_name.text = Locale.TryGet(def.name);
			_count.text = count + "/" + limit;

			var cost = PlayerResources.Create(def.buildCost);
			foreach (var resource in def.buildCost.Keys)
			{
				_price.text = Formatter.SplitNumber(cost.GetResource(resource));
				_priceIcon.sprite = _icons.GetSprite(resource);
				break;
			}

			_button.onClick.AddListener(OnClick);
			UpdateContent();
		}

		protected override string GetMarketManagerName()
		{
			return Def.name;
		}

		protected override MarketType GetMarketManagerType()
		{
			return _marketType;
		}

		private void OnClick()
		{
			if (Clicked != null)
			{
				Clicked(this);
			}
		}
	}
}
