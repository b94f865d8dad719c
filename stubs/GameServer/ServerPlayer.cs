// Part of the stand-in for the game's server: one player as the server keeps it, in memory.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class ServerPlayer
    {
        public ServerPlayer(string userId, string authKey, string key, JsonObject state)
        {
            UserId = userId;
            AuthKey = authKey;
            Key = key;
            State = state;
            Name = "Player " + userId;
        }

        public string UserId { get; }

        public string AuthKey { get; }

        /// <summary>The device key the player registered with.</summary>
        public string Key { get; }

        public string Name { get; set; }

        public int Rating { get; set; }

        public int Experience { get; set; }

        public string SessionId { get; set; }

        /// <summary>When the player's session last reached the server.</summary>
        public DateTime LastSeen { get; set; }

        /// <summary>The player's state: "self" (the player's data) and "map" (the base).</summary>
        public JsonObject State { get; set; }

        /// <summary>The player's base while the player's state holds another map (one switched to, as a battle's), else null.</summary>
        public JsonObject BaseMap { get; set; }

        /// <summary>The shared logic over the player's state, which runs the player's commands.</summary>
        public rambo.Context Logic { get; set; }

        /// <summary>Link code to social id.</summary>
        public Dictionary<string, string> Links { get; } = new Dictionary<string, string>();

        /// <summary>Every command the server took from the player, in order: batch commands and server commands.</summary>
        public List<string> Commands { get; } = new List<string>();

        public int LastCommandId { get; set; }

        /// <summary>How many more server commands find the player's clan locked by another member's operation.</summary>
        public int ClanLockedFor { get; set; }

        /// <summary>Results of the services the player's commands asked for, waiting for the next batch reply.</summary>
        public List<JsonObject> Services { get; } = new List<JsonObject>();

        /// <summary>Results of battles fought on the player's base, waiting for the player's next sign-in.</summary>
        public List<JsonObject> BattleResults { get; } = new List<JsonObject>();

        /// <summary>Changes of the player's clan, waiting for the next reply to the player's session.</summary>
        public List<JsonObject> ClanChanges { get; } = new List<JsonObject>();

        /// <summary>Dialogs to show the player with the next reply to the player's session.</summary>
        public Queue<JsonObject> Dialogs { get; } = new Queue<JsonObject>();
    }
}
