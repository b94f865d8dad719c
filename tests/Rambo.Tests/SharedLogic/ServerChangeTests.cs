/*
 * Feeds a server change list into a started game's logic. It checks that the typed player data
 * raises its change event once, carrying the deserialized chest results. The change goes straight
 * through ApplyChanges, so no command or server round trip is involved.
 */
using System.Collections.Generic;
using JsonFx.Json;
using lanvetor.rambo.gameData;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Xunit;

namespace Rambo.Tests.SharedLogic
{
    /// <summary>
    /// Server changes applied to the started game's logic as a reply's "changes" are
    /// (GameStateManager.ProcessChanges), reaching the views the client's screens subscribe to.
    /// </summary>
    [Collection("Server")]
    public class ServerChangeTests
    {
        private readonly ServerFixture _server;

        public ServerChangeTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void OpenChestResultsFromTheServerReachThePlayersViewTyped()
        {
            using (var game = new StartedGame(_server))
            {
                var shown = new List<OpenChestResultInfo[]>();
                game.Logic.Data.self.openChestResultsChanged += shown.Add;

                // A single change that sets self.openChestResults to one wooden chest result.
                game.Logic.ApplyChanges(JsonReader.Deserialize("[{\"path\": [\"self\", \"openChestResults\"], \"value\": " +
                    "[{\"chest\": \"wooden\", \"result\": [{\"heroBoostConsumable\": \"smallBoost\"}]}]}]"));

                // The nested Single calls check for exactly one event carrying exactly one result.
                var info = Assert.Single(Assert.Single(shown));
                Assert.Equal("wooden", info.chest);
                Assert.Equal("smallBoost", Assert.Single(info.result).heroBoostConsumable);
                // The event passes the same array that the data then holds, not a separate one.
                Assert.Same(shown[0], game.Logic.Data.self.openChestResults);
            }
        }
    }
}
