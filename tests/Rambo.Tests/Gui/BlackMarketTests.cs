using System.Collections.Generic;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>The black market dialog, opened as the black market building's menu opens it.</summary>
    [Collection("Server")]
    public class BlackMarketTests
    {
        private readonly ServerFixture _server;

        public BlackMarketTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ALotIsBoughtAndTheMarketRefreshedForReal()
        {
            using (var game = new StartedGame(_server))
            {
                var dialog = game.GuiManager.Show<BlackMarketDialog>();
                dialog.Init();
                var lot = Assert.Single(GuiSteps.Get<List<BlackMarketElement>>(dialog, "_items"));

                lot.OnClicked();
                game.GuiManager.TryGet<SimpleDialog>().OnYes();
                game.Sync();
                Assert.Equal(900, game.DataCenter.PlayerModel.GetResource("bucks"));
                Assert.Equal(1, game.Logic.Data.self.heroBoostConsumables["smallBoost"]);
                Assert.Equal(1, game.Logic.Data.self.blackMarketState.items["smallBoostLot"]);

                dialog.OnForceRefreshClicked();
                game.GuiManager.TryGet<SimpleDialog>().OnOk();
                game.Sync();
                Assert.Equal(45, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.Equal(2, game.Logic.Data.self.blackMarketState.items["smallBoostLot"]);
                Assert.Contains(GuiSteps.ServerCommands(game), c => c.Contains("refreshBlackMarket"));
            }
        }
    }
}
