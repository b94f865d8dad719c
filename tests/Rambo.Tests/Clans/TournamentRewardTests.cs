/*
 * Follows the tournament tab of the top dialog through one season. A played battle brings the
 * season in, and the tab then lists the season's players. Moving the logic clock past the season's
 * end switches the tab to the finished panel, and claiming its reward adds real currency and
 * resets the state. Two further tests start in season through TournamentTests.InSeason and check
 * the top-league hint and the Russian texts before and after the end. Texts are compared word for
 * word, so edits to the locale files or to the league names and rewards change these results.
 */
using System.Collections.Generic;
using Assets.Rambo.Gui.Controllers;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.TopDialogElements;
using Rambo.Models;
using Rambo.Tests.Gui;
using Rambo.Tests.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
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
        public void DuringASeasonTheTournamentTabListsItsPlayersAndTheSeasonsRewardIsReceivedAtItsEnd()
        {
            using (var game = ViewSteps.StartWithSquad(_server))
            {
                // A battle asks the server for the season of the player's league.
                ViewSteps.AttackCellAndDeploy(game);
                // The battle is run until its end dialog appears, and that dialog is closed before
                // anything else.
                ViewSteps.RunBattleUntil(game, () => UnityEngine.Object.FindObjectOfType<BattleEndDialog>() != null);
                ViewSteps.CloseEndDialog(game);
                // Each check syncs first, so the season state moves to InProgress only once the
                // server's answer has been applied.
                game.RunUntil(() => { game.Sync(); return game.DataCenter.Tournament.State == TournamentModel.TournamentState.InProgress; });
                ViewSteps.GoHome(game);
                // After going home, the HUD is found as a scene object, and its top button opens
                // the dialog.
                UnityEngine.Object.FindObjectOfType<ScreenLocal>().OpenTopButton();
                game.RunUntil(() => game.GuiManager.TryGet<TopDialog>() != null);
                var dialog = game.GuiManager.TryGet<TopDialog>();
                // The tournament tab lists the season's players with their reward tiers.
                GuiSteps.Tab(dialog, 0);
                var tournament = GuiSteps.Get<TopDialogTournament>(dialog, "_tournament");
                var rating = GuiSteps.Get<TopDialogTournamentRating>(tournament, "_rating");
                // The list object is read once and then awaited as it fills, so the wait depends
                // on the rating filling this same list instead of replacing it.
                var rows = GuiSteps.Get<List<TopPlayerFrame>>(rating, "_ratingElements");
                game.RunUntil(() => rows.Count > 0);
                Assert.Contains(rows, row => row.Data.PlayerData.UserId == game.Logic.Data.self.userId);
                // The rating header shows the league name in capitals, while the finished panel
                // below uses sentence case.
                Assert.Equal("BRONZE LEAGUE", GuiSteps.Get<UnityEngine.UI.Text>(rating, "_leagueName").text);

                // The week is over while the dialog is open: its timer ends the season.
                game.Logic.TimeProvider.Sync((long)game.Logic.Data.self.tournament.current.endTime + 1000);
                // The open dialog's timer notices the end by itself; frames run until the model
                // reports Ended.
                game.RunUntil(() => game.DataCenter.Tournament.State == TournamentModel.TournamentState.Ended);
                var finished = GuiSteps.Get<TopDialogTournamentFinished>(tournament, "_finished");
                Assert.True(finished.gameObject.activeSelf);
                // The shown reward of 10 is the same amount the resource check below expects.
                Assert.Equal("10", GuiSteps.Get<UnityEngine.UI.Text>(finished, "_realAmountText").text);
                Assert.Equal("Bronze league", GuiSteps.Get<UnityEngine.UI.Text>(finished, "_leagueNameText").text);
                // Read before the claim so the reward can be checked as a difference.
                int real = game.DataCenter.PlayerModel.GetResource("real");

                // No frames run between the click and the checks, so the grant and the state reset
                // must happen within the click.
                finished.ReceiveRewardClick();

                Assert.Equal(real + 10, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.Equal(TournamentModel.TournamentState.NotStarted, game.DataCenter.Tournament.State);
                // Besides the local change, the claim must have reached the server as its command.
                Assert.True(game.ServerTook("receiveTournamentReward"));
            }
        }

        [Fact]
        public void InTheTopLeagueTheTournamentTabsHintSaysSo()
        {
            // The definitions hold one league, so the season's league is the top one.
            using (var game = ModelsGame.Start(_server, TournamentTests.InSeason))
            {
                UnityEngine.Object.FindObjectOfType<ScreenLocal>().OpenTopButton();
                game.RunUntil(() => game.GuiManager.TryGet<TopDialog>() != null);
                var rating = GuiSteps.Get<TopDialogTournamentRating>(GuiSteps.Get<TopDialogTournament>(game.GuiManager.TryGet<TopDialog>(), "_tournament"), "_rating");
                // The hint is read only after rows arrive, once the rating has been filled from
                // the season's data.
                game.RunUntil(() => GuiSteps.Get<List<TopPlayerFrame>>(rating, "_ratingElements").Count > 0);
                Assert.Equal("This is the top league", GuiSteps.Get<UnityEngine.UI.Text>(rating, "_promoteHintText").text);
            }
        }

        [Fact]
        public void TheTournamentTabReadsInRussianInTheSeasonAndAfterIt()
        {
            // The extra argument starts the game with Russian as its language.
            using (var game = ModelsGame.Start(_server, TournamentTests.InSeason, "ru"))
            {
                UnityEngine.Object.FindObjectOfType<ScreenLocal>().OpenTopButton();
                game.RunUntil(() => game.GuiManager.TryGet<TopDialog>() != null);
                var tournament = GuiSteps.Get<TopDialogTournament>(game.GuiManager.TryGet<TopDialog>(), "_tournament");
                Assert.Equal("БРОНЗОВАЯ ЛИГА", GuiSteps.Get<UnityEngine.UI.Text>(GuiSteps.Get<TopDialogTournamentRating>(tournament, "_rating"), "_leagueName").text);

                // Ends the season the same way as the first test, by pushing the clock past its
                // end time.
                game.Logic.TimeProvider.Sync((long)game.Logic.Data.self.tournament.current.endTime + 1000);
                game.RunUntil(() => game.DataCenter.Tournament.State == TournamentModel.TournamentState.Ended);
                Assert.Equal("Бронзовая лига", GuiSteps.Get<UnityEngine.UI.Text>(GuiSteps.Get<TopDialogTournamentFinished>(tournament, "_finished"), "_leagueNameText").text);
            }
        }
    }
}
