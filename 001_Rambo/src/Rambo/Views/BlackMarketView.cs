/*
 * Adds a black market entry to a map item's menu and keeps the menu current. Init subscribes to
 * the model's StatusUpdated, and each update rebuilds and shows the menu through InitAndShowMenu.
 * OnDestroy unsubscribes before the base teardown runs.
 */
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine.Events;

namespace Rambo.Views
{
    /// <summary>
    /// Black market: while idle on the player's own base it offers the black market dialog; its menu
    /// is rebuilt whenever the market's status changes.
    /// </summary>
    public class BlackMarketView : MapItemView<BlackMarketModel>
    {
        public override void Init(IMapItemModel model, ITickScheduler tickScheduler, DataCenter dataCenter, Gui.GuiManager guiManager, bool swappable, Assets.Scripts.Rambo.Views.IDamageStateProxy damageProxy)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable, damageProxy);
            // Removed again in OnDestroy, so status updates after the view is gone do not rebuild
            // its menu.
            _model.StatusUpdated += OnStatusUpdated;
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            base.AddMenuButtons(buttons);
            // Both conditions must hold: an item that is not idle, or any map other than the
            // primary owned one, gets no black market button.
            if (_model.State.IsIdle() && _dataCenter.MapModel.IsPrimaryOwnedMap())
                buttons.Add(CanvasButtonType.BlackMarket, OnBlackMarket);
        }

        public override void OnDestroy()
        {
            _model.StatusUpdated -= OnStatusUpdated;
            base.OnDestroy();
        }

        private void OnBlackMarket()
        {
            _guiManager.Show<BlackMarketDialog>().Init();
        }

        private void OnStatusUpdated()
        {
            InitAndShowMenu();
        }
    }
}
