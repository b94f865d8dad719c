/*
 * Drives a modal dialog for a set of training grounds, one tab per ground, where the player views
 * and fills a unit squad, assigns a hero, speeds up training or upgrades, and buys new grounds.
 * Init maps the tabs to grounds and marks each tab as owned, purchasable or locked. Every tab
 * click goes through OnTabSelected, which moves the model subscriptions to the chosen ground and
 * rebuilds either the squad panel or the upgrade panel. Model events for units and state call
 * OnTabSelected again to redraw. A self-restarting coroutine refreshes the training timer, and
 * DisposeTrainingGroundModel and OnDestroy remove the handlers and stop that coroutine.
 */
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Gui;
using Elravan.Resources;
using Elravan.SharedLogic;
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Formatter = Rambo.Utils.Formatter;

namespace Rambo.Gui.Controllers {
    public class TrainingDialog : GuiController {
        /// <summary>
        /// Seconds between training timer refreshes, used by OnTraining's WaitForSeconds.
        /// </summary>
        private const int _trainingTick = 1;

        [SerializeField]
        private Text _title;
        [SerializeField]
        private DialogTabsManager _tabsManager;
        [SerializeField]
        private Image _squadImage;
        [SerializeField]
        private Text _squadName;
        [SerializeField]
        private Text _squadLevel;
        [SerializeField]
        private SquadCapacityElement _squadCapacity;
        [SerializeField]
        private Button _squadStrengthenButton;
        [SerializeField]
        private Text _squadEmptySpaces;
        [SerializeField]
        private PriceElement _priceField;
        [SerializeField]
        private PriceElement _durationField;
        [SerializeField]
        private Text _fullSquadText;
        [SerializeField]
        private GameObject _squadBottomBlock;

        [SerializeField]
        private GameObject _squadBottomTrainingBlock;
        [SerializeField]
        private PriceElement _trainingTimer;
        [SerializeField]
        private Text _speedUpTrainingCost;

        [SerializeField]
        private GameObject _heroCardPrefab;
        [SerializeField]
        private Transform _heroCardContainer;

        [SerializeField]
        private GameObject _squadInfo;
        [SerializeField]
        private TrainingDialogUpgradingInfo _upgradingInfo;

        [SerializeField]
        private SpritesMap _spriteMap;

        private HeroCardElement _heroCard;

        /// <summary>
        /// Holds only tabs that have an owned ground. Purchasable and locked tabs have no entry.
        /// </summary>
        private Dictionary<TrainingDialogTab, TrainingGroundModel> _trainingGrounds;
        private List<ButtonHelpTooltip> _tooltips;
        /// <summary>
        /// The last tab whose ground was shown. Purchasable and locked clicks restore the selection
        /// to this tab, and model events redraw it.
        /// </summary>
        private TrainingDialogTab _prevSelectedTab;

        /// <summary>
        /// The ground whose UnitsChanged and StateChanged events this dialog is subscribed to. It
        /// is swapped only through DisposeTrainingGroundModel.
        /// </summary>
        private TrainingGroundModel _trainingGround;
        private int? _heroId;
        private string _unitDefId;
        private string _trainingGroundDefId;
        /// <summary>
        /// Taken from the map's item limit for the first ground's type. It stays 0 when no grounds
        /// are passed, which makes every tab locked.
        /// </summary>
        private int _trainingGroundsLimit;
        /// <summary>
        /// Together with _pendingCountChanged, records the one-shot trainingCountChanged handler so
        /// it can be removed if the state changes again or the dialog is destroyed.
        /// </summary>
        private Squad _pendingCountSquad;
        private Action<int?> _pendingCountChanged;

