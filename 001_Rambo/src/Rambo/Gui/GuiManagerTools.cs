using Elravan.Gui;
using Rambo.Battle.Initialization;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.PreviewScreens;
using Rambo.Gui.Data;
using Rambo.Models;
using lanvetor.rambo.clanData;

namespace Rambo.Gui
{
    /// <summary>
    /// Screens and dialogs that several places open the same way.
    /// </summary>
    public static class GuiManagerTools
    {
        /// <summary>
        /// Opens the main menu of the current game state, under the common top panel (ScreenMain,
        /// made once and kept). Map previews open their own screen when their loading ends, so
        /// they get only the top panel here. The base, the mine and the own carrier keep the map's selection (a hero's
        /// placement ghost made on the hero screen).
        /// </summary>
        public static void ShowGui(GuiManager guiManager, DataCenter dataCenter, ClanDataBase clanData = null)
        {
            if (guiManager.TryGet<ScreenMain>() == null)
            {
                guiManager.Show<ScreenMain>(DisplayMode.HiddenWithClosedOthers).Init();
            }

            var state = GameStateManager.GameState;
            if (state.IsGlobalMap)
            {
                guiManager.Show<ScreenGlobal>(DisplayMode.MainMenu).Init();
            }
            else if (state.IsClanGlobalMap)
            {
                guiManager.Show<ScreenWar>(DisplayMode.MainMenu).Init();
            }
            else if (state.IsOurCarrier)
            {
                guiManager.Show<ScreenCarrierMain>(DisplayMode.MainMenu, false).Init(clanData);
            }
            else if (state.IsClan)
            {
                guiManager.Show<ScreenClanPreview>(DisplayMode.MainMenu).Reinit();
            }
            else if (state.IsOurMine)
            {
                guiManager.Show<ScreenMine>(DisplayMode.MainMenu, false).Init();
            }
            else if (state.IsLocation)
            {
                guiManager.Show<ScreenLocal>(DisplayMode.MainMenu, false).Init();
            }
        }

        /// <summary>
        /// Offers to bring a dead hero back at once for its speed-up cost.
        /// </summary>
        public static SimpleDialog ShowHeroSpeedupDialog(this GuiManager guiManager, HeroModel hero)
        {
            return SpeedupDialog.Show(guiManager,
                new StringsEntry("speed_up_dialog_label", "hero_speed_up_dialog_question", hero.Def.name),
                hero.CalculateSpeedUpCost(), hero.SpeedUp, null, null);
        }

        /// <summary>
        /// Reads a replay. Returns null when it can be played; otherwise shows and returns a dialog
        /// saying that it was made by an older or a newer version of the game.
        /// </summary>
        public static SimpleDialog DeserializeReplayOrShowDialog(this GuiManager guiManager, string replayData, out IReplayDataProvider dataProvider)
        {
            var result = HaxeSerializedLocalReplay.Deserialize(replayData, out dataProvider);
            if (result == HaxeSerializedLocalReplay.DeserializeResult.Success)
            {
                return null;
            }

            var dialog = guiManager.Show<SimpleDialog>(DisplayMode.Dialog, false);
            dialog.InitOkDialog("error_title",
                result == HaxeSerializedLocalReplay.DeserializeResult.OldReplay ? "replay_old_version" : "replay_new_version",
                "ok_button");
            return dialog;
        }
    }
}
