/*
 * Puts the player in a season that ends one minute after setup. It then moves the game clock to
 * that end and calls CheckTournamentEnd, whose callback marks the check as done. The test waits
 * for that callback, then expects the Ended state, a place within the season's total and the
 * tickTournamentEnd command.
 */
using System;
using System.Text.Json.Nodes;
using Rambo.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Xunit;

namespace Rambo.Tests.Models
{
    [Collection("Server")]
    public class TournamentTests
    {
        private readonly ServerFixture _server;

        public TournamentTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>The player is in a season that ends a minute after the game starts.</summary>
        internal static void InSeason(JsonObject state)
        {
            // The season's end is measured from the wall clock when the state is built: now plus
            // 60000 ms.
            state["self"]["tournament"] = new JsonObject
            {
                ["league"] = 0,
                ["current"] = new JsonObject { ["id"] = "season1", ["endTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 60000 }
            };
        }

        [Fact]
        public void TheSeasonsEndTickBringsThePlayersPlace()
        {
            using (var game = ModelsGame.Start(_server, InSeason))
            {
                var tournament = game.DataCenter.Tournament;
                Assert.Equal(TournamentModel.TournamentState.InProgress, tournament.State);
                // Jumping 60000 ms ahead brings the game clock to the season's end.
                game.Logic.TimeProvider.Sync(game.Logic.TimeProvider.GetTime() + 60000);
                bool checkedEnd = false;

                // The callback only sets the flag, and RunUntil waits for it.
                tournament.CheckTournamentEnd(() => checkedEnd = true);
                game.RunUntil(() => checkedEnd);

                Assert.Equal(TournamentModel.TournamentState.Ended, tournament.State);
                var result = game.Logic.Data.self.tournament.current.result;
                // The position is zero-based: it lies between 0 and total - 1.
                Assert.InRange(result.position, 0, result.total - 1);
                Assert.Contains("tickTournamentEnd", game.ServerPlayer().Commands);
            }
        }
    }
}
