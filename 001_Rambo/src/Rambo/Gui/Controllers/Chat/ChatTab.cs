using Rambo.Chat;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;

namespace Rambo.Gui.Controllers.Chat
{
    /// <summary>
    /// A tab of the chat window, naming the channel it shows (the blocked users tab keeps the default None).
    /// </summary>
    public class ChatTab : DialogTab
    {
        [SerializeField] private ChatChannel _channel = ChatChannel.None;

        public ChatChannel Channel { get { return _channel; } }
    }
}
