/*
 * Drives the top dialog end to end against the shared server. The first test plays one battle in a
 * squad game so that player gets a rating, and keeps his map id and rating. It then opens a second
 * game, creates a clan there, and walks the dialog's four tabs in order (tournament, player
 * rating, friends, clans) before closing it from the tournament tab. The second test opens the
 * leagues dialog from the tournament tab, checks its league markers and goes back. Private
 * controller fields are reached through GuiSteps.Get by their field names, so renaming those
 * fields breaks these tests.
 */
using System.Linq;
using Assets.Scripts.Rambo.Social;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.TopDialogElements;
using Rambo.Tests.Gui;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Xunit;

namespace Rambo.Tests.Clans
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time and hands them the same ServerFixture,
    /// so the games started here share one server without running at the same moment.
    /// </summary>
    [Collection("Server")]
    public class TopTests
    {
        private readonly ServerFixture _server;

        public TopTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheTopDialogsFourTabsShowTheirListsWithAWinnersRatingAndItClosesCleanly()
        {
            // Declared outside the first using so the values survive the disposal of the winner's
            // game and can be compared in the second game.
            string mapId;
            int rating;
            using (var winner = ViewSteps.StartWithSquad(_server))
            {
                ViewSteps.AttackCellAndDeploy(winner);
                ViewSteps.RunBattleUntil(winner, () => UnityEngine.Object.FindObjectOfType<BattleEndDialog>() != null);
                ViewSteps.CloseEndDialog(winner);
                // Syncing comes before the two reads below, so they see the player data as it
                // stands after the battle.
                winner.Sync();
                mapId = winner.Logic.Data.self.primaryMap;
                // A missing rating becomes 0, which the later rating > 0 assertion rejects.
                rating = winner.Logic.Data.self.player.rating ?? 0;
            }
            // A separate game for another player; the winner's game is already disposed at this
            // point.
            using (var game = new StartedGame(_server))
            {
                var clan = ClanSteps.CreateClan(game);
                game.GuiManager.TryGet<ScreenLocal>().OpenTopButton();
                // RunUntil keeps running frames until the condition holds, because the dialog does
                // not exist right after the button call.
                game.RunUntil(() => game.GuiManager.TryGet<TopDialog>() != null);
                var dialog = game.GuiManager.TryGet<TopDialog>();
                // It opens on the tournament tab.
                Assert.True(GuiSteps.Get<TopDialogTournament>(dialog, "_tournament").gameObject.activeSelf);

                GuiSteps.Tab(dialog, 1);
                var list = GuiSteps.Get<RatingList>(dialog, "_ratingBlock");
                // Re-reads the carousel on every call; the null-conditional gives null until the
                // carousel exists, which the RunUntil below waits out.
                System.Func<System.Collections.Generic.List<TopPlayerGameData>> players = () => GuiSteps.Get<Carousel<TopPlayerGameData>>(list, "_carousel")?.Items.Select(item => item.Data).ToList();
                game.RunUntil(() => players() != null);
                Assert.Contains(players(), entry => entry.PlayerData.UserId == game.Logic.Data.self.userId);
                // Places must run 1 to n in list order; for example, three rows must carry places
                // 1, 2 and 3.
                Assert.Equal(Enumerable.Range(1, players().Count), players().Select(entry => entry.Place));
                // The winner's rating follows his battle (the rows carry no user id: found by map).
                Assert.True(rating > 0);
                // Single throws unless exactly one row has the winner's map id, so a duplicate or
                // missing row fails here.
                Assert.Equal(rating, players().Single(entry => entry.PlayerData.MapId == mapId).PlayerData.Rating);

                // A player signed in nowhere is asked to sign in for his friends' list.
                GuiSteps.Tab(dialog, 2);
                Assert.True(list._disconnectedBlock.gameObject.activeSelf);

                GuiSteps.Tab(dialog, 3);
                // The clan list loads separately from the player list, so its carousel is awaited
                // before it is read.
                var clans = GuiSteps.Get<ClansRatingList>(dialog, "_clansRatingBlock");
                game.RunUntil(() => GuiSteps.Get<Carousel<TopClanData>>(clans, "_carousel") != null);
                Assert.Contains(GuiSteps.Get<Carousel<TopClanData>>(clans, "_carousel").Items, item => item.Data.ClanData.name == clan);
                // On the clans tab, the player rating list is hidden.
                Assert.False(list.gameObject.activeSelf);

                GuiSteps.Tab(dialog, 0);
                dialog.Close();
                // Two frames pass before the check, so the close has finished when the manager is
                // asked for the dialog.
                game.RunFrames(2);
                Assert.Null(game.GuiManager.TryGet<TopDialog>());
            }
        }

        [Fact]
        public void TheTournamentsLeaguesDialogMarksThePlayersLeagueAndLeadsBackToTheTop()
        {
            using (var game = new StartedGame(_server))
            {
                game.GuiManager.TryGet<ScreenLocal>().OpenTopButton();
                game.RunUntil(() => game.GuiManager.TryGet<TopDialog>() != null);
                // InfoClick on the tournament rating opens the leagues dialog; it is fetched right
                // away without running a frame.
                GuiSteps.Get<TopDialogTournamentRating>(GuiSteps.Get<TopDialogTournament>(game.GuiManager.TryGet<TopDialog>(), "_tournament"), "_rating").InfoClick();
                var leaguesDialog = game.GuiManager.TryGet<TournamentLeaguesDialog>();
                var leagues = GuiSteps.Get<UnityEngine.RectTransform>(leaguesDialog, "_leaguesContainer").GetComponentInChildren<TopDialogTournamentLeagues>();

                // One element for each league of the definitions, the player's own marked.
                var elements = GuiSteps.Get<TopDialogTournamentLeagueElement[]>(leagues, "_leagueElements");
                Assert.Equal(game.Logic.Defs.tournament.leagues.Length, elements.Length);
                // Exactly the element at the player's league index must show its marker; with
                // three leagues and League 1, the expected sequence is false, true, false.
                Assert.Equal(Enumerable.Range(0, elements.Length).Select(i => i == game.DataCenter.Tournament.League),
                    elements.Select(e => GuiSteps.Get<UnityEngine.GameObject>(e, "_currentLeagueMarker").activeSelf));
                // Needed as well: if League were outside the element range, the sequence above
                // would be all false and still match.
                Assert.Contains(true, elements.Select(e => GuiSteps.Get<UnityEngine.GameObject>(e, "_currentLeagueMarker").activeSelf));

                // Going back must reopen the top dialog and remove the leagues dialog.
                leaguesDialog.BackClick();
                game.RunUntil(() => game.GuiManager.TryGet<TopDialog>() != null);
                Assert.Null(game.GuiManager.TryGet<TournamentLeaguesDialog>());
            }
        }
    }
}
