using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Rambo.Configuration;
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
                // The shipped config keeps statistics off; a build with them on gets a distinct id first.
                Config.Instance.AppendConfig(new Dictionary<string, object> { { "mellanoDisabled", false } });
                var userId = game.Logic.Data.self.userId;
                bool inited = false;
                MellanoStats.InitDone += () => inited = true;
                MellanoStats.InitWithUserId(userId);
                game.RunUntil(() => inited);

                GameStateManager.OpenGlobalMap();
                game.RunUntil(() => _server.Host.Reports("mellano").Any(r => r.Contains("\"track_event\"")));

                var text = _server.Host.Reports("mellano").First(r => r.Contains("\"track_event\""));
                var request = JsonReader.Deserialize<Dictionary<string, object>>(text.Substring(text.IndexOf('\n') + 1));
                var body = (Dictionary<string, object>)request["track_event"];
                Assert.Equal((int)MellanoEventType.LocationChange, body["event_id"]);
                Assert.Equal("base", body["previous_location"]);
                Assert.Equal(userId, body["app_user_id"]);
                Assert.False(string.IsNullOrEmpty((string)body["distinct_id"]));
                Assert.Equal(game.Logic.Data.self.player.resources["wood"], body["wood"]);
                Assert.Equal(1, body["hq_level"]);
            }
        }
    }
}
