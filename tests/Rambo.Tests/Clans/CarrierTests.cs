using Elravan.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Gui;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Xunit;

namespace Rambo.Tests.Clans
{
    [Collection("Server")]
    public class CarrierTests
    {
        private readonly ServerFixture _server;

        public CarrierTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheClanPaysForItsCarrierAndIsTakenThere()
        {
            using (var game = new StartedGame(_server))
            {
                ClanSteps.CreateClan(game);
                ClanSteps.RestoreCarrier(game);

                // The restore dialog previewed the carrier of the global map's clan base.
                Assert.DoesNotContain("Carrier preview prefab is not defined", Elravan.Log.Logger.Instance.GetCurSessionLog());
                Assert.True(GameStateManager.GameState.IsOurCarrier);
                Assert.Equal(game.Logic.Clan.id, game.DataCenter.MapModel.ClanMapId);
                Assert.Equal(0, game.DataCenter.ClanManager.GetResource("bucks"));

                // The carrier's matchmaking panel starts the search for an enemy clan and cancels it.
                var matchmaking = ClanSteps.Matchmaking(game);
                matchmaking.YesButtonClick();
                game.RunUntil(() => game.Logic.Clan.findingEnemy != null);
                Assert.Equal(Elravan.Locale.Locale.TryGet("clan_matchmaking_hint"), GuiSteps.Get<UnityEngine.UI.Text>(matchmaking, "_label").text);
                matchmaking.NoButtonClick();
                game.RunUntil(() => game.Logic.Clan.findingEnemy == null);
                Assert.Equal(new[] { "startClanMatchmaking", "stopClanMatchmaking" },
                    _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands.FindAll(c => c.Contains("Matchmaking")));
            }
        }

        [Fact]
        public void ASecondCarrierIsRefusedByTheServerAndTheRefusalSaid()
        {
            using (var game = new StartedGame(_server))
            {
                ClanSteps.CreateClan(game);
                ClanSteps.RestoreCarrier(game);

                game.DataCenter.ClanManager.CreateCarrier();
                game.RunUntil(() => game.GuiManager.TryGet<SimpleDialog>() != null);

                Assert.Equal(Elravan.Locale.Locale.TryGet("clan_unknown_logic_error"), GuiSteps.Get<string>(game.GuiManager.TryGet<SimpleDialog>(), "_text"));
                Assert.True(GameStateManager.GameState.IsOurCarrier);
            }
        }
    }
}
