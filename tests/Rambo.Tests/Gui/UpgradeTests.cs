using Elravan.Gui;
using Rambo.Gui.Controllers;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>The upgrade dialog of a building on the base, opened as its map menu's upgrade button opens it.</summary>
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
                var dialog = game.GuiManager.Show<UpgradeDialog>(DisplayMode.Hiding, true);
                dialog.Init(headquarters);
                Assert.True(GuiSteps.Get<Button>(dialog, "_upgradeButton").gameObject.activeSelf);

                GuiSteps.Click(dialog, "OnUpgradeClicked");
                game.Sync();
                Assert.Null(game.GuiManager.TryGet<UpgradeDialog>());
                Assert.Equal("upgrade", headquarters.State.stateId);
                Assert.Contains("startMapItemUpgrade", GuiSteps.ServerCommands(game));
            }
        }
    }
}
