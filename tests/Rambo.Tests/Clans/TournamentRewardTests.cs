using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.TopDialogElements;
using Rambo.Models;
using Rambo.Tests.Gui;
using Rambo.Tests.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Xunit;

namespace Rambo.Tests.Clans
{
    [Collection("Server")]
    public class TournamentRewardTests
    {
        private readonly ServerFixture _server;

        public TournamentRewardTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheEndedSeasonsRewardIsReceivedInTheTopDialog()
        {
            // The season still runs at start (an ended one opens the top dialog over the base).
            using (var game = ModelsGame.Start(_server, TournamentTests.InSeason))
            {
                game.Logic.TimeProvider.Sync(game.Logic.TimeProvider.GetTime() + 60000);
                UnityEngine.Object.FindObjectOfType<ScreenLocal>().OpenTopButton();
                game.RunUntil(() => game.GuiManager.TryGet<TopDialog>() != null);
                var dialog = game.GuiManager.TryGet<TopDialog>();
                // It opens on the tournament tab.
                var tournament = GuiSteps.Get<TopDialogTournament>(dialog, "_tournament");
                var finished = GuiSteps.Get<TopDialogTournamentFinished>(tournament, "_finished");
                Assert.Equal("10", GuiSteps.Get<UnityEngine.UI.Text>(finished, "_realAmountText").text);
                int real = game.DataCenter.PlayerModel.GetResource("real");

                finished.ReceiveRewardClick();

                Assert.Equal(real + 10, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.Equal(TournamentModel.TournamentState.NotStarted, game.DataCenter.Tournament.State);
                Assert.True(game.ServerTook("receiveTournamentReward"));
            }
        }
    }
}
