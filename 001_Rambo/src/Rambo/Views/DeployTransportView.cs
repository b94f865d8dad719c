using System.Collections.Generic;
using Elravan.Common;
using Rambo.Gui.Controllers.Clans;
using Rambo.Models;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine.Events;

namespace Rambo.Views
{
    /// <summary>
    /// Deploy transport of a clan war: its menu shows how many transports the player has left in the
    /// current war stage, and is rebuilt when the war or that count changes. Its Info button opens the
    /// deploy transport dialog.
    /// </summary>
    public class DeployTransportView : MapItemView<DeployTransportModel>
    {
        public override void Init(IMapItemModel model, ITickScheduler tickScheduler, DataCenter dataCenter, Gui.GuiManager guiManager, bool swappable, Assets.Scripts.Rambo.Views.IDamageStateProxy damageProxy)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable, damageProxy);
            _model.WarChanged += OnWarChanged;
            _model.TransportsCountChanged += OnTransportsCountChanged;
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            buttons.Add(CanvasButtonType.Info, OnInfoClicked);
        }

        private void OnInfoClicked()
        {
            _guiManager.Show<DeployTransportDialog>().Init(_model);
        }

        /// <summary>
        /// No count is shown while the player takes no part in a clan war.
        /// </summary>
        protected override string GetButtonText()
        {
            return _model.Available ? _model.TransportsCount.ToString() : null;
        }

        public override void OnDestroy()
        {
            _model.WarChanged -= OnWarChanged;
            _model.TransportsCountChanged -= OnTransportsCountChanged;
            base.OnDestroy();
        }

        private void OnWarChanged()
        {
            InitAndShowMenu();
        }

        private void OnTransportsCountChanged(int count)
        {
            InitAndShowMenu();
        }
    }
}
