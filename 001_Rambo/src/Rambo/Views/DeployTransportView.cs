using Elravan.Common;
using Rambo.Models;
using Rambo.Views.Common;

namespace Rambo.Views
{
    /// <summary>
    /// Deploy transport of a clan war: its menu shows how many transports the player has left in the
    /// current war stage, and is rebuilt when the war or that count changes.
    /// </summary>
    public class DeployTransportView : MapItemView<DeployTransportModel>
    {
        public override void Init(IMapItemModel model, ITickScheduler tickScheduler, DataCenter dataCenter, Gui.GuiManager guiManager, bool swappable, Assets.Scripts.Rambo.Views.IDamageStateProxy damageProxy)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable, damageProxy);
            _model.WarChanged += OnWarChanged;
            _model.TransportsCountChanged += OnTransportsCountChanged;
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
