using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tools;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>The shop (ScreenPlayerMarket) opened from the HUD's shop button.</summary>
    [Collection("Server")]
    public class ShopTests
    {
        private readonly ServerFixture _server;

        public ShopTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheEconomyTabListsTheSawmillAndBuyingItStartsItsPlacement()
        {
            using (var game = new StartedGame(_server))
            {
                game.GuiManager.TryGet<ScreenLocal>().OpenShopButton();
                var market = game.GuiManager.TryGet<ScreenPlayerMarket>();
                GuiSteps.Click(market, "OnEconomyClicked");

                var items = GuiSteps.Get<List<MarketElementBase>>(market, "_marketElements");
                var sawmill = Assert.Single(items.OfType<MarketItemElement>());
                Assert.Equal("woodGenerator", sawmill.DefId);

                GuiSteps.Get<Button>(sawmill, "_button").onClick.Invoke();
                Assert.Null(game.GuiManager.TryGet<ScreenPlayerMarket>());
                Assert.NotNull(UnityEngine.Object.FindObjectOfType<BuyTool>());
            }
        }

        [Fact]
        public void TheSupportTabListsTheAirportWhichIsBoughtAndPlaced()
        {
            using (var game = new StartedGame(_server))
            {
                game.GuiManager.TryGet<ScreenLocal>().OpenShopButton();
                var market = game.GuiManager.TryGet<ScreenPlayerMarket>();
                GuiSteps.Click(market, "OnSupportClicked");

                var airport = Assert.Single(GuiSteps.Get<List<MarketElementBase>>(market, "_marketElements").OfType<MarketItemElement>());
                Assert.Equal("airport", airport.DefId);
                int bucks = game.DataCenter.PlayerModel.GetResource("bucks");
                GuiSteps.Get<Button>(airport, "_button").onClick.Invoke();
                UnityEngine.Object.FindObjectOfType<BuyTool>().OnAccepted();

                Assert.NotNull(game.DataCenter.MapModel.AirportModel);
                Assert.Equal(bucks - 300, game.DataCenter.PlayerModel.GetResource("bucks"));
                game.Sync();
                Assert.Contains("buyMapItem", GuiSteps.ServerCommands(game));
            }
        }
    }
}
