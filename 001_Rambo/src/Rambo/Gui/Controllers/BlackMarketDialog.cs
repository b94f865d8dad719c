/*
 * Displays the black market: the player's two reputation values with their limits, the list of
 * lots, the force-refresh price and a countdown to the automatic refresh. Init subscribes to
 * player data events. It then either requests a refresh, when the state is missing, outdated or
 * obsolete, or renders the current state directly. An item click checks sold-out status and
 * reputation costs and confirms with a dialog. It then runs resource spending before sending the
 * buy command and opening a chest if the lot has one. Dispose removes the subscriptions, tick
 * event and coroutines that Init and the state handler set up.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using elravan.clientapi;
using lanvetor.rambo.defData;
using Rambo.Models;
using lanvetor.rambo.gameData;
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Utils;
using Rambo.Gui.Controllers.Elements.Tooltips;
using Rambo.Fx.Chest;
using Elravan.Common;

namespace Rambo.Gui.Controllers {
	public class BlackMarketDialog : GuiController {


		#region Variables

		[SerializeField] private Button _refreshButton;
		[SerializeField] private UnityEngine.UI.Text _refreshCost;
		[SerializeField] private UnityEngine.UI.Text _force;
		[SerializeField] private UnityEngine.UI.Text _loyality;
		[SerializeField] private UnityEngine.UI.Text _refreshTime;
		[SerializeField] private BlackMarketElement _itemPrefab;
		[SerializeField] private RectTransform _itemsContainer;

		private ITickEvent _tickEvent;
		private List<BlackMarketElement> _items = new List<BlackMarketElement> ();
		private Dictionary<string, UnityEngine.UI.Text> _reputations;

		#endregion

		#region GuiController implementation

		public void Init() {
			// OnReputationChanged loops over these keys, so this map must exist before the next
			// line runs.
			_reputations = new Dictionary<string, UnityEngine.UI.Text> () { { "force", _force }, { "loyality", _loyality } };

			OnReputationChanged(_logic.Data.self.reputation);
			_logic.Data.self.reputationChanged += OnReputationChanged;
			_logic.Data.self.blackMarketStateChanged += OnBlackMarketStateChanged;

			var state = _logic.Data.self.blackMarketState;
			// In this case nothing is drawn yet; the blackMarketStateChanged handler subscribed
			// above renders whatever state arrives.
			if(state == null || state.IsOutdated(_logic.TimeProvider.GetTime()) || state.IsObsolete(_logic.Defs)) {
				_logic.Commands.RefreshBlackMarket(false);
			}
			else {
				OnBlackMarketStateChanged(state);
			}
		}

		#endregion

		#region Private

		/// <summary>
		/// Shows the current value, or 0 when the type is absent. The tooltip maximum is the
		/// headquarters level limit plus the black market level limit. Example: a headquarters
		/// limit of 500 plus a market limit of 300 gives 800; with no market on the map only 500 is
		/// used and an error is logged.
		/// </summary>
		private void SetReputationValue(string reputationType, UnityEngine.UI.Text _field) {
			var currentValue = 0;
			if (_logic.Data.self.reputation != null)
				_logic.Data.self.reputation.TryGetValue (reputationType, out currentValue);
			
			_field.text = Formatter.SplitNumber (currentValue);

			var maxValue = 0;

			var headquarters = (HeadquartersModel)_dataCenter.MapModel.HeadquartersModel;
			var levelDef = (HeadquartersLevelDef)headquarters.LevelDef;
			var limitCount = 0;
			levelDef.reputationLimits.TryGetValue (reputationType, out limitCount);
			maxValue += limitCount;
				
			var blackMarket = _dataCenter.MapModel.GetMapItems<BlackMarketModel> ().FirstOrDefault();
			if (blackMarket != null) {
				blackMarket.LevelDef.reputationLimits.TryGetValue (reputationType, out limitCount);
				maxValue += limitCount;
			} else {
				UnityEngine.Debug.LogError ("No black market on the map o_O!");
			}

			// The handler captures maxValue as computed in this call and fills the tooltip
			// whenever it is created.
			_field.GetComponentInParent<ButtonHelpTooltip> ().OnTooltipCreated += (HelpTooltip tooltip) => {
				var reputationTooltip = tooltip.GetTooltipBehaviour<ReputationTooltip> ();
				reputationTooltip.Init (Locale.TryGet (reputationType + "_points"), maxValue, Locale.TryGet (reputationType + "_blackmarket_desc"));
			};
		}

		public void OnForceRefreshClicked() {
			var refreshCosts = _logic.Defs.blackMarketSettings.forceRefreshCosts;
			// The refresh count is clamped to the last entry, so later refreshes keep the last
			// price. Example: costs [10, 20, 50] after 5 refreshes give index min(5, 2) = 2, which
			// costs 50.
			var refreshNumber = System.Math.Min (_logic.Data.self.blackMarketState.refreshNumber, refreshCosts.Length - 1);
			var cost = refreshCosts [refreshNumber];
			var resources = PlayerResources.Create (new Dictionary<string, int> { {"real", cost} });

			var dialog = _guiManager.Show<SimpleDialog> (Elravan.Gui.DisplayMode.Popup);
			dialog.InitOkDialog ("blackmarket_title", "blackmarket_force_refresh_confirm", cost.ToString());
			dialog.InitCostCheck (resources);
			// Only confirming sends the forced refresh; the cost check above runs on the
			// real-currency amount.
			dialog.OnOkCallback += delegate {
				_logic.Commands.RefreshBlackMarket (true);
			};
			dialog.OnCloseCallback += delegate {
				dialog = null;
			};
		}

		private void OnBlackMarketStateChanged(BlackMarketState state) {
			// With items present, per-item changes are tracked and the list is drawn. Otherwise
			// the list waits until the items dictionary is assigned.
			if (state.items != null) {
				_logic.Data.self.blackMarketState.items.ItemChanged += OnItemChanged;
				OnItemsChanged (state.items);
			} else {
				_logic.Data.self.blackMarketState.itemsChanged += OnItemsChanged;
			}

			DisposeTickEvent ();
			// The previous tick is disposed first, so only one automatic refresh is pending, at
			// the new autoRefreshTime.
			_tickEvent = _logic.MapTicks.AddAt (state.autoRefreshTime, OnAutoRefreshTime);

			_refreshButton.gameObject.SetActive (true);

			var refreshCosts = _logic.Defs.blackMarketSettings.forceRefreshCosts;
			var refreshNumber = System.Math.Min (state.refreshNumber, refreshCosts.Length - 1);
			_refreshCost.text = refreshCosts [refreshNumber].ToString();
			// Stopping here prevents a second countdown loop when the state changes again.
			StopAllCoroutines ();
			StartCoroutine (UpdateRefreshTime(0f));
		}

		/// <summary>
		/// Updates the remaining-time text right away, then every half second, by chaining a new
		/// coroutine. It reads the current state each time, not the state that started it.
		/// </summary>
		private IEnumerator UpdateRefreshTime(float delay) {
			yield return new WaitForSeconds (delay);

			_refreshTime.text = Converter.MsToFormatedString (_logic.Data.self.blackMarketState.autoRefreshTime - _logic.TimeProvider.GetTime());
			StartCoroutine (UpdateRefreshTime (0.5f));
		}

		/// <summary>
		/// A null dictionary shows 0 for every displayed reputation.
		/// </summary>
		private void OnReputationChanged(Dictionary<string, int> reputation) {
			if (reputation != null) {
				_logic.Data.self.reputation.ItemChanged += OnReputationItemChanged;
			}

			foreach (var rep in _reputations.Keys) {
				OnReputationItemChanged (rep, reputation == null || !reputation.ContainsKey (rep) ? 0 : reputation [rep]);
			}
		}

		/// <summary>
		/// The value is ignored because SetReputationValue reads the current data again.
		/// </summary>
		private void OnReputationItemChanged(string type, int? value) {
			SetReputationValue (type, type == "force" ? _force : _loyality);
		}

		private void OnAutoRefreshTime() {
			_logic.Commands.RefreshBlackMarket(false);
		}

		/// <summary>
		/// A null count shows as 0; ids with no element are ignored.
		/// </summary>
		private void OnItemChanged(string id, int? count) {
			var item = _items.FirstOrDefault (i => i.Id == id);
			if (item != null) {
				item.Refresh (count.HasValue ? count.Value : 0);
			}
		}

		/// <summary>
		/// Rebuilds the whole list. Removing the handler before adding it keeps repeated rebuilds
		/// from stacking subscriptions on the same dictionary.
		/// </summary>
		private void OnItemsChanged(Dictionary<string, int> items) {
			_itemsContainer.RemoveAllChildren (p => true);
			_items.Clear ();

			var stateItems = _logic.Data.self.blackMarketState.items;
			if (stateItems != null) {
				stateItems.ItemChanged -= OnItemChanged;
				stateItems.ItemChanged += OnItemChanged;
			}

			foreach (var item in items) {
				var itemPrefab = _itemPrefab.gameObject.InstantiateInParent<BlackMarketElement>(_itemsContainer, false);
				itemPrefab.Init (_logic, item.Key, item.Value);
				itemPrefab.Clicked += OnItemClicked;
				itemPrefab.HeroInfoClicked += OnHeroInfoClicked;
				_items.Add (itemPrefab);
			}
		}

		private void OnHeroInfoClicked(string heroDefId) {
			_guiManager.Show<InfoHeroDialog>(Elravan.Gui.DisplayMode.Popup).Init(heroDefId, null);
		}

		private void OnItemClicked(string id, bool isSoldOut) {
			if (isSoldOut) {
				_guiManager.ShowAlert (Locale.TryGet ("blackmarket_item_sold_out"));
			}
			else {
				// Any required reputation that is missing or below its cost stops the purchase.
				// Example: a cost of force 100 with 80 held shows the alert.
				foreach (var rep in _logic.Defs.blackMarketLots[id].reputationCost) {
					if (_logic.Data.self.reputation == null || !_logic.Data.self.reputation.ContainsKey (rep.Key) || _logic.Data.self.reputation [rep.Key] < rep.Value) {
						_guiManager.ShowAlert (Locale.TryGet ("not_enough_reputation_for_purchasing"));
						return;
					}
				}
					
				var lotName = DefTools.GetBlackMarketLotName (_logic.Defs.blackMarketLots [id], _logic.Defs);
				var dialog = _guiManager.Show<SimpleDialog> (Elravan.Gui.DisplayMode.Popup);
				dialog.InitYesNoDialog ("blackmarket_title", Locale.TryGet ("blackmarket_purchase_confirm", Locale.TryGet(lotName)), "yes_button", "no_button");
				dialog.OnYesCallback += delegate {
					if (_logic.Defs.blackMarketLots[id].resourcesCost != null) {
						var resources = PlayerResources.Create (_logic.Defs.blackMarketLots[id].resourcesCost);
						// When resources are not enough, the purchase is sent with spendReal set
						// to true.
						ResourceSpendTool.Process (resources, _guiManager, _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.PlayerModel.Resources, delegate(bool enough, bool popup) {
							BuyMlackMarketItem(id, !enough);
						});
					}
					else {
						// Lots without a resource cost are bought without spending real currency.
						BuyMlackMarketItem(id, false);
					}
				};
			}
		}

		/// <summary>
		/// Checks again at purchase time, because the confirmation may outlive the state. The lot
		/// is unavailable once the current time passes autoRefreshTime or its id has left the
		/// items. The command always buys a quantity of one.
		/// </summary>
		private void BuyMlackMarketItem(string id, bool spendReal) {
			if (_logic.TimeProvider.GetTime() > _logic.Data.self.blackMarketState.autoRefreshTime ||
				!_logic.Data.self.blackMarketState.items.ContainsKey(id)) {
				_guiManager.Show<SimpleDialog> (Elravan.Gui.DisplayMode.Popup).InitOkDialog ("blackmarket_title", "blackmarket_lot_notavailable", "ok_button");
				return;
			}

			_logic.Commands.BuyBlackMarketItem (id, 1, spendReal);

			if (_logic.Defs.blackMarketLots [id].id.chest != null) {
				var chestDefId = _logic.Defs.blackMarketLots [id].id.chest;
				var chestManager = new OpenChestManager (_logic, _guiManager, _dataCenter);
				chestManager.OpenChest (chestDefId);
			}
		}

		/// <summary>
		/// Coroutines and the tick are stopped first, so no countdown or automatic refresh runs
		/// after disposal. State handlers are removed only when the state exists.
		/// </summary>
		public override void Dispose () {
			StopAllCoroutines ();
			DisposeTickEvent ();
			if (_logic.Data.self.blackMarketState != null) {
				_logic.Data.self.blackMarketState.itemsChanged -= OnItemsChanged;
				if (_logic.Data.self.blackMarketState.items != null)
					_logic.Data.self.blackMarketState.items.ItemChanged -= OnItemChanged;
			}
			if (_logic.Data.self.reputation != null) {
				_logic.Data.self.reputation.ItemChanged -= OnReputationItemChanged;
			}
			_logic.Data.self.reputationChanged -= OnReputationChanged;
			_logic.Data.self.blackMarketStateChanged -= OnBlackMarketStateChanged;
			base.Dispose ();
		}

		private void DisposeTickEvent() {
			if (_tickEvent != null) {
				_tickEvent.Dispose ();
				_tickEvent = null;
			}
		}

		#endregion
	}
}
