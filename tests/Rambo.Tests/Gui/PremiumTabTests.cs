using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>The shop's premium tab (chests, the free chest, buffs), opened from the HUD's shop button.</summary>
    [Collection("Server")]
    public class PremiumTabTests
    {
        private readonly ServerFixture _server;

        public PremiumTabTests(ServerFixture server)
        {
            _server = server;
        }

        private static PremiumElement OpenPremiumItem(StartedGame game, string name)
        {
            game.GuiManager.TryGet<ScreenLocal>().OpenShopButton();
            var market = game.GuiManager.TryGet<ScreenPlayerMarket>();
            GuiSteps.Click(market, "OnPremiumClicked");
            var items = GuiSteps.Get<List<MarketElementBase>>(market, "_marketElements");
            return items.OfType<PremiumElement>().Single(e => e.name == name);
        }

        [Fact]
        public void AChestIsBoughtForRealAfterTheConfirmation()
        {
            using (var game = new StartedGame(_server))
            {
                OpenPremiumItem(game, "iron").OnClick();
                game.GuiManager.TryGet<SimpleDialog>().OnOk();
                game.Sync();

                Assert.Equal(30, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.Contains(GuiSteps.ServerCommands(game), c => c.Contains("buyChest"));
            }
        }

        [Fact]
        public void TheFreeChestIsClaimedOnceAndThenCountsDown()
        {
            using (var game = new StartedGame(_server))
            {
                OpenPremiumItem(game, "free_chest").OnClick();
                game.Sync();
                Assert.True(game.Logic.Queries.GetFreeChestTime() > game.Logic.TimeProvider.GetTime());
                Assert.Equal(50, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.Contains(GuiSteps.ServerCommands(game), c => c.Contains("claimFreeChest"));
            }
        }

        [Fact]
        public void ABuffIsActivatedForItsPrice()
        {
            using (var game = new StartedGame(_server))
            {
                OpenPremiumItem(game, "shield_day").OnClick();
                game.GuiManager.TryGet<SimpleDialog>().OnOk();
                game.Sync();

                Assert.Equal(35, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.True(game.Logic.Queries.GetFirstActiveBuffOfTypeTimeLeft("shield", game.Logic.TimeProvider.GetTime()) > 0);
            }
        }

        [Fact]
        public void TheBuildersBaseIsUpgradedForReal()
        {
            using (var game = new StartedGame(_server))
            {
                OpenPremiumItem(game, "Builders' base").OnClick();
                game.GuiManager.TryGet<SimpleDialog>().OnOk();
                game.Sync();

                Assert.Equal(1, game.DataCenter.MapModel.GetMapItems<Rambo.Models.BuildersBaseModel>().Single().Level);
                Assert.Equal(30, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.Contains("startMapItemUpgrade", GuiSteps.ServerCommands(game));
            }
        }

        [Fact]
        public void AnInAppPackIsRefusedByTheUnpaidStore()
        {
            using (var game = new StartedGame(_server))
            {
                var pack = OpenPremiumItem(game, "real_small");
                var market = game.GuiManager.TryGet<ScreenPlayerMarket>();
                pack.OnClick();
                game.Sync();

                // The store's refusal closed the purchase overlay the click opened; nothing was credited.
                Assert.Null(GuiSteps.Get<BlockingOverlay>(market, "_purchaseOverlay"));
                Assert.Null(game.GuiManager.TryGet<BlockingOverlay>());
                Assert.Equal(50, game.DataCenter.PlayerModel.GetResource("real"));
            }
        }
    }
}
