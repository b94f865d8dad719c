/*
 * Keeps the player's chat state on top of a ChatRoom: up to 100 recent messages per channel, an
 * unread count per channel, and a block list saved to PlayerPrefs as JSON. Init must supply the
 * session before Update will connect. Update then starts one connection at a time, guarded by
 * _connecting, and pumps the room so its events arrive on the calling thread. After a
 * disconnection, the time is recorded and the next attempt waits at least five seconds. Incoming
 * messages are stored and counted before being relayed to listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Chat
{
    /// <summary>
    /// The player's chat: the country and clan channels of the chat server through a ChatRoom, the users the
    /// player has blocked (kept in PlayerPrefs) and the unread count of each channel. The room is driven from
    /// Update, which connects with the session once the initializer has handed it on, and again a while after
    /// each disconnection.
    /// </summary>
    public class ChatModel
    {
        /// <summary>
        /// Applies per channel; the oldest message is dropped once a new one pushes the list past
        /// this size.
        /// </summary>
        private const int MaxStoredMessages = 100;
        private const string BlockedUsersKey = "chat_blocked_users";
        /// <summary>
        /// Seconds Update waits after a disconnection before connecting again.
        /// </summary>
        private const double ReconnectDelaySeconds = 5;

        private readonly ISharedLogic _logic;
        private readonly string _host;
        private readonly int _port;
        private readonly ChatRoom _room = new ChatRoom();
        private readonly Dictionary<ChatChannel, List<ChatMessage>> _messages = new Dictionary<ChatChannel, List<ChatMessage>>();
        private readonly Dictionary<ChatChannel, int> _newMessages = new Dictionary<ChatChannel, int>();
        private readonly List<ChatUser> _blockedUsers;
        private string _sessionId;
        private bool _connecting;
        /// <summary>
        /// MinValue lets the first connection start without waiting.
        /// </summary>
        private DateTime _disconnectedAt = DateTime.MinValue;

        public event Action<ChatChannel, ChatMessage> OnMessageRecieved;
        public event Action OnNewMessagesCountChanged;
        public event Action OnAuthComplete;
        public event Action OnDisconnected;
        public event Action<string, string> OnError;

        public ChatModel(ISharedLogic logic, string host, int port)
        {
            _logic = logic;
            _host = host;
            _port = port;
            CurrentChannel = ChatChannel.Country;
            // Reads the saved list, defaulting to an empty JSON array. A null deserialization
            // result also yields an empty list.
            _blockedUsers = new List<ChatUser>(JsonReader.Deserialize<ChatUser[]>(PlayerPrefs.GetString(BlockedUsersKey, "[]")) ?? new ChatUser[0]);
            _room.OnMessage += RoomOnMessage;
            _room.OnAuthComplete += () => { if (OnAuthComplete != null) OnAuthComplete(); };
            _room.OnDisconnected += RoomOnDisconnected;
            _room.OnError += (code, message) => { if (OnError != null) OnError(code, message); };
        }

        public ChatChannel CurrentChannel { get; set; }

        /// <summary>A chat server is configured and the session is known.</summary>
        public bool IsAvailable
        {
            get { return !String.IsNullOrEmpty(_host) && _sessionId != null; }
        }

        public bool IsAuthorized
        {
            get { return _room.IsAuthorized; }
        }

        /// <summary>Hands on the session the chat server checks the player by.</summary>
        public void Init(string sessionId)
        {
            _sessionId = sessionId;
        }

        public void Update()
        {
            // _connecting stays true from here until the room reports a disconnection, so Update
            // never opens a second connection while one is pending or open.
            if (!_connecting && IsAvailable && (DateTime.UtcNow - _disconnectedAt).TotalSeconds >= ReconnectDelaySeconds)
            {
                _connecting = true;
                var player = _logic.Data.self.player;
                _room.Connect(_host, _port, player.name, _sessionId, player.region, _logic.Data.self.userId,
                    _logic.Data.map.id, _logic.Clan != null ? _logic.Clan.id : null);
            }
            // Pumped on every call, connected or not, so queued messages and the disconnection
            // event are still delivered.
            _room.Update();
        }

        public void Disconnect()
        {
            _room.Disconnect();
        }

        public void Send(string text, ChatChannel channel)
        {
            _room.Send(text, channel);
        }

        public void Complain(string userId, ChatChannel channel)
        {
            _room.Complain(userId, channel);
            // Besides the chat server, the complaint is reported as a stats event.
            var complaint = MellanoStats.CreateEvent<ChatComplaintEvent>();
            complaint.UserId = userId;
            MellanoStats.SendEvent(complaint);
        }

        public void BlockUser(ChatMessage message)
        {
            // A user already on the list is not added again, and no hide event is sent for them.
            if (_blockedUsers.All(user => user.UserId != message.UserId))
            {
                _blockedUsers.Add(new ChatUser { UserId = message.UserId, Name = message.Name, MapId = message.MapId });
                SaveBlockedUsers();
                var hide = MellanoStats.CreateEvent<ChatHideEvent>();
                hide.UserId = message.UserId;
                hide.ChatId = message.Id;
                MellanoStats.SendEvent(hide);
            }
        }

        public void UnblockUser(ChatUser chatUser)
        {
            // Removes every entry with that user id. The list is saved even when none matched.
            _blockedUsers.RemoveAll(user => user.UserId == chatUser.UserId);
            SaveBlockedUsers();
        }

        public List<ChatUser> GetBlockedUsers()
        {
            // Returns a copy, so callers cannot change the stored list.
            return new List<ChatUser>(_blockedUsers);
        }

        /// <summary>Blocking hides a user on the country channel only; the clan channel shows every member.</summary>
        public bool IsMessageBlocked(ChatChannel channel, ChatMessage message)
        {
            return channel == ChatChannel.Country && _blockedUsers.Any(user => user.UserId == message.UserId);
        }

        /// <summary>The last count messages of the channel that are not blocked, oldest first.</summary>
        public List<ChatMessage> GetFilteredMessages(ChatChannel channel, int count)
        {
            // Blocked messages are dropped before counting. With 10 stored, 3 blocked and count 5,
            // 7 remain and Skip(2) returns the last 5. With count 20, Skip(0) returns all 7.
            var filtered = Messages(channel).Where(message => !IsMessageBlocked(channel, message)).ToList();
            return filtered.Skip(Math.Max(0, filtered.Count - count)).ToList();
        }

        public int NewMessagesCount(ChatChannel channel)
        {
            int count;
            // A channel that never received a message counts as 0.
            return _newMessages.TryGetValue(channel, out count) ? count : 0;
        }

        public void SetChannelViewed(ChatChannel channel)
        {
            _newMessages[channel] = 0;
            if (OnNewMessagesCountChanged != null)
            {
                OnNewMessagesCountChanged();
            }
        }

        private List<ChatMessage> Messages(ChatChannel channel)
        {
            List<ChatMessage> messages;
            if (!_messages.TryGetValue(channel, out messages))
            {
                // Creates and registers the list on first use, so callers always get a list they
                // can add to.
                _messages[channel] = messages = new List<ChatMessage>();
            }
            return messages;
        }

        private void RoomOnMessage(ChatChannel channel, ChatMessage message)
        {
            var messages = Messages(channel);
            messages.Add(message);
            // The message is added before trimming, so the list never holds more than
            // MaxStoredMessages after this step.
            if (messages.Count > MaxStoredMessages)
            {
                messages.RemoveAt(0);
            }
            // Only messages from other, unblocked users raise the unread count. The player's own
            // and blocked messages are still stored and still passed to OnMessageRecieved.
            if (!IsMessageBlocked(channel, message) && message.UserId != _logic.Data.self.userId)
            {
                _newMessages[channel] = NewMessagesCount(channel) + 1;
                if (OnNewMessagesCountChanged != null)
                {
                    OnNewMessagesCountChanged();
                }
            }
            if (OnMessageRecieved != null)
            {
                OnMessageRecieved(channel, message);
            }
        }

        private void RoomOnDisconnected()
        {
            _connecting = false;
            // Starts the reconnect delay that Update checks.
            _disconnectedAt = DateTime.UtcNow;
            if (OnDisconnected != null)
            {
                OnDisconnected();
            }
        }

        private void SaveBlockedUsers()
        {
            // Saved at once, so the block list survives a restart.
            PlayerPrefs.SetString(BlockedUsersKey, JsonWriter.Serialize(_blockedUsers.ToArray()));
            PlayerPrefs.Save();
        }
    }
}
