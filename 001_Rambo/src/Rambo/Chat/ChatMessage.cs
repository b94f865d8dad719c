using JsonFx.Json;

namespace Rambo.Chat
{
    /// <summary>
    /// One message of a chat channel as the chat server sends it. With args, Text and Name are locale keys.
    /// </summary>
    public class ChatMessage
    {
        [JsonName("id")]
        public string Id { get; set; }

        [JsonName("userId")]
        public string UserId { get; set; }

        [JsonName("name")]
        public string Name { get; set; }

        [JsonName("mapId")]
        public string MapId { get; set; }

        [JsonName("clanId")]
        public string ClanId { get; set; }

        [JsonName("text")]
        public string Text { get; set; }

        /// <summary>Server time in milliseconds.</summary>
        [JsonName("time")]
        public long Time { get; set; }

        [JsonName("system")]
        public bool System { get; set; }

        [JsonName("args")]
        public object[] args { get; set; }
    }
}
