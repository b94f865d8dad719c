/*
 * Builds the action buttons for a map item's menu and runs their handlers. The static Create picks
 * one nested subclass. On a carrier state, factory and club models get their own controllers and
 * other models get the generic clan one; otherwise the player-base controller is used. Create then
 * sets the model, GUI manager and menu manager that the handlers use. Callers pass a dictionary to
 * AddMenuButtons, mapping button types to actions, and call UpdateSpeedUpCost to refresh speed-up
 * labels while a timer runs. Some handlers replace the menu's buttons through the menu manager to
 * offer a second level of choices.
 */
using Elravan.Audio;
using Elravan.Gui;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Models.ClanBase;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using Resources = Rambo.Models.PlayerResources;
using WindowDisplayMode = Elravan.Gui.DisplayMode;

namespace Rambo.Views
{
    /// <summary>
    /// The private constructor means only nested classes can derive, so Create is the only way to
    /// obtain a controller.
    /// </summary>
    public abstract class MapItemButtonsController : IDisposable
    {
        protected IMapItemModel _model;
        private GuiManager _guiManager;
        private LocationMapItemMenuManager _menuManager;

        private MapItemButtonsController() { }

        public static MapItemButtonsController Create(GameState state, IMapItemModel model, DataCenter dataCenter, GuiManager guiManager, LocationMapItemMenuManager menuManager)
        {
            MapItemButtonsController controller = null;
            // All clan controllers receive the shared speed-up thresholds, the player model and
            // the data center; ClanFactoryModel is tested before ClanClubModel.
            if (state.IsCarrier)
            {
                if (model is ClanFactoryModel)
                {
                        controller = new ClanFactoryButtonsController(dataCenter.Defs.commonVariables.speedupValues, dataCenter.PlayerModel, dataCenter);
                }
                else if (model is ClanClubModel)
                {
                        controller = new ClanClubButtonsController(dataCenter.Defs.commonVariables.speedupValues, dataCenter.PlayerModel, dataCenter);
                }
                else
                {
                    controller = new ClanMapItemButtonsController(dataCenter.Defs.commonVariables.speedupValues, dataCenter.PlayerModel, dataCenter);
                }
            }
            else
            {
                controller = new PlayerBaseMapItemButtonsController(dataCenter.MapModel.IsPrimaryOwnedMap());
            }
            // These fields are set after construction, so no subclass constructor may rely on
            // _model, _guiManager or _menuManager.
            controller._model = model;
            controller._guiManager = guiManager;
            controller._menuManager = menuManager;
            return controller;
        }

        public virtual void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            // Info, and Upgrade for upgradable items on the primary map, are offered only when
            // idle; Dictionary.Add throws if a subclass adds the same key again.
            if (_model.State.IsIdle())
            {
                buttons.Add(CanvasButtonType.Info, OnInfoViewed);
                if (_model.IsUpgradable && IsPrimaryMap)
                {
                    buttons.Add(CanvasButtonType.Upgrade, OnUpgradeClicked);
                }
            }
        }

        public void Dispose()
        {
            _model = null;
            _guiManager = null;
        }

        public void UpdateSpeedUpCost()
        {
            // Does nothing when the model has no running timer.
            ITickingStateInfo tickInfo = _model.TickingStateInfo;
            if (tickInfo != null)
            {
                UpdateSpeedupCost(tickInfo);
            }
        }

        protected abstract bool IsPrimaryMap { get; }

        protected abstract void UpdateSpeedupCost(ITickingStateInfo tickInfo);

        protected abstract void OnUpgradeClicked();

        protected void OnInfoViewed()
        {
            _guiManager.Show<InfoDialog>(WindowDisplayMode.Hiding, true).Init(_model);
        }

        protected void ShowSpeedUpDialog(Resources cost, StringsEntry entry, Action callback)
        {
            SpeedupDialog.Show(_guiManager, entry, cost, callback);
        }

        #region PlayerBaseMapItemButtonsController private class

