namespace Rambo.Chat
{
    /// <summary>
    /// A user the player has blocked, kept with what the blocked users tab shows.
    /// </summary>
    public class ChatUser
    {
        public string UserId { get; set; }

        public string Name { get; set; }

        public string MapId { get; set; }
    }
}