        /// <summary>
        /// mapItemId picks the tab to open first. If no ground matches it, the first tab is used.
        /// </summary>
        public void Init(List<TrainingGroundModel> trainingGrounds, int mapItemId) {
            _guiManager.TopChanged += OnTopChanged;

            _heroCard = _heroCardPrefab.InstantiateInParent<HeroCardElement>(_heroCardContainer, false);
            _heroCard.AddHeroClicked += OnAddHeroClicked;
            _heroCard.ChangeHeroClicked += OnHeroChangeClicked;
            _heroCard.HeroInfoClicked += OnHeroInfoClicked;

            int selectedTab = 0;
            _trainingGrounds = new Dictionary<TrainingDialogTab, TrainingGroundModel>();
            if (trainingGrounds != null && trainingGrounds.Count > 0) {
                _trainingGroundDefId = trainingGrounds[0].DefId;
                // The def id and limit come from the first ground only, so all grounds in the list
                // are assumed to share one def type.
                _trainingGroundsLimit = _dataCenter.MapModel.GetMapItemsLimit(trainingGrounds[0].Def.type);
            }
            _tooltips = new List<ButtonHelpTooltip>();
            for (int i = 0; i < _tabsManager.Tabs.Length; i++) {
                TrainingDialogTab tab = _tabsManager.Tabs[i] as TrainingDialogTab;
                // A tab with no ground is purchasable while its index is under the limit and
                // locked from there on. For example, with 2 owned grounds and a limit of 3, tab 2
                // is purchasable and tab 3 is locked. A tab with a ground is neither.
                tab.Appendable = (trainingGrounds == null || i >= trainingGrounds.Count) && i < _trainingGroundsLimit;
                tab.Locked = (trainingGrounds == null || i >= trainingGrounds.Count) && !(i < _trainingGroundsLimit);
                if (trainingGrounds != null && i < trainingGrounds.Count) {
                    TrainingGroundModel trainingGround = trainingGrounds[i];
                    _trainingGrounds.Add(tab, trainingGround);

                    if (trainingGround.ItemId == mapItemId) {
                        selectedTab = i;
                    }
                }

                var toolDial = tab.GetComponent<ButtonHelpTooltip>();
                if (toolDial != null) {
                    // The help tooltip is active only on locked tabs. It is still collected so
                    // OnTopChanged can hide it.
                    toolDial.enabled = tab.Locked;
                    _tooltips.Add(toolDial);
                }
            }
            _tabsManager.Init(selectedTab);
        }

        /// <summary>
        /// The four handlers route a tab click by index, so the tabs manager is expected to hold at
        /// least four tabs.
        /// </summary>
        [EventHandler]
        private void OnDialogTabSelected0() { OnTabSelected(_tabsManager.Tabs[0] as TrainingDialogTab); }

        [EventHandler]
        private void OnDialogTabSelected1() { OnTabSelected(_tabsManager.Tabs[1] as TrainingDialogTab); }

        [EventHandler]
        private void OnDialogTabSelected2() { OnTabSelected(_tabsManager.Tabs[2] as TrainingDialogTab); }

        [EventHandler]
        private void OnDialogTabSelected3() { OnTabSelected(_tabsManager.Tabs[3] as TrainingDialogTab); }

        /// <summary>
        /// Shows the price of one more ground, using the first ground's build cost, in a yes/no
        /// modal. Only "yes" continues to the purchase.
        /// </summary>
        private void ConfirmPurchaseTrainingGround() {
            MapItemDef itemDef = _dataCenter.Defs.mapItems[_trainingGroundDefId];
            PlayerResources playerResources = PlayerResources.Create(itemDef.buildCost);
            var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Modal);
            dialog.InitYesNoDialogWithArgs("buy_trainingground_confirm_title", "buy_trainingground_confirm_label", "purchase_button", "cancel_button");
            dialog.InitResView(playerResources, "real");
            dialog.OnYesCallback += OnTrainingGroundPurchaseConfirmed;
        }
        private void OnTrainingGroundPurchaseConfirmed() {
            MapItemDef itemDef = _dataCenter.Defs.mapItems[_trainingGroundDefId];
            // A def without a slot type causes no purchase at all.
            if (itemDef.slotType != null) {
                string slotId = _dataCenter.MapModel.GetAvailableSlot(itemDef.slotType);
                if (slotId == null) {
                    // Fails loudly when the map has no free slot of the needed type, naming the
                    // slot type and the def id.
                    throw new Exception("Нет доступного слота типа " + itemDef.slotType + " для установки объекта " + _trainingGroundDefId);
                }

                PlayerResources resourceSpend = PlayerResources.Create(itemDef.buildCost);
                ResourceSpendTool.Process(resourceSpend, true, _guiManager, _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.MapModel, _dataCenter.PlayerModel.Resources,
                        (enough, builders) => OnResourceSpentOnSlot(enough, _trainingGroundDefId, slotId));
            }
        }

