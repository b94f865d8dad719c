using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Rambo.Mellano;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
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

                ViewSteps.OpenWorldMap(game);

                // The event is posted in the background: wait until the server has it.
                Func<List<Dictionary<string, object>>> posted = () => _server.Host.Reports("mellano")
                    .Select(r => JsonReader.Deserialize<Dictionary<string, object>>(r.Substring(r.IndexOf('\n') + 1)))
                    .Where(r => r.ContainsKey("track_event")).Select(r => (Dictionary<string, object>)r["track_event"])
                    .Where(e => (int)e["event_id"] == (int)MellanoEventType.LocationChange && (string)e["app_user_id"] == userId).ToList();
                game.RunUntil(() => posted().Count > 0);
                var body = Assert.Single(posted());
                Assert.Equal("base", body["previous_location"]);
                Assert.Equal(self.mellanoDistinctId, body["distinct_id"]);
                Assert.Equal(game.Logic.Data.self.player.resources["wood"], body["wood"]);
                Assert.Equal(1, body["hq_level"]);
            }
        }
    }
}
