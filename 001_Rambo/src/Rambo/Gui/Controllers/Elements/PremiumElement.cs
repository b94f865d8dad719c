/*
 * Fills and drives one tile of the premium market, which shows either an in-app purchase, a chest
 * (free, unique free or bought), a buff or a builder upgrade. Each Init* method sets the fields
 * for its kind, the title, text, price and icon, and the GameObject name, which
 * GetMarketManagerName returns to the base class. UpdateStatusIcon replaces the base status icon
 * with a discount badge and a sale countdown when the current sale includes this chest or product.
 * Chest tiles schedule global ticks that refresh the free timer or grey out an expired limited
 * chest. OnDestroy cancels those ticks, and Dispose detaches from the payment manager. OnClick
 * raises the event that matches the stored item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Payments;
using Elravan.Resources;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class PremiumElement : MarketElementBase, IDisposable
    {
        public event Action<string> InAppClicked;
        public event Action<PremiumElement, string> ChestClicked;
        public event Action<KeyValuePair<string, BuffDef>> BuffClicked;
        public event Action<BuildersBaseModel> BuilderClicked; 

        [SerializeField] private SpecialButton _mainButton;
        [SerializeField] private Button _infoButton;
        [SerializeField] private Image _itemIcon;
        [SerializeField] private Image _inappIcon;
        [SerializeField] private GameObject _bonusObject;
        [SerializeField] private Text _bonusText;
        [SerializeField] private RectTransform _topTextLayoutTransform;
        [SerializeField] private Text _topText;
        [SerializeField] private Text _saleText;
        [SerializeField] private Text _bottomText;
        [SerializeField] private Text _smallBottomText;
        [SerializeField] private PremiumItemPriceElement _priceElement;
        [SerializeField] private PremiumItemPriceElement _smallTimerElem;
        [SerializeField] private int _normalFontSize = 30;
        [SerializeField] private int _inappFontSize = 40;

        private string _chestId;
        private Elravan.Payments.InAppItem _inAppItem;
        private ISharedLogic _logic;
        private PaymentManager _payments;
        private ChestDef _chestDef;
        private bool _freeChest;
        private string _productId;
        private KeyValuePair<string, BuffDef>? _buff;
        private BuildersBaseModel _buildersBaseModel;

        /// <summary>
        /// Pending timer callbacks; InitChestItem and OnDestroy dispose them so a re-initialised or
        /// destroyed tile receives no stale callback.
        /// </summary>
        private ITickEvent _freeChestTick;
        private ITickEvent _limitedChestTick;

        public SpecialButton MainButton
        {
            get { return _mainButton; }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the base icon is used when _logic is unset or
        /// when both ids are null.
        /// </summary>
        protected override void UpdateStatusIcon()
        {
            if (_logic == null || _productId == null && _chestId == null)
            {
                base.UpdateStatusIcon();
            }
            else
            {
                long time = _logic.TimeProvider.GetTime();
                var saleDef = _logic.Queries.GetCurrentSale(time);
                if (saleDef != null)
                {
                    bool chestWithinSale = _chestId != null
                        && saleDef.chests != null
                        && saleDef.chests.ContainsKey(_chestId);

                    bool inappWithinSale = _productId != null
                        && saleDef.productValues != null
                        && saleDef.productValues.ContainsKey(_logic.Defs.products[_productId]);

                    if (chestWithinSale || inappWithinSale)
                    {
                        _statusIcon.enabled = true;
                        _statusIcon.sprite = _icons.GetSprite("status_discount");
                        _smallTimerElem.gameObject.SetActive(true);
                        // Remaining sale time is startTime + duration - now, floored at 0. For
                        // example, start 1000, duration 600 and now 1300 gives 300.
                        _smallTimerElem.InitTime("TimeBlue", Math.Max((long)(saleDef.startTime - time + saleDef.duration), 0));
                    } 
                    else
                    {
                        base.UpdateStatusIcon();
                    }
                } 
                else
                {
                    base.UpdateStatusIcon();
                }
            }
        }

        public void InitInApp(ISharedLogic logic, PaymentManager payments, string productId, GuiManager guiManager)
        {
            Init(guiManager);
            _logic = logic;
            _productId = productId;
            _payments = payments;

            _itemIcon.enabled = false;
            var productName = _logic.Defs.products[_productId];
            var productValue = _logic.Defs.productValues[productName];
            var saleDef = logic.Queries.GetCurrentSale(logic.TimeProvider.GetTime());

            // During a sale the big text shows the sale amount and _saleText shows the regular
            // amount beside it.
            if (saleDef != null
                && saleDef.productValues != null
                && saleDef.productValues.ContainsKey(productName))
            {
                SetTopText(saleDef.productValues[productName].resources["real"].ToString(), _inappFontSize);

                _saleText.gameObject.SetActive(true);
                _saleText.text = productValue.resources["real"].ToString();
            } 
            else
            {
                _saleText.gameObject.SetActive(false);

                int amount1 = productValue.resources["real"];
                string topText;

                // With a bonus, the top text shows only the base part. For example, real 120 and
                // bonus 20 show "100" and "+ 20", with the top text area narrowed to half width.
                if (productValue.bonus != null)
                {
                    _bonusObject.SetActive(true);
                    _topTextLayoutTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
                        _topTextLayoutTransform.rect.width / 2);
                    
                    int amount2 = productValue.bonus["real"];
                    topText = (amount1 - amount2).ToString();
                    _bonusText.text = "+ " + amount2;
                } 
                else
                {
                    topText = amount1.ToString();
                }

                SetTopText(topText, _inappFontSize);
            }

            _inappIcon.sprite = ResourceStorage.Instance.Get<Sprite>(productValue.icon).Asset;
            _inappIcon.SetNativeSize();

            _bottomText.text = Locale.TryGet(productName + "_name");
            // The product name becomes the GameObject name, which GetMarketManagerName returns.
            name = _logic.Defs.products[productId];

            if (_payments.Inited)
            {
                OnPaymentsInited();
            }
            else
            {
                // Removing before adding keeps one subscription when the tile is initialised more
                // than once. The price shows "Wait" until payments are ready.
                _payments.InitComplete -= OnPaymentsInited;
                _payments.InitComplete += OnPaymentsInited;
                _priceElement.InitCommon("Wait", string.Empty);
            }

            UpdateStatusIcon();
        }

        private void OnPaymentsInited()
        {
            // If no store item matches the product id, the price is left as it was and OnClick
            // will not raise InAppClicked for this tile.
            _inAppItem = _payments.InAppItems.FirstOrDefault(item => item.ProductId == _productId);
            if (_inAppItem == null)
            {
                return;
            }

            _priceElement.InitCommon("Real", _inAppItem.PriceLabel);
        }

        /// <summary>
        /// Returns the id of the free chest shown. regularchestIdx falls back to 0 when the player
        /// has no free-chest data yet.
        /// </summary>
        public string InitFreeChestItem(GuiManager guiManager, ISharedLogic logic, DataCenter dataCenter)
        {
            name = "free_chest";
            _freeChest = true;
            string chestId = logic.Queries.GetFreeChestId();
            var regularchestIdx = logic.Data.self.freeChest == null || logic.Data.self.freeChest.regular == null
                ? 0
                : logic.Data.self.freeChest.regular.idx;
            
            InitChestItem(logic, guiManager, logic.Defs, chestId);

            long time = logic.TimeProvider.GetTime();
            double freeTime = logic.Queries.GetFreeChestTime();
            // Once the free time is reached the tile reads "Free". Before that it counts down, and
            // a tick at freeTime re-runs this method; InitChestItem disposes the old tick first.
            if (time >= freeTime)
            {
                _priceElement.InitCommon("Free", Locale.TryGet("free"));
            }
            else
            {
                _priceElement.InitTime("Time", (long) freeTime - time, Locale.TryGet("chest_next_free"));
                
                _freeChestTick = logic.GlobalTicks.AddAt(freeTime, () =>
                {
                    InitFreeChestItem(guiManager, logic, dataCenter);
                });
            }
            var reward = logic.Queries.GetRegularChestReward(regularchestIdx);
            var claimCount = logic.Data.self.freeChest == null || logic.Data.self.freeChest.regular == null
                ? 0 : logic.Data.self.freeChest.regular.claimCount;

            // The "claimed of total" counter appears only when the daily limit is above one.
            if (reward.timeoutType.daily != null && reward.timeoutType.daily.count > 1)
            {
                _smallBottomText.gameObject.SetActive(true);
                _smallBottomText.text = Locale.TryGet("free_chest_item_counter", claimCount, reward.timeoutType.daily.count);
            }
            return chestId;
        }

        public void InitUniqueFreeChestItem(GuiManager guiManager, ISharedLogic logic, DataCenter dataCenter, string chestId)
        {
            name = "unique_free_chest";
            _freeChest = true;

            InitChestItem(logic, guiManager, logic.Defs, chestId);

            _priceElement.InitCommon("Free", Locale.TryGet("free"));
        }

        public void InitCommonChestItem(GuiManager guiManager, ISharedLogic logic, DataCenter dataCenter, string chestId)
        {
            // The name must be set before IsItemLimitedTime below, which looks the item up by it.
            name = chestId;
            var defs = logic.Defs;
            InitChestItem(logic, guiManager, defs, chestId);

            string title = null;
            ChestLimitedDef limitedDef = defs.chests[chestId].limited;
            // For a limited chest, a tick at startTime + duration disables the info button and
            // desaturates the tile when the offer ends. The timer is red when the market manager
            // marks the item as limited-time.
            if (limitedDef != null)
            {
                title = Locale.TryGet("chest_limited");

                _smallTimerElem.gameObject.SetActive(true);

                MarketManager marketManager = _guiManager.TryGet<ScreenMain>().MarketManager;
                string timeType = "TimeBlue";
                if (marketManager.IsItemLimitedTime(MarketType.Premium, name) == true)
                {
                    timeType = "TimeRed";
                }
                _smallTimerElem.InitTime(timeType, (long)(limitedDef.startTime + limitedDef.duration - logic.TimeProvider.GetTime()));
                _limitedChestTick = logic.GlobalTicks.AddAt(limitedDef.startTime + limitedDef.duration, () =>
                {
                    _infoButton.enabled = false;
                    GuiEffect.Desaturate(gameObject, true);
                });
            }

            // Reads _chestDef, _logic and _chestId, which InitChestItem has just set. A sale shows
            // the sale cost beside the regular cost.
            var regularCost = _chestDef.buyCost["real"];
            long time = _logic.TimeProvider.GetTime();
            var saleDef = _logic.Queries.GetCurrentSale(time);
            if (saleDef != null
                && saleDef.chests != null
                && saleDef.chests.ContainsKey(_chestId))
            {
                var saleCost = saleDef.chests[_chestId].buyCost["real"];
                _priceElement.InitSale("Price", saleCost.ToString(), regularCost.ToString(), title);
            } 
            else
            {
                _priceElement.InitCommon("Price", regularCost.ToString(), title);
            }
        }

        /// <summary>
        /// Shared set-up for every chest kind; callers add their own price display afterwards. The
        /// icon is taken synchronously from the storage's Asset.
        /// </summary>
        private void InitChestItem(ISharedLogic logic, GuiManager guiManager, DefData defs, string chestId)
        {
            _logic = logic;
            Init(guiManager);

            CancelTick(ref _freeChestTick);
            CancelTick(ref _limitedChestTick);

            _chestId = chestId;
            _chestDef = defs.chests[chestId];

            _inappIcon.enabled = false;
            _itemIcon.enabled = false;
            // Only chest tiles turn the info button on, which is why OnInfo works with _chestId.
            _infoButton.gameObject.SetActive(true);

            SetTopText(Locale.TryGet(_chestDef.name).ToUpper(), _normalFontSize);
            _bottomText.text = Locale.TryGet(_chestDef.desc);
            
            var iconSet = ResourceStorage.Instance.Get<Sprite>(_chestDef.icon);
            OnIconLoaded(iconSet.Asset);

            UpdateStatusIcon();
        }

        public void InitBuffItem(KeyValuePair<string, BuffDef> buff, GuiManager guiManager)
        {
            Init(guiManager);
            _inappIcon.enabled = false;
            _itemIcon.enabled = false;
            
            _buff = buff;
            BuffDef buffDef = buff.Value;
            SetTopText(Locale.TryGet(buffDef.name).ToUpper(), _normalFontSize);
            _bottomText.text = Locale.TryGet(buffDef.desc);
            _priceElement.InitCommon("Price", buffDef.buyCost["real"].ToString());

            IResource<Sprite> iconSet = ResourceStorage.Instance.Get<Sprite>(buffDef.icon);
            // Buff icons load through a callback, so the item icon stays hidden until OnIconLoaded
            // runs.
            iconSet.GetAsset(OnIconLoaded);

            name = buff.Key;

            UpdateStatusIcon();
        }

        public void InitBuilderItem(BuildersBaseModel buildersBaseModel, GuiManager guiManager)
        {
            Init(guiManager);
            _inappIcon.enabled = false;
            _itemIcon.enabled = false;

            _buildersBaseModel = buildersBaseModel;
            SetTopText(Locale.TryGet(_buildersBaseModel.Def.marketTitle).ToUpper(), _normalFontSize);
            _bottomText.text = Locale.TryGet(_buildersBaseModel.Def.marketDescription);
            // The builder's price is the real-currency part of its instant upgrade cost.
            _priceElement.InitCommon("Price", _buildersBaseModel.GetInstantUpgradeCost()["real"].ToString());
            OnIconLoaded(ResourceStorage.Instance.Get<Sprite>(_buildersBaseModel.Def.marketImage).Asset);
            name = _buildersBaseModel.Def.name;
            UpdateStatusIcon();
        }

        private void SetTopText(string text, int size)
        {
            // Setting resizeTextMaxSize too keeps best-fit text from growing past the chosen size.
            _topText.fontSize = _topText.resizeTextMaxSize = size;
            _topText.text = text;
        }

        private void OnIconLoaded(Sprite sprite)
        {
            // The load callback may arrive after the Image is destroyed; Unity's null check
            // catches that.
            if (_itemIcon == null) return;
            _itemIcon.sprite = sprite;
            _itemIcon.enabled = true;
        }

        /// <summary>
        /// Checks the kinds in the order chest, buff, in-app, builder. A kind whose event has no
        /// subscriber falls through to the next check.
        /// </summary>
        public void OnClick()
        {
            if (!string.IsNullOrEmpty(_chestId) && ChestClicked != null)
            {
                ChestClicked(this, _chestId);
            }
            else if (_buff.HasValue && BuffClicked != null)
            {
                BuffClicked(_buff.Value);
            }
            else if (_inAppItem != null && InAppClicked != null)
            {
                InAppClicked(_inAppItem.ProductId);
            }
            else if (_buildersBaseModel != null && BuilderClicked != null)
            {
                BuilderClicked(_buildersBaseModel);
            }
        }

        public void OnInfo()
        {
            ChestInfoDialog chestInfo = _guiManager.Show<ChestInfoDialog>();
            // Free chests pass this tile to the dialog; bought chests pass only the id.
            if (_freeChest == true)
            {
                chestInfo.InitFree(_chestId, this);
            }
            else
            {
                chestInfo.InitBuy(_chestId);
            }
        }

        private void OnDestroy()
        {
            ChestClicked = null;
            InAppClicked = null;

            CancelTick(ref _freeChestTick);
            CancelTick(ref _limitedChestTick);
        }

        /// <summary>
        /// Takes the field by ref so that, after disposal, the field itself is cleared.
        /// </summary>
        private void CancelTick(ref ITickEvent tick)
        {
            if (tick != null)
            {
                tick.Dispose();
            }
            tick = null;
        }

        /// <summary>
        /// Removes the InitComplete handler added by InitInApp, so the payment manager no longer
        /// calls back into this tile.
        /// </summary>
        public void Dispose()
        {
            if (_payments != null)
            {
                _payments.InitComplete -= OnPaymentsInited;
            }
        }

        /// <summary>
        /// Returns the GameObject name that the Init* methods set, such as the chest id, product
        /// name, buff key or builder name.
        /// </summary>
        protected override string GetMarketManagerName()
        {
            return name;
        }

        protected override MarketType GetMarketManagerType()
        {
            return MarketType.Premium;
        }

    }
}
