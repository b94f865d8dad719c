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

        /// <summary>Starts a game whose new player holds hero 1, a commando at level 0, shaped further as given, in the language given.</summary>
        public static StartedGame StartWithHero(ServerFixture server, Action<JsonObject> shape = null, string language = null)
        {
            return ModelsGame.Start(server, state =>
            {
                state["self"]["heroes"] = JsonNode.Parse("{\"1\": {\"heroId\": 1, \"defId\": \"commando\", \"level\": 0, \"exp\": 0, \"fusionCounter\": 0}}");
                state["self"]["lastHeroId"] = HeroId;
                shape?.Invoke(state);
            }, language);
        }

        /// <summary>Gives the player a second commando, hero 2, to be spent on boosting the first.</summary>
        public static void SecondHero(JsonObject state)
        {
            state["self"]["heroes"]["2"] = JsonNode.Parse("{\"heroId\": 2, \"defId\": \"commando\", \"level\": 0, \"exp\": 0, \"fusionCounter\": 0}");
            state["self"]["lastHeroId"] = 2;
        }

        /// <summary>Gives the player's base a mercenary center (map item 9), where heroes are boosted and fused, and the given consumables.</summary>
        public static void MercenaryCenter(JsonObject state, string consumables)
        {
            state["self"]["heroBoostConsumables"] = JsonNode.Parse(consumables);
            state["map"]["items"]["9"] = JsonNode.Parse("{\"itemId\": 9, \"defId\": \"mercenaryCenter\", \"level\": 0, "
                + "\"coords\": {\"x\": 12, \"y\": 12}, \"state\": {\"stateId\": \"idle\", \"startTime\": 0, \"endTime\": 0}}");
            state["map"]["lastItemId"] = 9;
            state["self"]["levels"]["mercenaryCenter"] = 0;
        }
    }
}
