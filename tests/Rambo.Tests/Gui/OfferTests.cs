using Rambo.Gui.Controllers;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>The player's local offer, opened from the HUD's offer button.</summary>
    [Collection("Server")]
    public class OfferTests
    {
        private readonly ServerFixture _server;

        public OfferTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AnOfferIsRefusedByTheUnpaidStore()
        {
            using (var game = new StartedGame(_server))
            {
                // The new player's local offer (the starter packs) is forced at the start of its session.
                Assert.NotNull(game.GuiManager.TryGet<OfferDialog>());
                game.GuiManager.TryGet<ScreenMain>().LocalOfferPressed();
                var offer = game.GuiManager.TryGet<OfferDialog>();
                offer.OnBuy();
                game.Sync();
                Assert.Equal("100", GuiSteps.Get<Text>(offer, "_realRewardText").text);

                // The store's refusal closed the purchase overlay; nothing was credited and the offer stays open.
                Assert.Null(GuiSteps.Get<BlockingOverlay>(offer, "_overlay"));
                Assert.Null(game.GuiManager.TryGet<BlockingOverlay>());
                Assert.Equal(50, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.NotNull(game.GuiManager.TryGet<OfferDialog>());
            }
        }
    }
}