        /// <summary>
        /// enough is false when the player lacks resources. The command then gets true as its last
        /// argument, and the camera moves to the new slot before the dialog closes.
        /// </summary>
        private void OnResourceSpentOnSlot(bool enough, string defId, string slotId) {
            _logic.Commands.BuyMapItemInSlot(defId, slotId, !enough);
            Vector3 point = _dataCenter.LocationView.LevelData.GetSlotPosition(slotId).position;
            CameraManager.Instance.SetLookPoint(point);
            Close();
        }

        /// <summary>
        /// Purchasable and locked tabs return early, so _prevSelectedTab keeps pointing at the
        /// shown ground and the tabs manager is moved back to it.
        /// </summary>
        private void OnTabSelected(TrainingDialogTab tab) {
            if (tab.Appendable) {
                ConfirmPurchaseTrainingGround();
                _tabsManager.OnTabSelected(_prevSelectedTab.gameObject);
                return;
            } else if (tab.Locked) {
                _tabsManager.OnTabSelected(_prevSelectedTab.gameObject);
                return;
            } else if (_trainingGrounds.ContainsKey(tab)) {
                // Unsubscribes from the old ground first, so events from a ground that is no
                // longer shown do not redraw this view. This also stops the old timer coroutine.
                DisposeTrainingGroundModel();
            
                _trainingGround = _trainingGrounds[tab];
                _trainingGround.UnitsChanged += OnUnitChanged;
                _trainingGround.StateChanged += OnStateChanged;
            
                // SelectedTab is zero-based. The third tab (index 2) shows 3 in the title.
                _title.text = Elravan.Locale.Locale.TryGet("training_dialog_title", _tabsManager.SelectedTab + 1).ToUpperInvariant();

                SquadModel squad = _dataCenter.SquadsModel.GetSquadByTrainingGround(_trainingGround.ItemId);
                _unitDefId = squad.defId;
                _heroId = squad.heroId;

                _heroCard.Init(_dataCenter, _logic, _heroId.HasValue ? new HeroCardElement.Data.Owned { HeroId = _heroId.Value } : null, _guiManager);
            
                // A ground in the "upgrade" state shows the upgrade panel in place of the squad
                // panel.
                if (_trainingGround.State.stateId == "upgrade") {
                    InitializeUpgrading();
                } else {
                    InitializeSquad(_logic.Defs.units[_unitDefId], squad.count);
                }
            }
            _prevSelectedTab = tab;
        }

        private void InitializeUpgrading() {
            _squadInfo.SetActive(false);
            _upgradingInfo.gameObject.SetActive(true);
            _upgradingInfo.Init(_trainingGround, _logic.TimeProvider);
        }

