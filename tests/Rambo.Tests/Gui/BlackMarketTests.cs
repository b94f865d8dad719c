/*
 * Plays the black market against the test server. The test opens the dialog from the black market
 * building's menu, buys out its only lot, then force-refreshes the market with the premium
 * currency. It checks what the dialog shows through its named fields, and checks the player model
 * and logic data after Sync brings the server's answers back.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Rambo.Views;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>The black market dialog, opened from the menu of the new base's black market.</summary>
    [Collection("Server")]
    public class BlackMarketTests
    {
        private readonly ServerFixture _server;

        public BlackMarketTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ALotIsBoughtOutAndTheMarketRefreshedForReal()
        {
            using (var game = new StartedGame(_server))
            {
                ViewSteps.PressMenuButton(game, game.DataCenter.MapView.GetMapItemViews().OfType<BlackMarketView>().Single(), "BlackMarket");
                var dialog = game.GuiManager.TryGet<BlackMarketDialog>();
                var lot = Assert.Single(GuiSteps.Get<List<BlackMarketElement>>(dialog, "_items"));

                // The lot of two, bought twice, shows sold out.
                for (int i = 0; i < 2; i++)
                {
                    lot.OnClicked();
                    // Each purchase asks for confirmation in a SimpleDialog, and the test answers
                    // Yes.
                    game.GuiManager.TryGet<SimpleDialog>().OnYes();
                }
                // The sold-out block shows before Sync, straight after the second purchase.
                Assert.True(GuiSteps.Get<GameObject>(lot, "_soldBlock").activeSelf);
                game.Sync();
                Assert.Equal(800, game.DataCenter.PlayerModel.GetResource("bucks"));
                Assert.Equal(2, game.Logic.Data.self.heroBoostConsumables["smallBoost"]);

                // The refresh question is answered with OK; after Sync the list holds one lot
                // again, with 2 available, the refresh cost shows 10, real drops to 45, and
                // refreshBlackMarket appears among the commands sent.
                dialog.OnForceRefreshClicked();
                game.GuiManager.TryGet<SimpleDialog>().OnOk();
                game.Sync();
                lot = Assert.Single(GuiSteps.Get<List<BlackMarketElement>>(dialog, "_items"));
                Assert.Equal("2", GuiSteps.Get<Text>(lot, "_availableValue").text);
                Assert.Equal("10", GuiSteps.Get<Text>(dialog, "_refreshCost").text);
                Assert.Equal(45, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.Contains("refreshBlackMarket", GuiSteps.ServerCommands(game));
            }
        }
    }
}
