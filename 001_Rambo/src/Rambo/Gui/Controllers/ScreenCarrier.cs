using Elravan.Gui;
using Rambo.Gui.Controllers.Clans;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The carrier's menu (Gui/Clans/ScreenCarrier). Its clans button opens the player's clan, or the clan
    /// search when he has none.
    /// </summary>
    public class ScreenCarrier : GuiController
    {
        public void OnClansClicked()
        {
            if (_logic.Clan != null)
            {
                _guiManager.Show<ClanInfoDialog>(DisplayMode.AddAbove).Init(_logic.Clan);
            }
            else
            {
                _guiManager.Show<ClanDialog>(DisplayMode.AddAbove).Init();
            }
        }
    }
}
