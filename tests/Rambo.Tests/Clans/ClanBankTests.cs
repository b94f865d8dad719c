using Rambo.Tests.Gui;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Xunit;

namespace Rambo.Tests.Clans
{
    [Collection("Server")]
    public class ClanBankTests
    {
        private readonly ServerFixture _server;

        public ClanBankTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>Bucks, then wood in the same opening of the bank: each donation's changes reach the client.</summary>
        [Fact]
        public void AMemberDonatesBucksAndWoodFromTheClanBank()
        {
            using (var game = new StartedGame(_server))
            {
                ClanSteps.CreateClan(game);
                ClanSteps.RestoreCarrier(game);
                var wood = game.DataCenter.PlayerModel.GetResource("wood");
                ClanSteps.Donate(game, ("bucks", 100), ("wood", 300));

                Assert.Equal(wood - 300, game.DataCenter.PlayerModel.GetResource("wood"));
                Assert.Equal(100, game.Logic.Data.self.clanDonateResources["bucks"]);
                Assert.Equal(300, game.Logic.Data.self.clanDonateResources["wood"]);
                var server = _server.Host.GetPlayer(game.Logic.Data.self.userId);
                Assert.Contains("donateResources", server.Commands);
                Assert.Equal(300, (int)server.State["self"]["clanDonateResources"]["wood"]);
            }
        }

        /// <summary>
        /// After 1000 donated (the second donate level) the bank opens again from the carrier and
        /// previews the third level's reward, an iron chest.
        /// </summary>
        [Fact]
        public void TheBankOpensAfter1000DonatedAndShowsTheNextLevelsReward()
        {
            using (var game = new StartedGame(_server))
            {
                ClanSteps.CreateClan(game);
                ClanSteps.RestoreCarrier(game);
                ClanSteps.Donate(game, ("wood", 500), ("stone", 500));

                game.GuiManager.TryGet<Rambo.Gui.Controllers.ScreenCarrierMain>().OnAddToBankClicked();
                var content = GuiSteps.Get<Rambo.Gui.Controllers.ClanBankDonateContent>(game.GuiManager.TryGet<Rambo.Gui.Controllers.ClanBankDialog.ClanBankDialog>(), "_donateContent");
                game.RunFrames(2);
                Assert.Equal("2", GuiSteps.Get<UnityEngine.UI.Text>(content, "_levelText").text);
                Assert.Equal("chest_iron", GuiSteps.Get<UnityEngine.UI.Image>(content, "_rewardImage").sprite.name);
            }
        }

        /// <summary>
        /// Wood donated up to its limit (500 at the first donate level): opened again, the bank's
        /// bar of the player's wood shows all the wood the player has, not that less the limit.
        /// </summary>
        [Fact]
        public void AfterTheWoodLimitIsDonatedThePlayersWoodBarShowsAllHisWood()
        {
            using (var game = new StartedGame(_server))
            {
                ClanSteps.CreateClan(game);
                ClanSteps.RestoreCarrier(game);
                ClanSteps.Donate(game, ("wood", 500));

                game.GuiManager.TryGet<Rambo.Gui.Controllers.ScreenCarrierMain>().OnAddToBankClicked();
                var content = GuiSteps.Get<Rambo.Gui.Controllers.ClanBankDonateContent>(game.GuiManager.TryGet<Rambo.Gui.Controllers.ClanBankDialog.ClanBankDialog>(), "_donateContent");
                game.RunFrames(2);
                var bar = GuiSteps.Get<System.Collections.Generic.Dictionary<string, Rambo.Gui.Controllers.ResourceProgressElement>>(content, "_playerResources")["wood"];
                Assert.Equal(game.DataCenter.PlayerModel.GetResource("wood"), GuiSteps.Get<long>(GuiSteps.Get<Rambo.Gui.Controllers.Elements.ResourceProgresBar>(bar, "_progress"), "_currentValue"));
            }
        }
    }
}
