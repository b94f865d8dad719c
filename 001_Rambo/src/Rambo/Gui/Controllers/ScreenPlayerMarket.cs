/*
 * Builds and runs the premium tab of the player market: a horizontal strip of premium elements
 * (free chest, chests, unique free chests, buffs, builder upgrade and in-app products), each
 * routed to a claim command, a purchase dialog or the payments service when clicked.
 * InitWithPremiumItems is passed to OnTabSelected as the item initializer, and every element is
 * placed by CreatePremiumItem, which advances one shared x position. Init shows the sale tag and
 * schedules a global tick at the sale's end; that tick hides the tag and rebuilds the tab so
 * regular prices apply again. In-app purchases subscribe to payment events on each click and
 * unsubscribe on success, on failure or in Close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Payments;
using Rambo.Ads;
using Rambo.Fx.Chest;
using Rambo.Gui.Controllers.Elements;
using lanvetor.rambo.gameData;
using Rambo.Models;
using Utils = Rambo.Utils;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Relies on fields and helpers not declared here, such as _logic, _guiManager, _dataCenter,
    /// _payments, _itemsParent, _marketElements, _curTabType and MarketManager.
    /// </summary>
    public class ScreenPlayerMarket : ScreenMarket
    {
        [SerializeField]
        protected PremiumElement _premiumItemPrefab;
        [SerializeField]
        protected GameObject _saleTag;
        [SerializeField]
        protected Text _saleTagText;
        [SerializeField]
        protected GameObject _videoOfferButton;

        /// <summary>
        /// Holds the elements made by CreatePremiumItem. They are disposed and cleared before each
        /// rebuild and in Dispose, and the same elements are also added to _marketElements.
        /// </summary>
        private readonly List<PremiumElement> _premiumItems = new List<PremiumElement>();

        /// <summary>
        /// The chest purchase dialog that is currently open, or null. It is cleared on close or OK,
        /// so TurnOffSaleTag can close a dialog whose price came from an ended sale.
        /// </summary>
        private SimpleDialog _buyChestDialog;

        /// <summary>
        /// The blocking overlay shown while an in-app purchase is pending. CloseOverlay closes it
        /// and sets it back to null.
        /// </summary>
        private BlockingOverlay _purchaseOverlay;

        /// <summary>
        /// Handle of the tick scheduled for the sale's end. Only one is kept, because it is
        /// disposed before a new one is scheduled.
        /// </summary>
        private ITickEvent _saleTick;

        public ScreenPlayerMarket()
        {
    
        }

        public override void Init(MarketType tabType, bool showElementsAnimation = true)
        {
            base.Init(tabType, showElementsAnimation);

            // Disposing the tick first keeps repeated Init calls from stacking several sale-end
            // ticks. When there is no sale, the tag is not hidden here.
            DisposeSaleTick();

            long traceTime = _logic.TimeProvider.GetTime();
            var saleDef = _logic.Queries.GetCurrentSale(traceTime);

            if (saleDef != null)
            {
                _saleTag.SetActive(true);
                // The tick fires at startTime + duration. For example, a start of 1000 and a
                // duration of 500 give a tick at 1500, which then calls TurnOffSaleTag.
                _saleTick = _logic.GlobalTicks.AddAt(saleDef.startTime + saleDef.duration, TurnOffSaleTag);
            }
        }

        public override void Dispose()
        {
            foreach (var item in _premiumItems)
            {
                item.Dispose();
            }
            _premiumItems.Clear();

            DisposeSaleTick();
            base.Dispose();
        }

        private void DisposeSaleTick()
        {
            if (_saleTick != null)
            {
                _saleTick.Dispose();
            }
            _saleTick = null;
        }

        protected override void SetTab(MarketType type)
        {
            base.SetTab(type);

            var rectTransform = _saleTag.transform as RectTransform;
            // Puts the sale tag at x 0 on the premium tab and at x -7 on the other tabs, with y
            // fixed at 16.
            rectTransform.anchoredPosition = new Vector2(type == MarketType.Premium ? 0 : -7, 16);
            foreach (var tab in _tabsManager.Tabs)
            {
                // The selected tab is left as it is. The other tabs can only be clicked while the
                // game state is IsLocation.
                if(tab.Selected) continue;

                tab.Button.interactable = GameStateManager.GameState.IsLocation;
            }

            // The video button depends on the current tab, so it is refreshed on every tab change.
            UpdateVideoOfferButton();
        }

        public override void Close()
        {
            // Drops the payment handlers in case a purchase is still pending, so they do not run
            // for a closed screen. Removing a handler that was never added has no effect on a C#
            // event.
            if (_payments != null)
            {
                _payments.PurchaseSucceeded -= OnPurchaseComplete;
                _payments.PurchaseFailed -= OnPurchaseFailed;
            }
            base.Close();
        }

        protected override void InitMarketItems(Action itemsIniter)
        {
            base.InitMarketItems(itemsIniter);

            // Without a MarketManager the items are still built, but nothing is marked as viewed
            // or saved.
            if(MarketManager == null) return;

            MarketManager.SetItemViewed(_curTabType);
            MarketManager.Save();
        }

        private void UpdateVideoOfferButton()
        {
            // The button is shown only on the premium tab when a Boat ad is available, and it is
            // always hidden while a tutorial is active.
            var enabled = AdsManager.Instance.IsAdAvailable(AdsManager.AdPlacements.Boat) && _curTabType == MarketType.Premium;
            if (_dataCenter.Tutorial != null && _dataCenter.Tutorial.IsTutorActive)
                enabled = false;

            _videoOfferButton.SetActive(enabled);
        }

        /// <summary>
        /// The video offer button opens the Boat placement's video offer above the shop, not modal:
        /// the ad it plays waits for modal windows to close.
        /// </summary>
        [EventHandler]
        protected void OnVideoOfferClicked()
        {
            _guiManager.Show<VideoOfferDialog>(DisplayMode.AddAbove);
        }

        /// <summary>
        /// Rebuilds the whole strip from scratch. The old elements are disposed first so repeated
        /// rebuilds do not pile up.
        /// </summary>
        private void InitWithPremiumItems()
        {
            foreach (var premiumItem in _premiumItems)
            {
                premiumItem.Dispose();
            }
            _premiumItems.Clear();

            // Left padding. Each CreatePremiumItem call moves this value to the right.
            var position = 25f;

            // In the IsCarrier state only in-app products are listed.
            if (!GameStateManager.GameState.IsCarrier)
            {
                var freeChestItem = CreatePremiumItem(ref position);
                // The chest id returned here is skipped in the chest loop below, so that chest is
                // not shown twice.
                var freeChestId = freeChestItem.InitFreeChestItem(_guiManager, _logic, _dataCenter);
                freeChestItem.ChestClicked += OnFreeChestItemClicked;
                freeChestItem.MainButton.TutorialName = "DailyFreeChect";

                // The list is empty when MarketManager is null. CompareChests puts limited chests
                // first, and List.Sort is unstable, so the order among equal chests is not
                // guaranteed.
                var chestIds = _logic.Defs.chests.Keys.Where(id => MarketManager != null && MarketManager.ActiveChestSelector(id)).ToList();
                chestIds.Sort(CompareChests);

                // A missing dailySession counts as 0, so only unique entries with dailySession 0
                // can unlock.
                var currentFreeSession = _logic.Data.self.dailySession ?? 0;
                var usedUniques = _logic.Data.self.freeChest != null && _logic.Data.self.freeChest.unique != null
                    ? new List<int>(_logic.Data.self.freeChest.unique.claimed)
                    : new List<int>();

                var sortedUniques = new List<KeyValuePair<int, UniqueFreeChestsDef>>(_logic.Defs.freeChestSettings.unique);
                // Sorting by dailySession in ascending order means that when several unclaimed
                // entries share a chest, the lowest requirement wins, thanks to the ContainsKey
                // guard. For example, entries A (session 2) and B (session 5) both give chest "x"
                // and the current session is 6: uniques["x"] becomes A's key, and becomes B's key
                // once A is claimed.
                sortedUniques.Sort((kvp1, kvp2) => kvp1.Value.dailySession.CompareTo(kvp2.Value.dailySession));

                // Maps a chest id to the key of the freeChestSettings.unique entry. Lookups below
                // use that key on freeChestSettings.unique.
                var uniques = new Dictionary<string, int>();
                for (var i = 0; i < sortedUniques.Count; i++)
                {
                    var key = sortedUniques[i].Key;
                    var value = sortedUniques[i].Value;

                    if (usedUniques.Contains(key))
                        continue;

                    if (currentFreeSession >= value.dailySession && !uniques.ContainsKey(value.chest))
                    {
                        uniques.Add(value.chest, key);
                    }
                }

                foreach (var chestId in chestIds)
                {
                    // Skips the chest already in the free slot, tutorial chests and free chests.
                    if (freeChestId == chestId
                        || _logic.Defs.chests[chestId].tutorial == true
                        || _logic.Defs.chests[chestId].free == true)
                    {
                        continue;
                    }

                    var chestItem = CreatePremiumItem(ref position);

                    // hiddenBy is the unique chest of the first unlocked entry whose hidesChest is
                    // this chest. This chest's slot then offers that unique chest instead.
                    string hiddenBy = null;
                    foreach (var item in uniques)
                    {
                        if (_logic.Defs.freeChestSettings.unique[item.Value].hidesChest != chestId)
                            continue;
                        hiddenBy = _logic.Defs.freeChestSettings.unique[item.Value].chest;
                        break;
                    }

                    // In this branch either hiddenBy is set or chestId is a key of uniques. Either
                    // way, the lookup uniques[hiddenBy ?? chId] in the click handler finds an
                    // entry.
                    if (uniques.ContainsKey(chestId) || hiddenBy != null)
                    {
                        var chId = chestId;
                        chestItem.InitUniqueFreeChestItem(_guiManager, _logic, _dataCenter, hiddenBy ?? chestId);
                        chestItem.ChestClicked += (pe, ch) => UniqueFreeChestItemClicked(pe, uniques[hiddenBy ?? chId], hiddenBy ?? ch);
                    }
                    else
                    {
                        chestItem.InitCommonChestItem(_guiManager, _logic, _dataCenter, chestId);
                        chestItem.ChestClicked += OnChestItemClicked;
                    }
                }

                // One element is added per buff def, with no filtering.
                foreach (var buff in _logic.Defs.buffs)
                {
                    var buffItem = CreatePremiumItem(ref position);
                    buffItem.InitBuffItem(buff, _guiManager);
                    buffItem.BuffClicked += OnBuffItemClicked;
                }

                var builder = _dataCenter.MapModel.GetMapItems<BuildersBaseModel>().FirstOrDefault();
                // The builder element is added only for the first BuildersBaseModel on the map,
                // and only if it can upgrade.
                if (builder != null && builder.CanUpgrade(false))
                {
                    var builderItem = CreatePremiumItem(ref position);
                    builderItem.InitBuilderItem(builder, _guiManager);
                    builderItem.BuilderClicked += OnBuilderClicked;
                }
            }

            // products maps a product id to a def name. The def name is what productValues,
            // ForceDisableNew and UpdateItem use.
            foreach (var productId in _logic.Defs.products.Keys)
            {
                var itemDefName = _logic.Defs.products[productId];
                if (_logic.Defs.productValues[itemDefName].hidden == true) continue;

                var premiumItem = CreatePremiumItem(ref position);
                premiumItem.InitInApp(_logic, _payments, productId, _guiManager);
                premiumItem.InAppClicked += OnInAppItemClicked;
            }

            // Widens the scroll content by the final position so the last element can be reached.
            _itemsParent.sizeDelta = new Vector2(_itemsParent.rect.width + position, _itemsParent.rect.height);
        }

        /// <summary>
        /// Centers each element at position plus half its width, then advances by the width plus a
        /// 5 gap. For example, position 25 and width 100 give x 75 and a next position of 130.
        /// </summary>
        private PremiumElement CreatePremiumItem(ref float position)
        {
            var premiumItem = _premiumItemPrefab.gameObject.InstantiateInParent<PremiumElement>(_itemsParent.transform, false);
            var rect = (RectTransform)premiumItem.transform;
            rect.localPosition = new Vector3(position + rect.sizeDelta.x / 2, 0, 0);
            rect.localScale = Vector3.one;
            rect.localRotation = Quaternion.identity;
            position += rect.rect.width + 5;
            _premiumItems.Add(premiumItem);
            _marketElements.Add(premiumItem);
            return premiumItem;
        }

        /// <summary>
        /// Orders limited chests before the others. Two limited chests, or two that are not
        /// limited, compare as equal.
        /// </summary>
        private int CompareChests(string idL, string idR)
        {
            var chL = _logic.Defs.chests[idL];
            var chR = _logic.Defs.chests[idR];

            if (chL.limited != null)
            {
                return chR.limited != null ? 0 : -1;
            }
            if (chR.limited != null)
            {
                return 1;
            }

            return 0;
        }

        [EventHandler]
        protected void OnPremiumClicked()
        {
            OnTabSelected(MarketType.Premium, InitWithPremiumItems);
            SetTabLabelText("inapp_market_type_label");
        }

        /// <summary>
        /// Before the free chest time, a free chest only shows a countdown, while a paid chest goes
        /// through the normal purchase. For example, a free time of 5000 and a current time of 2000
        /// give a diff of 3000 for the formatter.
        /// </summary>
        private void OnFreeChestItemClicked(PremiumElement elem, string chestId)
        {
            var traceTime = _logic.TimeProvider.GetTime();
            var freeChestTime = _logic.Queries.GetFreeChestTime();

            if (traceTime < freeChestTime)
            {
                var chest = _logic.Defs.chests[chestId];
                if (chest.free.GetValueOrDefault())
                {
                    var diff = (long) freeChestTime - traceTime;
                    var str = Locale.TryGet("free_chest_countdown", Utils.Converter.MsToFormatedString(diff, false, false));
                    _guiManager.ShowAlert(Utils.Converter.HtmlToRaw(str));
                }
                else
                {//if the chest is paid--buy it
                    OnChestItemClicked(elem, chestId);
                }

                return;
            }

            // Once the claim completes, the strip is rebuilt because the free slot's state has
            // changed.
            var task = _logic.Commands.ClaimFreeChest(_logic, _guiManager, _dataCenter, chestId);

            task.Complete += _ =>
            {
                ResetItems();
                InitWithPremiumItems();
            };

            if(MarketManager != null)
                MarketManager.ForceDisableNew(MarketType.Premium, elem.name);
        }

        private void UniqueFreeChestItemClicked(PremiumElement elem, int id, string chestId)
        {
            // id is the key into freeChestSettings.unique, and chestId is the chest that gets
            // opened. The strip is rebuilt when the open completes.
            _logic.Commands.ClaimUniqueFreeChest(id);

            var manager = new OpenChestManager(_logic, _guiManager, _dataCenter);
            manager.OpenChest(chestId);
            manager.Complete += () =>
            {
                ResetItems();
                InitWithPremiumItems();
            };

            if(MarketManager != null)
                MarketManager.ForceDisableNew(MarketType.Premium, elem.name);
        }

        private void OnChestItemClicked(PremiumElement elem, string chestDefId)
        {
            var defChest = _logic.Defs.chests[chestDefId];

            // A limited chest counts as expired once startTime + duration <= now. It is then
            // refused with an alert.
            if (defChest.limited != null)
            {
                if (defChest.limited.startTime + defChest.limited.duration <= _logic.TimeProvider.GetTime())
                {
                    _guiManager.ShowAlert(Locale.TryGet("chest_limited_expired_alert"));
                    return;
                }
            }

            var resources = PlayerResources.Create(defChest.buyCost);
            var currentTime = _logic.TimeProvider.GetTime();
            var sale = _logic.Queries.GetCurrentSale(currentTime);
            // A sale price replaces buyCost only when the current sale lists this chest. Only the
            // "real" amount is shown in the dialog.
            if (sale != null && sale.chests != null && sale.chests.ContainsKey(chestDefId))
            {
                resources = PlayerResources.Create(sale.chests[chestDefId].buyCost);
            }
            
            var cost = resources.GetResource("real");

            _buyChestDialog = _guiManager.Show<SimpleDialog>(DisplayMode.Alert);
            _buyChestDialog.InitOkDialogWithArgs("buy_chest_dialog_title", "buy_chest_dialog_question", cost.ToString(), Locale.TryGet(defChest.name), cost);
            // The dialog checks the full resource set against what the player holds before OK can
            // act.
            _buyChestDialog.InitCostCheck(resources);
            _buyChestDialog.OnCloseCallback += () => { _buyChestDialog = null; };
            _buyChestDialog.OnOkCallback += () =>
            {
                _buyChestDialog = null;

                // BuyChest runs first and then the chest is opened. Afterwards only this element
                // is refreshed, not the whole strip.
                _logic.Commands.BuyChest(chestDefId);

                var openChestManager = new OpenChestManager(_logic, _guiManager, _dataCenter);
                openChestManager.OpenChest(chestDefId);
                if (MarketManager != null)
                    MarketManager.ForceDisableNew(MarketType.Premium, elem.name);

                UpdateItem(elem.name);
            };
        }

        private void OnBuilderClicked(BuildersBaseModel buildersBaseModel)
        {
            // Shows only the "real" part of the instant upgrade cost, while the cost check uses
            // the full cost.
            var cost = buildersBaseModel.GetInstantUpgradeCost()["real"];
            var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Alert);
            dialog.InitOkDialogWithArgs("market_item_builder_buy_dialog_title", "market_item_builder_buy_dialog_description", cost.ToString(), cost);
            dialog.InitCostCheck(buildersBaseModel.GetInstantUpgradeCost());
            dialog.OnOkCallback += () =>
            {
                // Upgrades instantly, spending real, and then closes the whole market screen.
                buildersBaseModel.Upgrade(instantly: true, spendReal: true);
                Close();

                if (MarketManager != null)
                    MarketManager.ForceDisableNew(MarketType.Premium, buildersBaseModel.Def.name);
            };

        }

        private void OnBuffItemClicked(KeyValuePair<string, BuffDef> buff)
        {
            var buffDef = buff.Value;
            var resources = PlayerResources.Create(buffDef.buyCost);
            var cost = resources.GetResource("real");

            // duration holds the current time here and is passed as the query time.
            var duration = _logic.TimeProvider.GetTime();
            var timeLeft = _logic.Queries.GetFirstActiveBuffOfTypeTimeLeft(buff.Value.type, duration);

            string messageText;
            // If an active buff of the same type has more time left than this buff's duration,
            // only an info dialog appears and nothing is bought. If it has less, the buy dialog
            // shows a warning. For example, with a duration of 3600, 5000 left gives the info
            // dialog and 1000 left gives the warning.
            if (timeLeft > 0)
            {
                if (timeLeft > buffDef.duration)
                {
                    var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Alert);
                    dialog.InitOkDialog(
                        Locale.TryGet("buy_buff_dialog_title"),
                        Locale.TryGet("buy_buff_dialog_description_with_cancel"),
                        Locale.TryGet("ok_button"));
                    return;
                }
                else
                {
                    messageText = "buy_buff_dialog_description_with_alert";
                }
            }
            else
            {
                messageText = "buy_buff_dialog_description";
            }

            var buyDialog = _guiManager.Show<SimpleDialog>(DisplayMode.Alert);
            buyDialog.InitOkDialogWithArgs("buy_buff_dialog_title", messageText, cost.ToString(), Locale.TryGet(buffDef.name), cost);
            buyDialog.InitCostCheck(resources);
            buyDialog.OnOkCallback += () =>
            {
                // The cost is checked through the dialog, and the buff is activated as bought (free
                // set to false), its cost taken.
                _logic.Commands.ActivateBuff(buff.Key, free: false);

                // Refreshes the shield status on ScreenMain, if that screen exists.
                _guiManager.TryGet<ScreenMain>(screen => screen.InitShieldStatus());
                if (MarketManager != null)
                    MarketManager.ForceDisableNew(MarketType.Premium, buff.Key);

                UpdateItem(buff.Key);
            };
        }

        private void OnInAppItemClicked(string id)
        {
            // The overlay blocks input until a payment result arrives. The handlers are added on
            // every click and removed when a result arrives.
            _purchaseOverlay = _guiManager.TryGetOrCreate<BlockingOverlay>();
            _purchaseOverlay.Init(Locale.TryGet("blocking_overlay_purchase"), true);
            _payments.PurchaseSucceeded += OnPurchaseComplete;
            _payments.PurchaseFailed += OnPurchaseFailed;
            _payments.Purchase(id);

            // The new marker and the element update use the product's def name. They run right
            // after Purchase starts, without waiting for its result.
            var def = _logic.Defs.products[id];
            if (MarketManager != null)
                MarketManager.ForceDisableNew(MarketType.Premium, def);

            UpdateItem(def);
        }

        private void CloseOverlay()
        {
            if (_purchaseOverlay != null)
            {
                _guiManager.Close(_purchaseOverlay);
            }
            _purchaseOverlay = null;
        }

        /// <summary>
        /// Success and failure are handled the same way here: both unsubscribe and close the
        /// overlay.
        /// </summary>
        private void OnPurchaseComplete(IPayment payment)
        {
            _payments.PurchaseSucceeded -= OnPurchaseComplete;
            _payments.PurchaseFailed -= OnPurchaseFailed;

            CloseOverlay();
        }

        private void OnPurchaseFailed(IPayment payment)
        {
            _payments.PurchaseSucceeded -= OnPurchaseComplete;
            _payments.PurchaseFailed -= OnPurchaseFailed;

            CloseOverlay();
        }

        /// <summary>
        /// Hides the tag on any tab. On the premium tab it also closes an open chest dialog, whose
        /// price may be the sale price, and reselects the tab so the items are rebuilt without the
        /// sale.
        /// </summary>
        private void TurnOffSaleTag()
        {
            _saleTag.SetActive(false);
            if (_curTabType != MarketType.Premium)
                return;

            if (_buyChestDialog != null)
            {
                _guiManager.Close(_buyChestDialog);
            }
            _buyChestDialog = null;

            OnTabSelected(MarketType.Premium, InitWithPremiumItems);
        }
    }
}
