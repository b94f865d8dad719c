using System;
using System.Text.Json.Nodes;
using Rambo.Tests.Server;
using Rambo.Tests.Start;

namespace Rambo.Tests.Models
{
    /// <summary>Steps the heroes' job tests share: a started game whose player holds a hero.</summary>
    internal static class HeroesGame
    {
        public const int HeroId = 1;

        /// <summary>Starts a game whose new player holds hero 1, a commando at level 0, shaped further as given.</summary>
        public static StartedGame StartWithHero(ServerFixture server, Action<JsonObject> shape = null)
        {
            server.Host.ShapeNewPlayer = state =>
            {
                state["self"]["heroes"] = JsonNode.Parse("{\"1\": {\"heroId\": 1, \"defId\": \"commando\", \"level\": 0, \"exp\": 0, \"fusionCounter\": 0}}");
                state["self"]["lastHeroId"] = HeroId;
                shape?.Invoke(state);
            };
            try
            {
                return new StartedGame(server);
            }
            finally
            {
                server.Host.ShapeNewPlayer = null;
            }
        }
    }
}
