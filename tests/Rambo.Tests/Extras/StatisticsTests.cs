using System.Linq;
using System.Text.Json.Nodes;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Xunit;

namespace Rambo.Tests.Extras
{
    /// <summary>
    /// Statistics events, as MellanoStats sends them to the mellanoUrl of the server's status.
    /// </summary>
    [Collection("Server")]
    public class StatisticsTests
    {
        private readonly ServerFixture _server;

        public StatisticsTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ALocationChangeEventReachesTheStatisticsEndpointWithThePlayersIds()
        {
            using (var game = new StartedGame(_server))
            {
                var self = game.Logic.Data.self;
                game.RunUntil(() => self.mellanoDistinctId != null);

                GameStateManager.OpenGlobalMap();

                var events = _server.Host.Reports("mellano")
                    .Select(r => JsonNode.Parse(r.Substring(r.IndexOf('\n') + 1))["track_event"])
                    .Where(e => e != null && (string)e["app_user_id"] == self.userId).ToList();
                var locationChange = Assert.Single(events, e => (int)e["event_id"] == 30006);
                Assert.Equal(self.mellanoDistinctId, (string)locationChange["distinct_id"]);
            }
        }
    }
}
