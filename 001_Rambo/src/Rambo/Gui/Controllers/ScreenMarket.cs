using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	/// <summary>
	/// The shop: one tab per market type, whose items are laid out left to right in a scrolled
	/// row. The building tabs list the buildable map items of their type; buying one closes the
	/// shop and starts its placement on the map.
	/// </summary>
	public class ScreenMarket : GuiController
	{
		private const float _firstItemOffset = 25f;
		private const float _itemSpacing = 5f;

		[SerializeField]
		protected DialogTabsManager _tabsManager;
		[SerializeField]
		protected RectTransform _itemsParent;
		[SerializeField]
		protected ScrollRect _scroll;
		[SerializeField]
		protected Text _tabLabel;
		[SerializeField]
		protected MarketItemElement _marketItemPrefab;

		protected readonly List<MarketElementBase> _marketElements = new List<MarketElementBase>();
		protected MarketType _curTabType = MarketType.None;

		private bool _showElementsAnimation = true;
		private Vector2? _itemsParentSize;

		public event Action CloseCallback;

		/// <summary>
		/// The main screen's market manager (viewed and new marks); null when there is no main
		/// screen.
		/// </summary>
		protected MarketManager MarketManager { get; private set; }

		public virtual void Init(MarketType tabType, bool showElementsAnimation = true)
		{
			_showElementsAnimation = showElementsAnimation;
			MarketManager = null;
			_guiManager.TryGet<ScreenMain>(screen => MarketManager = screen.MarketManager);

			int index = Array.FindIndex(_tabsManager.Tabs, tab => tab.Id == tabType.ToString());
			_tabsManager.Init(index >= 0 ? index : 0);
		}

		/// <summary>
		/// Opens the tab, then shows the item named itemId (see ShowItem).
		/// </summary>
		public void Init(MarketType tabType, string itemId, bool showElementsAnimation = true, bool click = false)
		{
			Init(tabType, showElementsAnimation);
			ShowItem(itemId, showElementsAnimation, click);
		}

		/// <summary>
		/// The tab named by a MarketType name, as the tutorial gives it.
		/// </summary>
		public void Init(string tabType)
		{
			Init(MarketManager.GetType(tabType));
		}

		/// <summary>
		/// Scrolls the row to the first item whose name contains itemId (or whose building type is
		/// itemId) and, with click, presses it as the player would. An item not on the tab is
		/// ignored.
		/// </summary>
		public void ShowItem(string itemId, bool animated, bool click)
		{
			var element = _marketElements.FirstOrDefault(e => e.name.Contains(itemId)
				|| (e is MarketItemElement && ((MarketItemElement)e).Def.type == itemId));
			if (element == null)
			{
				return;
			}

			if (_scroll != null)
			{
				_scroll.StopMovement();
			}
			var position = _itemsParent.anchoredPosition;
			_itemsParent.anchoredPosition = new Vector2(_firstItemOffset - element.transform.localPosition.x + ((RectTransform)element.transform).rect.width / 2, position.y);

			if (click)
			{
				var button = element.GetComponentInChildren<Button>();
				if (button != null)
				{
					button.onClick.Invoke();
				}
			}
		}

		public void SetScrollLock(bool isLock)
		{
			_scroll.enabled = !isLock;
		}

		protected virtual void SetTab(MarketType type)
		{
			_curTabType = type;
		}

		/// <summary>
		/// The tabs' handlers call this: it clears the row and fills it again with itemsIniter.
		/// </summary>
		protected void OnTabSelected(MarketType type, Action itemsIniter)
		{
			SetTab(type);
			ResetItems();
			InitMarketItems(itemsIniter);
		}

		protected virtual void InitMarketItems(Action itemsIniter)
		{
			itemsIniter();

			if (!_showElementsAnimation)
			{
				foreach (var element in _marketElements)
				{
					element.ResetAnimationState();
				}
				return;
			}

			foreach (var element in _marketElements)
			{
				element.PrepareToShowAnimation();
			}
			PlayShowAnimation(0);
		}

		/// <summary>
		/// Each element starts its show animation when half of the previous one has played, and
		/// is fully shown from then on.
		/// </summary>
		private void PlayShowAnimation(int index)
		{
			if (index >= _marketElements.Count)
			{
				return;
			}
			var elements = _marketElements;
			var element = elements[index];
			element.PlayShowAnimation(() =>
			{
				element.ResetAnimationState();
				if (elements == _marketElements && index < elements.Count && elements[index] == element)
				{
					PlayShowAnimation(index + 1);
				}
			}, 0.5f);
		}

		protected void SetTabLabelText(string key)
		{
			_tabLabel.text = Locale.TryGet(key);
		}

		protected void ResetItems()
		{
			foreach (var element in _marketElements)
			{
				Destroy(element.gameObject);
			}
			_marketElements.Clear();

			if (_itemsParentSize == null)
			{
				_itemsParentSize = _itemsParent.sizeDelta;
			}
			_itemsParent.sizeDelta = _itemsParentSize.Value;
			_itemsParent.anchoredPosition = new Vector2(0, _itemsParent.anchoredPosition.y);
		}

		protected void UpdateItem(string name)
		{
			foreach (var element in _marketElements)
			{
				if (element.name == name)
				{
					element.UpdateContent();
				}
			}
		}

		[EventHandler]
		protected void OnEconomyClicked()
		{
			OnTabSelected(MarketType.Economy, () => InitBuildingItems(MarketType.Economy));
			SetTabLabelText("economy_market_type_label");
		}

		[EventHandler]
		protected void OnDefenseClicked()
		{
			OnTabSelected(MarketType.Defense, () => InitBuildingItems(MarketType.Defense));
			SetTabLabelText("defense_market_type_label");
		}

		[EventHandler]
		protected void OnSupportClicked()
		{
			OnTabSelected(MarketType.Support, () => InitBuildingItems(MarketType.Support));
			SetTabLabelText("support_market_type_label");
		}

		/// <summary>
		/// The buildable map items of the type, in MarketItemsComparer order.
		/// </summary>
		protected void InitBuildingItems(MarketType type)
		{
			var mapItems = _logic.Defs.mapItems;
			var ids = mapItems.Keys.Where(id => mapItems[id].canBuy && mapItems[id].marketType == type.ToString()).ToList();
			ids.Sort(new MarketItemsComparer(_dataCenter, mapItems, _dataCenter.MapModel.GetRequiredHeadquartersLevel));

			var position = _firstItemOffset;
			foreach (var id in ids)
			{
				var def = mapItems[id];
				var element = _marketItemPrefab.gameObject.InstantiateInParent<MarketItemElement>(_itemsParent.transform, false);
				element.Init(_guiManager, type, id, def, _dataCenter.MapModel.GetMapItemsCount(def.type), _dataCenter.MapModel.GetMapItemsLimit(def.type));
				element.Clicked += OnBuildingClicked;

				var rect = (RectTransform)element.transform;
				rect.localPosition = new Vector3(position + rect.sizeDelta.x / 2, 0, 0);
				position += rect.rect.width + _itemSpacing;
				_marketElements.Add(element);
			}

			_itemsParent.sizeDelta = new Vector2(_itemsParent.rect.width + position, _itemsParent.rect.height);
		}

		/// <summary>
		/// A building under its limit is placed with the buy tool (which takes the payment when
		/// the place is confirmed); at the limit the player is told the headquarters level that
		/// allows one more.
		/// </summary>
		private void OnBuildingClicked(MarketItemElement element)
		{
			if (MarketManager != null)
			{
				MarketManager.ForceDisableNew(_curTabType, element.Def.name);
			}

			if (element.LimitReached)
			{
				var level = _dataCenter.MapModel.GetRequiredHeadquartersLevel(element.Def.type, element.Limit + 1);
				_guiManager.ShowAlert(Locale.TryGet("market_item_limit_reached", level + 1));
				return;
			}

			Close();
			BuyTool.Create(element.DefId, _dataCenter, _logic, _guiManager);
		}

		public override void Close()
		{
			base.Close();
			if (CloseCallback != null)
			{
				var callback = CloseCallback;
				CloseCallback = null;
				callback();
			}
		}

		public override void Dispose()
		{
			ResetItems();
			CloseCallback = null;
			base.Dispose();
		}
	}
}
