using UnityEngine;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// World-map screen: the main menu shown over the global map, with the squads menu (strengthen
    /// squads, speed up training) that the training dialogs refresh through UpdateUnitsMenu.
    /// </summary>
    public class ScreenGlobal : GuiController
    {
        [SerializeField]
        private TrainSquadsMenu _trainSquadsMenu;

        public void Init()
        {
            _trainSquadsMenu.SetEnvironment(_dataCenter, _logic, _guiManager);
            UpdateUnitsMenu();
        }

        /// <summary>
        /// Shows the squads buttons the training grounds call for and the current speed-up price.
        /// </summary>
        public void UpdateUnitsMenu()
        {
            _trainSquadsMenu.TrySetUnitsMenuVisible(true);
            _trainSquadsMenu.UpdateSpeedUpAllCost();
        }
    }
}