        /// <summary>
        /// existedUnitsCount is the squad's stored count. In the training state it is raised by the
        /// units already trained since training started.
        /// </summary>
        private void InitializeSquad(UnitDef unit, int existedUnitsCount) {
            _squadInfo.SetActive(true);
            _upgradingInfo.gameObject.SetActive(false);

            _squadName.text = Elravan.Locale.Locale.TryGet(unit.name);

            int unitLevel = _dataCenter.ResearchModel.GetUnitLevel(_unitDefId);
            // The research level indexes the unit's levels array directly and is shown one higher,
            // so level 0 reads as 1.
            UnitLevelDef unitLevelDef = unit.levels[unitLevel];
            _squadLevel.text = Elravan.Locale.Locale.TryGet("formated_level", unitLevel + 1);

            PlayerResources unitResources = PlayerResources.Create(unitLevelDef.buyCost);

            bool isTraining = _trainingGround.State.stateId == "training";
            _squadBottomBlock.SetActive(!isTraining);
            _squadBottomTrainingBlock.SetActive(isTraining);

            int capacity = _trainingGround.CalculateUnitCapacity();
            int existedSpace = existedUnitsCount;
            if (!isTraining) {
                // Free places are priced and timed per unit. For example, capacity 10, 7 units and
                // 50 bucks per unit give "+3", a price of 150 and three training durations.
                int emptyCapacity = capacity - existedUnitsCount;
                _priceField.Init(_spriteMap.GetSprite("bucks"), emptyCapacity * unitResources.GetResource("bucks"), !_dataCenter.PlayerModel.IsResourcesEnough(unitResources));
                _durationField.Init(_spriteMap.GetSprite("time"), Converter.MsToFormatedString(unitLevelDef.trainDuration * emptyCapacity));

                // When the squad is full, the price, duration and strengthen controls are hidden
                // and only the full-squad text shows.
                _squadEmptySpaces.gameObject.SetActive(emptyCapacity > 0);
                _priceField.gameObject.SetActive(emptyCapacity > 0);
                _durationField.gameObject.SetActive(emptyCapacity > 0);
                _squadStrengthenButton.gameObject.SetActive(emptyCapacity > 0);
                _squadEmptySpaces.text = "+" + emptyCapacity;
                _fullSquadText.gameObject.SetActive(emptyCapacity <= 0);
            } else {
                // Whole units finished so far equal the elapsed time divided by one unit's
                // duration, cut down to a whole number. With 25000 ms elapsed and 10000 ms per
                // unit, 2 units count as done.
                long trainedUnits = (long)((_logic.TimeProvider.GetTime() - _trainingGround.State.startTime) / unitLevelDef.trainDuration);
                existedSpace += (int)trainedUnits;
                UpdateTimer();
                // Starts the one-second refresh loop. It ends when the state leaves "training" or
                // when DisposeTrainingGroundModel stops all coroutines.
                StartCoroutine(OnTraining());
            }

            _squadCapacity.Init(capacity, existedSpace);

            IResource<Sprite> squadSprite = ResourceStorage.Instance.Get<Sprite>(unit.icon);
            // The icon loads through a callback, so the image may update after this method
            // returns.
            squadSprite.GetAsset(delegate (Sprite sprite) {
                _squadImage.sprite = sprite;
                _squadImage.SetNativeSize();
            });
        }

        private void OnHeroInfoClicked() {
            // Reads _heroId.Value, so this is only reached from a card that was given an owned
            // hero.
            _guiManager.Show<InfoHeroDialog>(DisplayMode.Modal).Init(_heroId.Value, _logic.Data.self.heroes.Values, false);
        }

        /// <summary>
        /// When another controller rises to the top, open tooltips on this dialog's tabs are
        /// hidden.
        /// </summary>
        private void OnTopChanged(GuiControllerBase controller) {
            if (controller != this
                && _tooltips != null) {
                foreach (ButtonHelpTooltip tooltip in _tooltips) {
                    tooltip.Hide();
                }
            }
        }