        private class PlayerBaseMapItemButtonsController : MapItemButtonsController
        {
            private readonly bool _isPrimaryMap;

            /// <summary>
            /// The flag comes from whether the data center's map is the primary owned map, and it
            /// hides Upgrade elsewhere.
            /// </summary>
            public PlayerBaseMapItemButtonsController(bool isPrimaryMap)
            {
                _isPrimaryMap = isPrimaryMap;
            }

            protected override void OnUpgradeClicked()
            {
                _guiManager.Show<UpgradeDialog>(WindowDisplayMode.Hiding, true).Init(_model);
            }

            protected override bool IsPrimaryMap { get { return _isPrimaryMap; } }

            public override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
            {
                base.AddMenuButtons(buttons);

                // A busy item gets Abort and a single full SpeedUp instead of the time-step
                // buttons used by clan items.
                if (!_model.State.IsIdle())
                {
                    buttons.Add(CanvasButtonType.Abort, OnAborted);
                    buttons.Add(CanvasButtonType.SpeedUp, OnSpeedUpClicked);
                }
            }

            protected override void UpdateSpeedupCost(ITickingStateInfo tickInfo)
            {
                if (_menuManager != null)
                {
                    // Passes zero and no label, refreshing only the single SpeedUp button from the
                    // timer info.
                    _menuManager.SetupButton(tickInfo, CanvasButtonType.SpeedUp, 0, null);
                }
            }

            private void OnAborted()
            {
                // The title and text come from the timer's abort entry, with the item's localized
                // name as argument; the abort itself runs only from the dialog's no-callback.
                SimpleDialog dialog = _guiManager.Show<SimpleDialog>(WindowDisplayMode.Hiding, true);
                dialog.InitYesNoDialogWithArgs(_model.TickingStateInfo.AbortEntry.Title, _model.TickingStateInfo.AbortEntry.Text, "cancel_button", "stop_button", Elravan.Locale.Locale.TryGet(_model.MapItemDef.name));
                dialog.OnNoCallback += OnAbortConfirmed;
            }

            private void OnSpeedUpClicked()
            {
                // The cost is read at click time, and confirming calls the model's SpeedUp.
                Resources cost = _model.TickingStateInfo.GetSpeedUpCost();
                var entry = _model.TickingStateInfo.SpeedUpEntry;
                ShowSpeedUpDialog(cost, entry, _model.SpeedUp);
            }

            private void OnAbortConfirmed()
            {
                _model.Abort();
                AudioSystem.Instance.PlaySound(AudioLibrary.Sound_build_canceled);
            }
        }

        #endregion

        #region ClanMapItemButtonsController private class

        private class ClanMapItemButtonsController : MapItemButtonsController
        {
            #region Fields

            protected readonly PlayerModel _playerModel;

            protected readonly DataCenter _dataCenter;

            /// <summary>
            /// Thresholds for each time button, in the order of _speedUpByTimeButtons; at least
            /// three entries are needed, because the loops index this array once per button.
            /// </summary>
            private readonly int[] _speedupValues;

            /// <summary>
            /// Three fixed button slots; every slot loop in this class and its subclasses is
            /// bounded by this length.
            /// </summary>
            protected readonly CanvasButtonType[] _speedUpByTimeButtons = {CanvasButtonType.SpeedUpByTime1, CanvasButtonType.SpeedUpByTime2, CanvasButtonType.SpeedUpByTime3};

            #endregion

            public ClanMapItemButtonsController(int[] speedupValues, PlayerModel playerModel, DataCenter dataCenter)
            {
                _speedupValues = speedupValues;
                _playerModel = playerModel;
                _dataCenter = dataCenter;
            }

            /// <summary>
            /// Clan items always count as primary, so Upgrade depends only on the model being idle
            /// and upgradable.
            /// </summary>
            protected override bool IsPrimaryMap { get { return true; } }

