using System;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using Rambo.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;

namespace Rambo.Tests.Models
{
    /// <summary>Steps the models' job tests share, over a started game.</summary>
    internal static class ModelsGame
    {
        /// <summary>The player as the server keeps it.</summary>
        public static ServerPlayer ServerPlayer(this StartedGame game)
        {
            return game.Server.Host.GetPlayer(game.Logic.Data.self.userId);
        }

        /// <summary>Sends the commands run so far and says whether the server took the named one.</summary>
        public static bool ServerTook(this StartedGame game, string command)
        {
            game.Sync();
            return game.ServerPlayer().Commands.Contains(command);
        }

        /// <summary>Starts a game for a new player whose server state the shape has changed first, in the
        /// language given (null: the one saved).</summary>
        public static StartedGame Start(ServerFixture server, Action<JsonObject> shape, string language = null)
        {
            server.Host.ShapeNewPlayer = shape;
            try
            {
                return new StartedGame(server, language: language);
            }
            finally
            {
                server.Host.ShapeNewPlayer = null;
            }
        }

        /// <summary>Adds an item to the new player's base map.</summary>
        public static void AddItem(JsonObject state, int itemId, string json)
        {
            var item = JsonNode.Parse(json);
            item["itemId"] = itemId;
            state["map"]["items"][itemId.ToString()] = item;
            state["map"]["lastItemId"] = Math.Max(itemId, (int)state["map"]["lastItemId"]);
        }

        /// <summary>
        /// Adds a sawmill (item 5) under construction for another hour to the new player's base, with
        /// the player's experience the given amount; its building brings 20 more.
        /// </summary>
        public static void AddSawmillBuilding(JsonObject state, int exp)
        {
            AddItem(state, 5, "{\"defId\": \"woodGenerator\", \"level\": 0, \"coords\": {\"x\": 10, \"y\": 10}, \"state\": {\"stateId\": \"building\", "
                + "\"startTime\": 0, \"endTime\": " + (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 3600000) + "}}");
            state["self"]["player"]["exp"] = exp;
        }

        public static IMapItemModel Item(this StartedGame game, string defId)
        {
            return game.DataCenter.MapModel.GetMapItems().First(i => i.DefId == defId);
        }
    }
}
