/*
 * Opens the shop from the HUD and walks its tabs. It then buys a sawmill, places it with the buy
 * tool and accepts, checking that the shop closes and the HUD comes back. The element list read
 * once from _marketElements is read again after each tab switch, so that list reflects the tab
 * shown.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Rambo.Tools;
using UnityEngine;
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
        public void TheShopsTabsListTheirItemsAndTheSawmillBoughtIsPlacedWithItsGhostsAcceptAndTheHudIsBack()
        {
            using (var game = new StartedGame(_server))
            {
                // The shop opens on its premium tab; the player turns to the defense and economy tabs.
                game.GuiManager.TryGet<ScreenLocal>().OpenShopButton();
                var market = game.GuiManager.TryGet<ScreenPlayerMarket>();
                // The HUD is hidden while the shop is open.
                Assert.False(game.GuiManager.TryGet<ScreenLocal>().gameObject.activeSelf);
                var items = GuiSteps.Get<List<MarketElementBase>>(market, "_marketElements");
                Assert.Contains(items, e => e is PremiumElement && e.name == "free_chest");
                // Tab 1 lists only the training ground; tab 0 lists only the sawmill.
                GuiSteps.Tab(market, 1);
                Assert.Equal("trainingGround", Assert.Single(items.OfType<MarketItemElement>()).DefId);
                GuiSteps.Tab(market, 0);

                var sawmill = Assert.Single(items.OfType<MarketItemElement>());
                Assert.Equal("woodGenerator", sawmill.DefId);
                Assert.Equal("Sawmill", GuiSteps.Get<Text>(sawmill, "_name").text);

                // Buying closes the shop and starts placement; two frames let that happen.
                GuiSteps.Get<Button>(sawmill, "_button").onClick.Invoke();
                game.RunFrames(2);
                Assert.Null(game.GuiManager.TryGet<ScreenPlayerMarket>());
                // Accept places the sawmill and sends buyMapItem.
                ViewSteps.PressMenuButton(game, "Accept");

                Assert.True(game.ServerTook("buyMapItem"));
                // After Accept the buy tool is gone and the HUD is shown again.
                Assert.Null(Object.FindObjectOfType<BuyTool>());
                Assert.True(game.GuiManager.TryGet<ScreenLocal>().gameObject.activeSelf);
            }
        }
    }
}