            public override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
            {
                base.AddMenuButtons(buttons);
                if (!_model.State.IsIdle())
                {
                    ITickingStateInfo tickInfo = _model.TickingStateInfo;
                    if (tickInfo == null)
                    {
                        return;
                    }
                    long timeLeft = tickInfo.GetRemainingTime();

                    // A slot offers its threshold while the time left exceeds it. The first slot
                    // whose threshold reaches the time left finishes the timer instead, and the
                    // list stops there. With thresholds 60000, 600000 and 3600000 ms and 300000 ms
                    // left, slot one speeds up by 60000, slot two finishes 300000, and slot three
                    // is not added.
                    for (int i = 0; i < _speedUpByTimeButtons.Length; i++)
                    {
                        int speedupValue = _speedupValues[i];
                        if (timeLeft > speedupValue)
                        {
                            // speedupValue is declared inside the loop body, so each lambda
                            // captures its own copy.
                            buttons.Add(_speedUpByTimeButtons[i], () => OnSpeedUpByTimeClicked(speedupValue, tickInfo));
                        }
                        else
                        {
                            // timeLeft is captured when the menu is built; OnSpeedUpByTimeClicked
                            // caps it again to the time left at click time.
                            buttons.Add(_speedUpByTimeButtons[i], () => OnSpeedUpByTimeClicked(timeLeft, tickInfo));
                            break;
                        }
                    }
                }
            }

            protected override void UpdateSpeedupCost(ITickingStateInfo tickInfo)
            {
                if (_menuManager == null)
                {
                    return;
                }
                long timeLeft = tickInfo.GetRemainingTime();

                bool labelSetted = false;
                var showButtonCount = 0;
                // Unlike AddMenuButtons, this loop does not break, so the flag makes sure only the
                // first slot not exceeded is labelled as finishing; later slots are left
                // untouched.
                for (int i = 0; i < _speedUpByTimeButtons.Length ; i++)
                {
                    int speedupValue = _speedupValues[i];
                    if (timeLeft > speedupValue)
                    {
                        _menuManager.SetupButton(tickInfo, _speedUpByTimeButtons[i], speedupValue);
                        showButtonCount++;
                    }
                    else if (!labelSetted)
                    {
                        _menuManager.SetupButton(tickInfo, _speedUpByTimeButtons[i], timeLeft, Elravan.Locale.Locale.TryGet("speedup_building_finish"));
                        showButtonCount++;
                        labelSetted = true;
                    }
                }

                // When the menu holds more buttons than are still valid, it is rebuilt from
                // AddMenuButtons. For example, three slots would be rebuilt once only 50000 ms
                // remain below a 60000 threshold.
                if (_menuManager.ButtonsCount() > showButtonCount)
                {
                    var buttons = new Dictionary<CanvasButtonType, UnityAction>();
                    AddMenuButtons(buttons);
                    _menuManager.InitButtons(buttons);
                }
            }

            protected override void OnUpgradeClicked()
            {
                _guiManager.Show<ClanUpgradeDialog>(WindowDisplayMode.Hiding, true).Init(_model);
            }

            private void OnSpeedUpByTimeClicked(long speedupTime, ITickingStateInfo tickInfo)
            {
                long speedUpTimeValue = speedupTime;
                long timeLeft = tickInfo.GetRemainingTime();
                // The time left may have shrunk since the menu was built, so the requested step is
                // capped to it.
                if (timeLeft < speedupTime)
                {
                    speedUpTimeValue = timeLeft;
                }
                Resources cost = tickInfo.GetSpeedUpCostByTime(speedUpTimeValue);
                // The dialog text gets the formatted duration, the real-currency cost and the
                // player's current real-currency balance.
                var entry = new StringsEntry("speedup_dialog_title", Elravan.Locale.Locale.TryGet("speedup_dialog_part_desc", speedUpTimeValue.MsToFormatedString(false, false), cost["real"],
                    _playerModel.GetResource("real")), _model.MapItemDef.name);
                // The lambda captures the capped value, so confirming speeds up by the amount the
                // dialog showed.
                ShowSpeedUpDialog(cost, entry, () => _model.SpeedUpClanMapItem(speedUpTimeValue));
            }
        }

        #endregion

