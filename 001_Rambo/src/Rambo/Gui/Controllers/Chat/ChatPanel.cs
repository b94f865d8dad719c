/*
 * Init subscribes to the chat model's message and unread-count events and fills both views at
 * once, so the panel is current from the start. Each later message on the current channel rebuilds
 * the text, and each count change redraws the clan counter. OnDestroy drops both subscriptions.
 * Owners react through OpenChat and Closed.
 */
using System;
using System.Text;
using Rambo.Chat;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
    /// <summary>
    /// The small chat panel over a screen: the last messages of the current channel and the unread clan count.
    /// Clicking it opens the chat window; the close button destroys it. It drives the chat while it exists.
    /// </summary>
    public class ChatPanel : MonoBehaviour
    {
        /// <summary>
        /// Passed to GetFilteredMessages as the limit, so the panel shows at most three lines.
        /// </summary>
        private const int _maxMessageCount = 3;

        [SerializeField] private Text _messagesText;
        [SerializeField] private Counter _clanNewMessagesCounter;

        private string _userId;
        private ChatModel _chat;

        public event Action OpenChat;
        public event Action Closed;

        /// <summary>
        /// Must be called before use: until it runs, _chat is null, so Update and OnDestroy do
        /// nothing.
        /// </summary>
        public void Init(string userId, ChatModel chat)
        {
            _userId = userId;
            _chat = chat;
            _chat.OnMessageRecieved += ChatOnMessageRecieved;
            _chat.OnNewMessagesCountChanged += UpdateCounter;
            UpdateMessages();
            UpdateCounter();
        }

        public void OnOpenChatClicked()
        {
            if (OpenChat != null)
            {
                OpenChat();
            }
        }

        public void Close()
        {
            if (Closed != null)
            {
                // Closed is raised before Destroy, so its handlers still see a live panel.
                Closed();
            }
            Destroy(gameObject);
        }

        private void Update()
        {
            if (_chat != null)
            {
                _chat.Update();
            }
        }

        private void OnDestroy()
        {
            if (_chat != null)
            {
                _chat.OnMessageRecieved -= ChatOnMessageRecieved;
                _chat.OnNewMessagesCountChanged -= UpdateCounter;
            }
        }

        private void ChatOnMessageRecieved(ChatChannel channel, ChatMessage message)
        {
            // Messages on other channels leave the text alone; the counter has its own event.
            if (channel == _chat.CurrentChannel)
            {
                UpdateMessages();
            }
        }

        private void UpdateMessages()
        {
            var text = new StringBuilder();
            foreach (var message in _chat.GetFilteredMessages(_chat.CurrentChannel, _maxMessageCount))
            {
                // The player's own lines show the name in bold.
                text.AppendFormat(message.UserId == _userId ? "<b>{0}</b>: {1}\n" : "{0}: {1}\n", message.Name, message.Text);
            }
            _messagesText.supportRichText = true;
            // TrimEnd drops the newline after the last line, so three messages give two line
            // breaks.
            _messagesText.text = text.ToString().TrimEnd('\n');
        }

        private void UpdateCounter()
        {
            // Counts only the clan channel, whichever channel is current.
            _clanNewMessagesCounter.SetValue(_chat.NewMessagesCount(ChatChannel.Clan));
        }
    }
}
