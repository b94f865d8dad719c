using Elravan.Common;
using Rambo.Models;
using Rambo.Models.ClanBase;
using Rambo.Views.Common;

namespace Rambo.Views
{
    /// <summary>
    /// Clan club: its buttons come from the clan club buttons controller and depend on whether a
    /// perk is being researched, so the menu is rebuilt when research starts or ends.
    /// </summary>
    public class ClanClubView : MapItemView<ClanClubModel>
    {
        public override void Init(IMapItemModel model, ITickScheduler tickScheduler, DataCenter dataCenter, Gui.GuiManager guiManager, bool swappable, Assets.Scripts.Rambo.Views.IDamageStateProxy damageProxy)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable, damageProxy);
            _model.OnResearchStateChanged += OnResearchStateChanged;
        }

        public override void OnDestroy()
        {
            _model.OnResearchStateChanged -= OnResearchStateChanged;
            base.OnDestroy();
        }

        private void OnResearchStateChanged()
        {
            InitAndShowMenu();
        }
    }
}
