/*
 * Opens building dialogs from the headquarters' map menu in a StartedGame and checks what they do.
 * One test starts an upgrade and checks the new state and the server command. One reads the info
 * text with the game in Russian. One speeds up a running upgrade, paying in the real currency.
 */
using System.Linq;
using Rambo.Gui.Controllers;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Rambo.Views;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>The upgrade dialog of a building on the base, opened by its map menu's upgrade button.</summary>
    [Collection("Server")]
    public class UpgradeTests
    {
        private readonly ServerFixture _server;

        public UpgradeTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheHeadquartersUpgradeDialogStartsItsUpgrade()
        {
            using (var game = new StartedGame(_server))
            {
                var headquarters = game.DataCenter.MapModel.HeadquartersModel;
                ViewSteps.PressMenuButton(game, game.DataCenter.MapView.GetMapItemViews().OfType<HeadquartersView>().Single(), "Upgrade");
                var dialog = game.GuiManager.TryGet<UpgradeDialog>();
                // The upgrade button must be shown, meaning the headquarters can be upgraded from
                // the starting state.
                Assert.True(GuiSteps.Get<Button>(dialog, "_upgradeButton").gameObject.activeSelf);

                GuiSteps.Click(dialog, "OnUpgradeClicked");
                game.Sync();
                // A started upgrade closes the dialog.
                Assert.Null(game.GuiManager.TryGet<UpgradeDialog>());
                Assert.Equal("upgrade", headquarters.State.stateId);
                Assert.Contains("startMapItemUpgrade", GuiSteps.ServerCommands(game));
            }
        }

        /// <summary>In Russian, the headquarters' menu's Info opens its info dialog with its description.</summary>
        [Fact]
        public void InRussianTheBuildingsInfoShowsItsDescription()
        {
            using (var game = new StartedGame(_server, language: "ru"))
            {
                ViewSteps.PressMenuButton(game, game.DataCenter.MapView.GetMapItemViews().OfType<HeadquartersView>().Single(), "Info");

                // The expected text is the Russian locale's description for the headquarters,
                // compared word for word.
                Assert.Equal("Сердце базы: от его уровня зависит, какие здания можно строить и улучшать.",
                    GuiSteps.Get<Text>(game.GuiManager.TryGet<InfoDialog>(), "_description").text);
            }
        }

        [Fact]
        public void AnUpgradeIsSpedUpFromTheBuildingsMenuForRealCurrency()
        {
            using (var game = new StartedGame(_server))
            {
                var headquarters = game.DataCenter.MapModel.HeadquartersModel;
                // The upgrade is started on the model directly, so that the menu then offers
                // "SpeedUp".
                headquarters.Upgrade(false, false);
                ViewSteps.PressMenuButton(game, game.DataCenter.MapView.GetMapItemViews().OfType<HeadquartersView>().Single(), "SpeedUp");
                var dialog = game.GuiManager.TryGet<SimpleDialog>();
                // Confirming the question pays for the speed-up.
                dialog.OnOk();
                game.Sync();
                // Level 1 shows the upgrade finished at once.
                Assert.Equal(1, headquarters.Level);
                // Only checks that the real balance ended below 50, not an exact price.
                Assert.True(game.DataCenter.PlayerModel.Resources.GetResource("real") < 50);
                Assert.Contains("speedUpMapItemUpgrade", GuiSteps.ServerCommands(game));
            }
        }
    }
}