        private void OnHeroChangeClicked() {
            // The grounds and the current item id are captured in locals so the callback can
            // reopen a new dialog on the same tab after this one has closed.
            Close();

            List<TrainingGroundModel> trainingGrounds = _trainingGrounds.Values.ToList();
            int mapItemId = _trainingGround.ItemId;

            _guiManager.Show<ScreenHeroSelect>(DisplayMode.Screen).Init(CurrentHeroData, () => {
                _guiManager.Show<TrainingDialog>(DisplayMode.Modal).Init(trainingGrounds, mapItemId);
            });
        }

        public void OnSquadChangeClicked() {
            Close();

            _guiManager.Show<UnitSelectDialog>(DisplayMode.Modal).InitRecruit(_trainingGround);
        }

        public void OnSquadStrengthenClicked() {
            // Checks that one more unit fits. The required space times (current units + 1) must
            // not exceed the ground's capacity. For example, space 2 with 4 units needs 10 and
            // fits capacity 10, but 5 units need 12 and show the warning.
            int unitSpace = _dataCenter.Defs.units[_unitDefId].requiredSpace;
            int capacity = _trainingGround.CalculateCapacity();
            unitSpace *= _trainingGround.CalculateUnitCount() + 1;
            if (unitSpace > capacity) {
                var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Modal);
                dialog.InitOkDialog("not enough space", string.Format("not enough space:\nrequired:{0}\nactual:{1}", unitSpace, capacity), "okay.jpg");
            } else {
                // The callback recruits even when resources fall short and passes that fact as
                // !enough. Close is passed to the spend tool as a separate callback.
                ResourceSpendTool.Process(_trainingGround.CalculateUnitRecruitCost(_unitDefId), _guiManager, _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.PlayerModel.Resources,
                        (enough, builders) => _trainingGround.RecruitUnits(_unitDefId, !enough),
                        Close);
            }
        }

        /// <summary>
        /// Built anew on each read, tying the hero choice to the current ground's item id.
        /// </summary>
        private HeroActionData CurrentHeroData {
            get { return new HeroActionData {
                Type = HeroActionType.Squad,
                SquadId = _trainingGround.ItemId
            }; }
        }

        private void OnAddHeroClicked() {
            Close();
            // With no heroes owned, the premium market opens in place of hero selection.
            if (_dataCenter.HeroesModel.Heroes.Count > 0) {
                List<TrainingGroundModel> trainingGrounds = _trainingGrounds.Values.ToList();
                int mapItemId = _trainingGround.ItemId;

                _guiManager.TryGetOrCreate<ScreenHeroSelect>(DisplayMode.Screen).Init(CurrentHeroData, () => {
                    _guiManager.Show<TrainingDialog>(DisplayMode.Modal).Init(trainingGrounds, mapItemId);
                });
            } else {
                _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen).Init(MarketType.Premium, true);
            }
        }

        public void OnSpeedUpClicked() {
            // GetSpeedUpCost also refreshes the on-screen timer as a side effect.
            PlayerResources cost = GetSpeedUpCost();
            SimpleDialog dialog = SpeedupDialog.Show(_guiManager, new StringsEntry("speed_up_dialog_label", "training_speed_up_dialog_question", _logic.Defs.units[_unitDefId].name),
                cost, _trainingGround.SpeedUp);
            if (dialog != null) {
                // The dialog closes when the speed-up dialog sends the player to the shop.
                dialog.OnShopEntered += Close;
            }
        }

        /// <summary>
        /// Speeds up the upgrade state, taking its label and cost from the ground's ticking state
        /// info instead of the training cost.
        /// </summary>
        public void SpeedUpUpgradeClick() {
            SimpleDialog dialog = SpeedupDialog.Show(_guiManager, _trainingGround.TickingStateInfo.SpeedUpEntry,
                _trainingGround.TickingStateInfo.GetSpeedUpCost(), _trainingGround.SpeedUp);
            if (dialog != null) {
                dialog.OnShopEntered += Close;
            }
        }

        private void OnUnitChanged() {
            int capacity = _trainingGround.CalculateUnitCapacity();
            int existedSpace = _trainingGround.CalculateUnitCount();
            _squadCapacity.Init(capacity, existedSpace);

            // Once no free capacity is left, the whole tab is rebuilt so the full-squad layout
            // replaces the price controls.
            if (capacity - existedSpace == 0) {
                OnTabSelected(_prevSelectedTab.GetComponent<TrainingDialogTab>());
            }
        }

        private void OnStateChanged(int itemId) {
            // On entering training before the squad's training count is known, the redraw waits
            // for that count. Drawing now would otherwise count trained units without it.
            if (_trainingGround.State.stateId == "training") {
                Squad squad = _logic.Data.self.squads[_trainingGround.ItemId];
                if (!squad.units.trainingCount.HasValue) {
                    // Any earlier pending handler is removed first, so at most one handler waits
                    // at a time.
                    ReleasePendingCountChanged();
                    // The handler is declared first and then assigned, so the lambda can
                    // unsubscribe itself after its first call.
                    Action<int?> cb = null;
                    cb = (int? count) => {
                        squad.units.trainingCountChanged -= cb;
                        _pendingCountSquad = null;
                        _pendingCountChanged = null;
                        OnTabSelected(_prevSelectedTab.GetComponent<TrainingDialogTab>());
                    };
                    squad.units.trainingCountChanged += cb;
                    _pendingCountSquad = squad;
                    _pendingCountChanged = cb;
                    return;
                }
            }
            OnTabSelected(_prevSelectedTab.GetComponent<TrainingDialogTab>());
        }

        /// <summary>
        /// Clears the pending pair whether or not a handler was attached, so the call can be
        /// repeated.
        /// </summary>
        private void ReleasePendingCountChanged() {
            if (_pendingCountSquad != null) {
                _pendingCountSquad.units.trainingCountChanged -= _pendingCountChanged;
            }
            _pendingCountSquad = null;
            _pendingCountChanged = null;
        }

        private void UpdateTimer() {
            _speedUpTrainingCost.text = Formatter.SplitNumber((long)GetSpeedUpCost().GetResource("real"));
        }

        private PlayerResources GetSpeedUpCost() {
            // The remaining milliseconds are rounded up to whole seconds. For example, 4300 ms
            // left becomes 5 s and then 5000 ms, so the timer never shows less time than is left.
            int duration = Mathf.CeilToInt((float) ((_trainingGround.State.endTime - _logic.TimeProvider.GetTime()) / 1000f)) * 1000;
            _trainingTimer.Init(_spriteMap.GetSprite("time"), Converter.MsToFormatedString(duration));

            return _trainingGround.GetTrainingSpeedUpCost();
        }

        /// <summary>
        /// Reschedules itself once per tick only while the ground is still training.
        /// </summary>
        private IEnumerator OnTraining() {
            yield return new WaitForSeconds(_trainingTick);
            if (_trainingGround.State.stateId == "training") {
                UpdateTimer();
                StartCoroutine(OnTraining());
            }
        }

        private void OnDestroy() {
            _guiManager.TopChanged -= OnTopChanged;

            // The pending count handler and the model handlers are removed here, so a destroyed
            // dialog receives no more squad or ground events.
            ReleasePendingCountChanged();
            DisposeTrainingGroundModel();
            _trainingGrounds = null;

            if (_heroCard != null) {
                _heroCard.AddHeroClicked -= OnAddHeroClicked;
                _heroCard.ChangeHeroClicked -= OnHeroChangeClicked;
                _heroCard.HeroInfoClicked -= OnHeroInfoClicked;
            }
        }

        private void DisposeTrainingGroundModel() {
            if (_trainingGround != null) {
                _trainingGround.UnitsChanged -= OnUnitChanged;
                _trainingGround.StateChanged -= OnStateChanged;
            }

            // Clearing _unitDefId and stopping coroutines resets the state of the old ground
            // before another one is bound.
            _unitDefId = null;
            StopAllCoroutines();
        }
    }
}
