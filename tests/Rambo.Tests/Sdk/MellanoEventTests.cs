using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Rambo.Mellano;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Xunit;

namespace Rambo.Tests.Sdk
{
    /// <summary>
    /// A statistics event of the started game, written by JsonFx as the client posts it and read back.
    /// </summary>
    [Collection("Server")]
    public class MellanoEventTests
    {
        private readonly ServerFixture _server;

        public MellanoEventTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheLocationChangeEventIsPostedWithThePlayersDataAndReadsBack()
        {
            using (var game = new StartedGame(_server))
            {
                // The game asks for the player's distinct id itself once the world is in.
                var self = game.Logic.Data.self;
                var userId = self.userId;
                game.RunUntil(() => self.mellanoDistinctId != null);

                GameStateManager.OpenGlobalMap();

                var body = Assert.Single(_server.Host.Reports("mellano")
                    .Select(r => JsonReader.Deserialize<Dictionary<string, object>>(r.Substring(r.IndexOf('\n') + 1)))
                    .Where(r => r.ContainsKey("track_event")).Select(r => (Dictionary<string, object>)r["track_event"]),
                    e => (int)e["event_id"] == (int)MellanoEventType.LocationChange && (string)e["app_user_id"] == userId);
                Assert.Equal("base", body["previous_location"]);
                Assert.Equal(self.mellanoDistinctId, body["distinct_id"]);
                Assert.Equal(game.Logic.Data.self.player.resources["wood"], body["wood"]);
                Assert.Equal(1, body["hq_level"]);
            }
        }
    }
}
