using System.Collections.Generic;
using Elravan.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>The heroes' screens and dialogs.</summary>
    [Collection("Server")]
    public class HeroesTests
    {
        private readonly ServerFixture _server;

        public HeroesTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ABoostConsumableIsSoldForItsPrice()
        {
            using (var game = new StartedGame(_server))
            {
                // One small boost, bought on the black market for 100 bucks.
                var market = game.GuiManager.Show<BlackMarketDialog>();
                market.Init();
                Assert.Single(GuiSteps.Get<List<BlackMarketElement>>(market, "_items")).OnClicked();
                game.GuiManager.TryGet<SimpleDialog>().OnYes();
                game.Sync();

                // As the hero screen's consumable tab opens it.
                var dialog = game.GuiManager.Show<SellConsumableDialog>(DisplayMode.Popup);
                dialog.Init("smallBoost");
                dialog.OnSellClicked();
                game.Sync();

                Assert.Null(game.GuiManager.TryGet<SellConsumableDialog>());
                Assert.Equal(910, game.DataCenter.PlayerModel.GetResource("bucks"));
                Assert.Equal(0, game.Logic.Data.self.heroBoostConsumables.ContainsKey("smallBoost") ? game.Logic.Data.self.heroBoostConsumables["smallBoost"] : 0);
            }
        }
    }
}