        #region ClanFactoryButtonsController private class

        private class ClanFactoryButtonsController : ClanMapItemButtonsController
        {
            /// <summary>
            /// Duration in milliseconds of each isotope speed-up option, one per configured count.
            /// </summary>
            private readonly int[] _isoSpeedupValues;

            public ClanFactoryButtonsController(int[] speedupValues, PlayerModel playerModel, DataCenter dataCenter)
                : base(speedupValues, playerModel, dataCenter)
            {
                double factoryTickTimeout = _dataCenter.Defs.clan.factoryTickTimeout;
                int[] speedupVals =  _dataCenter.Defs.clan.factorySpeedUpCounts;
                List<int> times = new List<int>();
                for (int i = 0; i < speedupVals.Length; i++)
                {
                    // Each option lasts its tick count times the tick timeout, truncated to int;
                    // counts 1 and 3 with a 3600000 timeout give 3600000 and 10800000.
                    times.Add((int)(speedupVals[i] * factoryTickTimeout));
                }
                
                _isoSpeedupValues = times.ToArray();
            }
            public override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
            {
                base.AddMenuButtons(buttons);
                // Checks the raw state id rather than IsIdle, and adds SpeedUp next to the base
                // Info and Upgrade buttons.
                if (_model.State.stateId == "idle")
                {
                    buttons.Add(CanvasButtonType.SpeedUp, OnSpeedUpClicked);
                }
            }

            private void OnSpeedUpClicked()
            {
                // Replaces the menu with one button per option, capped at three slots, then fills
                // each with its duration and real-currency cost. The cast relies on Create giving
                // this controller only to ClanFactoryModel items.
                _menuManager.InitButtons(GetFactorySpeedUpButtons());
                ClanFactoryModel factory = _model as ClanFactoryModel;

                // prepare promiss for info
                for (int i = 0; i < _isoSpeedupValues.Length && i < _speedUpByTimeButtons.Length; i++)
                {
                    _menuManager.SetButtonValue(_speedUpByTimeButtons[i], _isoSpeedupValues[i].MsToFormatedString(false, false));
                    PlayerResources isoCost = factory.GetIsoSpeedUpCost(i);
                    _menuManager.SetExtraButtonInfo(_speedUpByTimeButtons[i], isoCost["real"].ToString());
                }
            }

            private Dictionary<CanvasButtonType, UnityAction> GetFactorySpeedUpButtons()
            {
                var result = new Dictionary<CanvasButtonType, UnityAction>();
                
                for (int i = 0; i < _isoSpeedupValues.Length; i++)
                {
                    if (i >= _speedUpByTimeButtons.Length)
                    {
                        break;
                    }
                    // Copies the loop counter, because a for variable is shared across iterations
                    // and every lambda would otherwise see the final index.
                    int idx = i;
                    result.Add(_speedUpByTimeButtons[i], () => OnSpeedUpClicked(idx));
                }

                return result;
            }

            private void GetSpeedUpParams(ClanFactoryModel factory, int speedUpIdx,
                out ClanResources profit, out Resources cost)
            {
                cost = factory.GetIsoSpeedUpCost(speedUpIdx);
                var baseProfit = factory.GetRate();
                int speedUpTime = _isoSpeedupValues[speedUpIdx];
                // Converts milliseconds to hours, so the rate is applied as an hourly amount and
                // truncated per resource; a rate of 120 over 10800000 ms gives 360.
                float speedUpHours = speedUpTime / (1000.0f * 60 * 60);
                Dictionary<string, int> profitData = new Dictionary<string, int>();
                foreach (var itemKey in baseProfit.Keys)
                {
                    profitData[itemKey] = (int)(baseProfit[itemKey] * speedUpHours);
                }
                profit = ClanResources.Create(profitData);
            }

