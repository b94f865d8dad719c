/*
 * Shows a time-limited purchase offer as a dialog and reports its display and exit to
 * MellanoStats. TryToShowForcedDialog opens it for the active local and global offers; InitLocal
 * or InitGlobal then calls Init, which builds one tab per offer pack. SetCurTab drives InitTab,
 * which fills the price, profit, currency reward and reward rows for the pack at the selected
 * index. _curTab, _offer and the subscribed payment handlers are shared by these methods. Dispose
 * sends the exit event and removes the end-time tick, the overlay and the handlers that OnBuy and
 * InitPrice added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.SharedLogic;
using Rambo.Gui.Controllers.Elements;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Common;
using Rambo.Models;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers {
    public class OfferDialog : GuiController {
        [SerializeField] private Text _realRewardText;
        [SerializeField] private Text _realBonusText;
        [SerializeField] private GameObject _realBonusObject;
        [SerializeField] private Text _profitLabelText;
        [SerializeField] private Text _timeLimitText;
        [SerializeField] private Text _priceText;
        [SerializeField] private GameObject _priceThrobber;
        [SerializeField] private ScrollRect _scrollRect;
        [SerializeField] private RectTransform _scrollRoot;
        [SerializeField] private ContentSizeFitter _sizeFitter;
        [SerializeField] private GameObject _lineItemPrefab;
        [SerializeField] private GameObject _rewardItemPrefab;
        [SerializeField] private GameObject _tabsObject;
        [SerializeField] private DialogTab[] _tabs;

        /// <summary>
        /// Starts at -1 so that the first SetCurTab call from Init never matches it and always
        /// builds the first tab.
        /// </summary>
        private int _curTab = -1;
        private double _offerEndTime;
        /// <summary>
        /// Handle for the tick that calls Close at the offer's end time; Dispose releases it.
        /// </summary>
        private ITickEvent _offerEndTick;
        private OfferData _offer;
        private BlockingOverlay _overlay;

        public OfferDialog() {
        }

        /// <summary>
        /// Local and global offers are checked one after the other, so both can open a dialog in
        /// the same call.
        /// </summary>
        public static void TryToShowForcedDialog(
            ISharedLogic logic,
            DataCenter dataCenter,
            GuiManager guiManager) {
            var localOffer = logic.Queries.GetActiveLocalOffer(logic.TimeProvider.GetTime());
            if (CanShowForcedDialog(localOffer, logic, dataCenter, guiManager)) {
                guiManager.Show<OfferDialog>(DisplayMode.INSTANT).InitLocal();
            }
            var globalOffer = logic.Queries.GetActiveGlobalOffer(logic.TimeProvider.GetTime());
            if (CanShowForcedDialog(globalOffer, logic, dataCenter, guiManager)) {
                guiManager.Show<OfferDialog>(DisplayMode.INSTANT).InitGlobal();
            }
        }

        private static bool CanShowForcedDialog(
            OfferData activeOffer,
            ISharedLogic sharedLogic,
            DataCenter dataCenter,
            GuiManager guiManager) {
            if (activeOffer == null || (dataCenter.Tutorial != null && dataCenter.Tutorial.IsTutorActive)) {
                return false;
            }

            // The local setting's forceShowAtSession value is the interval for both offer kinds.
            int freq = sharedLogic.Defs.offerSettings.local.forceShowAtSession;
            // Shows on every freq-th session counted from the offer's start session, for example
            // start 1, current 7, freq 3 gives 6 % 3 = 0 and shows, while session 8 gives 1 and
            // does not.
            return (sharedLogic.Data.self.sessionNumber - activeOffer.startSession) % freq == 0;
        }

        public void InitLocal() {
            Init(_logic.Queries.GetActiveLocalOffer(_logic.TimeProvider.GetTime()));
        }

        public void InitGlobal() {
            Init(_logic.Queries.GetActiveGlobalOffer(_logic.TimeProvider.GetTime()));
        }

        /// <summary>
        /// Requires a non-null offer; InitTabs must run before SetCurTab so the tab bar is set up
        /// and labelled, and UpdateTime fills the countdown before the first FixedUpdate.
        /// </summary>
        private void Init(OfferData offer) {
            if (offer == null) {
                throw new ArgumentException("offer");
            }

            _offer = offer;
            _offerEndTime = offer.endTime;
            _offerEndTick = _logic.GlobalTicks.AddAt(_offerEndTime, Close);

            InitTabs();
            UpdateTime();
            SetCurTab(_tabs[0].Id);

            var offerShownEvent = MellanoStats.CreateEvent<PurchaseBucksShownEvent>();
            // WindowName is set only when OpenedGui holds more than one entry; otherwise it keeps
            // its default.
            if (GuiManager.OpenedGui.Count > 1) {
                offerShownEvent.WindowName = GuiManager.OpenedGui[1];
            }

            // Init has just selected tab 0, so the shown event reports the first pack and
            // algorithm.
            offerShownEvent.OfferName = _offer.packs[0];
            var localOffer = _offer as LocalOfferData;
            offerShownEvent.AlgorithmName = localOffer == null || localOffer.algorithms == null ||
                                            localOffer.algorithms.Length <= 0
                ? string.Empty
                : localOffer.algorithms[0];

            MellanoStats.SendEvent(offerShownEvent);
        }

        public override void Dispose() {
            var offerExitEvent = MellanoStats.CreateEvent<PurchaseBucksExitEvent>();
            if (GuiManager.OpenedGui.Count > 1) {
                offerExitEvent.WindowName = GuiManager.OpenedGui[1];
            }

            // Clamps an unset or out-of-range tab to pack 0, for example _curTab -1 reports
            // packs[0].
            int pack = _curTab < 0 || _curTab >= _offer.packs.Length ? 0 : _curTab;
            offerExitEvent.OfferName = _offer.packs[pack];
            var localOffer = _offer as LocalOfferData;
            offerExitEvent.AlgorithmName = localOffer == null || localOffer.algorithms == null ||
                                           pack >= localOffer.algorithms.Length
                ? string.Empty
                : localOffer.algorithms[pack];

            MellanoStats.SendEvent(offerExitEvent);

            // Removing the tick keeps Close from firing at the end time after the dialog is gone.
            if (_offerEndTick != null) {
                _offerEndTick.Dispose();
            }

            _offerEndTick = null;
            CloseOverlay();
            _payments.PurchaseFailed -= OnPurchaseFailed;
            _payments.PurchaseSucceeded -= OnPurchaseSucceeded;
            _payments.InitComplete -= SetPrice;
        }

        /// <summary>
        /// Removing before adding means repeated tab switches before payments finish initializing
        /// leave only one SetPrice subscription; the throbber shows until then.
        /// </summary>
        private void InitPrice() {
            if (_payments.Inited) {
                SetPrice();
            } else {
                _payments.InitComplete -= SetPrice;
                _payments.InitComplete += SetPrice;
                _priceText.text = string.Empty;
                _priceThrobber.SetActive(true);
            }
        }

        private void SetPrice() {
            _priceThrobber.SetActive(false);
            // The pack's tier is matched against the products dictionary, which maps an in-app
            // product id to a tier; First throws if no in-app item maps to that tier.
            string productValueId = _logic.Defs.offerPacks[_offer.packs[_curTab]].tier;
            _priceText.text = _payments.InAppItems
                .First(iap => productValueId == _logic.Defs.products[iap.ProductId])
                .PriceLabel;
        }

        private void UpdateTime() {
            // Difference between the offer end time and the current time from TimeProvider,
            // recomputed on every call.
            long remainingTime = (long) _offerEndTime - _logic.TimeProvider.GetTime();
            _timeLimitText.text = Converter.MsToFormatedString(remainingTime, false);
        }

        private void InitTabs() {
            int tabCount = _offer.packs.Length;
            // The tab layout has exactly three DialogTab slots.
            if (tabCount < 1 || tabCount > 3) {
                throw new Exception("Only tab count between 1 and 3 is supported");
            }

            if (tabCount == 1) {
                _tabsObject.gameObject.SetActive(false);
            } else if (tabCount == 2) {
                // With two packs the tab bar is moved to y -210 and the third tab is hidden.
                var transform = (RectTransform) _tabsObject.transform;
                transform.anchoredPosition = new Vector2(transform.anchoredPosition.x, -210);
                _tabs[2].gameObject.SetActive(false);
            }

            // Each tab's label, including inactive Text children, shows the localized profit of
            // the pack at the same index.
            for (int i = 0; i < _offer.packs.Length; i++) {
                var texts = _tabs[i].GetComponentsInChildren<Text>(true);
                var tabLabel = Locale.TryGet(
                    "offer_profit_tab_label",
                    _logic.Defs.offerPacks[_offer.packs[i]].profit);
                foreach (var text in texts) {
                    text.text = tabLabel;
                }
            }
        }

        public void OnTab(string tabId) {
            SetCurTab(tabId);
        }

        /// <summary>
        /// The blocking overlay stays up until OnPurchaseFailed, OnPurchaseSucceeded or Dispose
        /// closes it.
        /// </summary>
        public void OnBuy() {
            _overlay = BlockingOverlay.ShowConnecting(_guiManager);
            Dictionary<string, string> products = _logic.Defs.products;
            string productValueId = _logic.Defs.offerPacks[_offer.packs[_curTab]].tier;
            // Reverse lookup of the product key whose tier matches the current pack; First throws
            // if none does.
            string product = products.First(kvp => kvp.Value == productValueId).Key;
            _payments.PurchaseFailed -= OnPurchaseFailed;
            _payments.PurchaseFailed += OnPurchaseFailed;
            _payments.PurchaseSucceeded -= OnPurchaseSucceeded;
            _payments.PurchaseSucceeded += OnPurchaseSucceeded;
            _payments.Purchase(product);
        }

        private void CloseOverlay() {
            if (_overlay != null) {
                BlockingOverlay.Hide(_guiManager, false);
            }

            _overlay = null;
        }

        private void OnPurchaseFailed(Elravan.Payments.IPayment payment) {
            CloseOverlay();
        }

        private void OnPurchaseSucceeded(Elravan.Payments.IPayment payment) {
            CloseOverlay();
            Close();
        }

        private void SetCurTab(string tabId) {
            // Tab ids are numeric strings that also serve as pack indexes; int.Parse throws on
            // anything else.
            int newTab = int.Parse(tabId);
            if (newTab == _curTab) {
                return;
            }

            _curTab = newTab;
            // With a single pack the tab bar is inactive, so only the pack content is rebuilt.
            if (_tabsObject.gameObject.activeInHierarchy) {
                var selectedTab = _tabs.FirstOrDefault(t => tabId == t.Id);
                if (selectedTab == null) {
                    throw new Exception(string.Format("Can't find DialogTab for id : {0}", tabId));
                }

                // Each SetAsFirstSibling moves a tab to the front, so iterating A, B, C leaves the
                // order C, B, A, while the reversed pass gives A, B, C; the selected tab is then
                // moved last so it draws on top, for example selecting B gives A, C, B.
                if (selectedTab == _tabs[0]) {
                    foreach (var t in _tabs) {
                        t.Selected = selectedTab == t;
                        t.transform.SetAsFirstSibling();
                    }
                } else {
                    foreach (var tab in _tabs.Reverse()) {
                        tab.Selected = selectedTab == tab;
                        tab.transform.SetAsFirstSibling();
                    }
                }

                if (selectedTab) {
                    selectedTab.transform.SetAsLastSibling();
                }

                foreach (var t in _tabs) {
                    // The selected tab's button is disabled, so clicking it again does nothing.
                    t.Button.enabled = t != selectedTab;
                }
            }

            InitTab();
        }

        /// <summary>
        /// Refreshes everything that depends on the pack at _curTab; the price may fill in later
        /// through InitPrice.
        /// </summary>
        private void InitTab() {
            InitPrice();
            var offer = GetCurrentPackDef();
            _profitLabelText.text = offer.profit + "%";
            string productValueId = offer.tier;
            // The currency reward shown is the "real" resource of the pack's product value.
            _realRewardText.text = _logic.Defs.productValues[productValueId].resources["real"].ToString();
            int realBonus = offer.rewards.realBonus ?? 0;
            // A null or zero bonus hides the bonus object.
            _realBonusObject.SetActive(realBonus != 0);
            if (realBonus != 0) {
                _realBonusText.text = realBonus.ToString();
            }

            InitRewards();
        }

        private OfferDef GetCurrentPackDef() {
            return _logic.Defs.offerPacks[_offer.packs[_curTab]];
        }

        private void InitRewards() {
            // Children are collected first so the loop does not index a list that changes as they
            // are removed; detaching them takes them out of the layout at once, because Destroy
            // only takes effect at the end of the frame.
            var oldContainers = new List<GameObject>();
            for (int i = 0; i < _scrollRoot.transform.childCount; ++i) {
                oldContainers.Add(_scrollRoot.transform.GetChild(i).gameObject);
            }

            foreach (var go in oldContainers) {
                go.transform.SetParent(null);
                Destroy(go);
            }

            var offer = GetCurrentPackDef();
            var rewards = offer.rewards;
            int size = 0;
            // Detailed rows are built before compact rows. Each detailed row counts 5 and each
            // compact row counts 2, so one of each totals 7 and does not scroll, while two
            // detailed rows total 10 and do.
            size += InitRewards(rewards, true);
            size += InitRewards(rewards, false);
            var needToScroll = size > 7;
            _sizeFitter.enabled = needToScroll;
            _scrollRect.enabled = needToScroll;
            if (!needToScroll) {
                // With the fitter off, the root's size is reset to zero so it does not keep the
                // previous pack's scrolled size.
                _scrollRoot.sizeDelta = Vector2.zero;
            }

            // Returns the content to its top position for the new pack.
            _scrollRoot.anchoredPosition = Vector2.zero;
        }

        /// <summary>
        /// Builds the items for one pass and returns the size units of the rows it made. Heroes and
        /// builders appear only in the detailed pass; chests and boosts go to the pass that matches
        /// their detailed flag, with null counted as compact. Items are first created under the
        /// dialog and then moved into rows.
        /// </summary>
        private int InitRewards(OfferRewardDef reward, bool detailed) {
            var items = new List<OfferRewardItem>();
            if (reward.heroes != null) {
                if (detailed) {
                    foreach (var heroOfferReward in reward.heroes) {
                        var item = _rewardItemPrefab.InstantiateInParent<OfferRewardItem>(transform, false);
                        var hero = _logic.Defs.heroes[heroOfferReward.id];
                        item.InitHero(hero, _logic, heroOfferReward.boost, heroOfferReward.titleText, heroOfferReward.descText);
                        items.Add(item);
                    }
                }
            }

            if (reward.chests != null) {
                foreach (var chestOfferReward in reward.chests) {
                    if (detailed != (chestOfferReward.detailed ?? false)) {
                        continue;
                    }

                    var item = _rewardItemPrefab.InstantiateInParent<OfferRewardItem>(transform, false);
                    var chest = _logic.Defs.chests[chestOfferReward.id];
                    item.InitChest(chest, detailed, chestOfferReward.titleText, chestOfferReward.descText, chestOfferReward.count);
                    items.Add(item);
                }
            }

            if (reward.heroBoostConsumables != null) {
                foreach (var boostOfferReward in reward.heroBoostConsumables) {
                    if (detailed != (boostOfferReward.detailed ?? false)) {
                        continue;
                    }

                    var item = _rewardItemPrefab.InstantiateInParent<OfferRewardItem>(transform, false);
                    var boost = _logic.Defs.heroBoostConsumables[boostOfferReward.id];
                    item.InitBoostConsumable(boost, detailed, boostOfferReward.titleText, boostOfferReward.descText, boostOfferReward.count);
                    items.Add(item);
                }
            }

            if (reward.builders != null) {
                if (detailed) {
                    // The builder reward is added only when the first BuildersBaseModel on the map
                    // can still be upgraded.
                    bool isBuilderMaxLvl = !_dataCenter.MapModel.GetMapItems<BuildersBaseModel>()[0].IsUpgradable;
                    if (!isBuilderMaxLvl) {
                        var item = _rewardItemPrefab.InstantiateInParent<OfferRewardItem>(transform, false);
                        item.InitBuilder(reward.builders.titleText, reward.builders.descText);
                        items.Add(item);
                    }
                }
            }

            GameObject currentPanel = null;
            int curSize = 0;
            // Items are grouped two per row, for example three items make rows at i = 0 and i = 2,
            // giving 10 units when detailed or 4 when compact.
            for (int i = 0; (i < items.Count); ++i) {
                if (i % 2 == 0) {
                    currentPanel = _lineItemPrefab.InstantiateInParent(_scrollRoot, false);
                    curSize += detailed ? 5 : 2;
                }

                items[i].transform.SetParent(currentPanel.transform);
            }
            return curSize;
        }

        /// <summary>
        /// Refreshes the countdown text on every fixed step.
        /// </summary>
        private void FixedUpdate() {
            UpdateTime();
        }
    }
}