            private void OnSpeedUpClicked(int speedUpIdx)
            {
                ClanFactoryModel factory = _model as ClanFactoryModel;
                Resources cost;
                ClanResources profit;
                GetSpeedUpParams(factory, speedUpIdx, out profit, out cost);
                int ammoCap = _dataCenter.ClanManager.GetResourceCapacity("ammo");
                // Ammo missing from the clan's resources counts as zero.
                int currentAmmo = _dataCenter.ClanManager.OwnClan.resources.ContainsKey("ammo") ? _dataCenter.ClanManager.OwnClan.resources["ammo"] : 0;
                
                // capacity is full 
                if (currentAmmo >= ammoCap)
                {
                    var dialog = _guiManager.Show<SimpleDialog>(WindowDisplayMode.Hiding, true);
                    dialog.InitOkDialog("speedup_factory_dialog_title", "speedup_factory_full_dialog_part_desc", "ok_button");
                    return;
                }

                StringsEntry entry;
                // oversize speedup try
                if (currentAmmo + profit["ammo"] > ammoCap)
                {
                    PlayerResources lowerCost;
                    ClanResources lowerProfit;

                    // Steps down to the cheapest option that still fills the store. With a cap of
                    // 1000, 800 held and profits 150, 450 and 900, clicking the third option moves
                    // to the second (1250 reaches the cap) and stops there, because the first
                    // gives only 950.
                    while (speedUpIdx > 0)
                    {
                        int lowerSpeedUpIdx = speedUpIdx - 1;
                        GetSpeedUpParams(factory, lowerSpeedUpIdx, out lowerProfit, out lowerCost);

                        // lower speedup still fills the capacity
                        if (currentAmmo + lowerProfit["ammo"] >= ammoCap)
                        {
                            cost = lowerCost;
                            speedUpIdx = lowerSpeedUpIdx;
                        }
                        else
                        {
                            break;
                        }
                    }
                    Dictionary<string, int> newProfit = new Dictionary<string, int>();
                    // The dialog offers only the ammo that fits, 200 in that example, instead of
                    // the full profit.
                    newProfit.Add("ammo", ammoCap - currentAmmo);
                    profit = ClanResources.Create(newProfit);
                    entry = new StringsEntry("speedup_factory_dialog_title",
                        Elravan.Locale.Locale.TryGet("speedup_factory_almost_full_dialog_part_desc", cost["real"]),
                        _model.MapItemDef.name);
                }
                else
                {
                    entry = new StringsEntry("speedup_factory_dialog_title",
                        Elravan.Locale.Locale.TryGet("speedup_factory_dialog_part_desc", _isoSpeedupValues[speedUpIdx].MsToFormatedString(false, false), cost["real"],
                        profit["ammo"]),
                        _model.MapItemDef.name);
                }
                // The lambda captures speedUpIdx itself, so it uses the index after any step-down.
                ShowFactorySpeedUpDialog(cost, profit, entry, () => factory.SpeedUpIsotopes(speedUpIdx));
            }

            private void ShowFactorySpeedUpDialog(Resources cost, Resources reward, StringsEntry entry, Action callback)
            {
                var dialog = SpeedupDialog.Show(_guiManager, entry, cost, callback);
                // Adds a reward view to the shared speed-up dialog, passing the reward together
                // with "real".
                dialog.InitResView(reward, "real");
            }
        }

        #endregion
        #region ClanClubButtonsController private class
        private class ClanClubButtonsController : ClanMapItemButtonsController
        {
            public ClanClubButtonsController(int[] speedupValues, PlayerModel playerModel, DataCenter dataCenter)
                : base(speedupValues, playerModel, dataCenter)
            {
            }
            /// <summary>
            /// True only after the research SpeedUp button has switched the menu to perk speed-up
            /// steps; every AddMenuButtons call resets it, which also ends that mode when the menu
            /// is rebuilt.
            /// </summary>
            private bool _isInSpeedupResearchMode;
            public override void AddMenuButtons(System.Collections.Generic.Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
            {
                _isInSpeedupResearchMode = false;
                base.AddMenuButtons(buttons);
                var isResearching = (_model as ClanClubModel).IsInResearchState;
                if (isResearching)
                {
                    // Upgrade is dropped while research runs. Research is offered whenever the
                    // item is neither building nor upgrading, and SpeedUp during research opens
                    // the perk steps.
                    buttons.Remove(CanvasButtonType.Upgrade);
                }
                if (!_model.State.IsBuilding() && !_model.State.IsUpgrading())
                {
                    buttons.Add(CanvasButtonType.Research, OnResearchClicked);
                }
                if (isResearching)
                {
                    buttons.Add(CanvasButtonType.SpeedUp, OnSpeedUpResearchClicked);
                }
            }
            protected override void UpdateSpeedupCost(ITickingStateInfo tickInfo)
            {
                var isResearching = (_model as ClanClubModel).IsInResearchState;
                // In perk mode the slots come from the clan manager's perk speed-up data. Hidden
                // slots are skipped, the last slot finishes the remaining time with a label, and
                // the others show their step value cast to int.
                if (_isInSpeedupResearchMode)
                {
                    if (_menuManager == null)
                    {
                        return;
                    }

                    long timeLeft = tickInfo.GetRemainingTime();
                    int shownButtonsCount = 0;
                    for (int i = 0; i < _speedUpByTimeButtons.Length; i++)
                    {
                        long speedupValue;
                        int inc;
                        bool isItemLast;
                        bool isOkToShow;
                        _dataCenter.ClanManager.GetPerkSpeedUpValues(i, out speedupValue, out inc, out isItemLast, out isOkToShow);
                        if (!isOkToShow)
                        {
                            continue;
                        }
                        if (isItemLast)
                        {
                            _menuManager.SetupButton(tickInfo, _speedUpByTimeButtons[i], timeLeft, Elravan.Locale.Locale.TryGet("speedup_building_finish"));
                        }
                        else
                        {
                            _menuManager.SetupButton(tickInfo, _speedUpByTimeButtons[i], (int)speedupValue);
                        }
                        ++shownButtonsCount;
                    }
                    // Rebuilding calls AddMenuButtons, which resets the mode, so a shrinking slot
                    // list returns the menu to normal.
                    if (_menuManager.ButtonsCount() > shownButtonsCount)
                    {
                        var buttons = new System.Collections.Generic.Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction>();
                        AddMenuButtons(buttons);
                        _menuManager.InitButtons(buttons);
                    }
                }
                else if (!isResearching)
                {
                    base.UpdateSpeedupCost(tickInfo);
                }
            }

            private void OnResearchClicked()
            {
                _guiManager.Show<LaboratoryWindow>(WindowDisplayMode.Hiding, true).Init();
            }

            private void OnSpeedUpResearchClicked()
            {
                _isInSpeedupResearchMode = true;
                _menuManager.InitButtons(GetSpeedUpButtons());
                // Refreshed immediately, so the new buttons get their values without waiting for
                // the next update.
                UpdateSpeedupCost(_model.TickingStateInfo);
            }

            private Dictionary<CanvasButtonType, UnityAction> GetSpeedUpButtons()
            {
                var result = new Dictionary<CanvasButtonType, UnityAction>();

                for (int i = 0; i < _speedUpByTimeButtons.Length; i++)
                {
                    long speedupValue;
                    int inc;
                    bool isItemLast;
                    bool isOkToShow;
                    _dataCenter.ClanManager.GetPerkSpeedUpValues(i, out speedupValue, out inc, out isItemLast, out isOkToShow);
                    if (!isOkToShow)
                    {
                        continue;
                    }
                    // Per-iteration copy for the lambda; skipped slots leave gaps, so each button
                    // keeps the same index as its perk step.
                    var idx = i;
                    result.Add(_speedUpByTimeButtons[i], () => OnSpeedUpClicked(idx));
                }
                return result;
            }

            private void OnSpeedUpClicked(int speedUpIdx)
            {
                // Requests the perk speed-up without a confirmation dialog and with a null
                // callback, then clears the map selection.
                _dataCenter.ClanManager.SpeedupPerk(speedUpIdx, null);
                MapItemBase.ClearSelection();
            }
        }
        #endregion
    }
}
