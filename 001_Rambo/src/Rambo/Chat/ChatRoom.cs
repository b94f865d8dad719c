/*
 * Talks to the chat server over TCP using newline-delimited JSON objects, each carrying a type.
 * Connect builds the auth message and starts a background thread that connects, publishes the
 * writer, queues a connected entry and then queues every parsed line. When that thread ends, it
 * queues a disconnected entry. Update, called from the owner's thread, drains the queue and
 * handles each entry, which is where auth is sent, flags change and events are raised. Outgoing
 * messages are written directly from the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using JsonFx.Json;

namespace Rambo.Chat
{
    /// <summary>
    /// Connection to the chat server: one JSON object a line over TCP, each with a "type" of ServerMessageType.
    /// A reader thread queues what arrives; Update hands it on, on the caller's thread.
    /// </summary>
    public class ChatRoom
    {
        private const int PingIntervalMs = 30000;

        /// <summary>
        /// Shared by the reader thread and Update; every access takes its lock.
        /// </summary>
        private readonly Queue<Dictionary<string, object>> _incoming = new Queue<Dictionary<string, object>>();
        private TcpClient _client;
        private StreamWriter _writer;
        private Thread _thread;
        private DateTime _lastPing;
        /// <summary>
        /// Built by Connect and sent only when the connected entry is handled.
        /// </summary>
        private Dictionary<string, object> _auth;

        public event Action<ChatChannel, ChatMessage> OnMessage;
        public event Action OnAuthComplete;
        public event Action OnDisconnected;
        public event Action<string, string> OnError;

        public bool IsConnected { get; private set; }

        public bool IsAuthorized { get; private set; }

        public void Connect(string host, int port, string userName, string sessionToken, string country, string userId, string mapId, string clanId)
        {
            // Ends any earlier connection first, which raises OnDisconnected if one existed.
            Disconnect();
            _auth = new Dictionary<string, object>
            {
                { "type", ServerMessageType.auth.ToString() },
                { "name", userName },
                { "token", sessionToken },
                { "country", country },
                { "userId", userId },
                { "mapId", mapId },
                { "clanId", clanId }
            };
            // The thread captures this local so it can later compare its client with _client and
            // tell whether it has been replaced.
            var client = new TcpClient();
            _client = client;
            _thread = new Thread(() => Read(client, host, port)) { IsBackground = true, Name = "ChatRoom" };
            _thread.Start();
        }

        /// <summary>Ends the connection or the attempt; OnDisconnected follows either way.</summary>
        public void Disconnect()
        {
            // Without a client there is nothing to end and OnDisconnected is not raised, so
            // repeated calls raise it only once.
            if (_client == null)
            {
                return;
            }
            _client.Close();
            _client = null;
            _writer = null;
            IsConnected = false;
            IsAuthorized = false;
            lock (_incoming)
            {
                // Entries still queued from the closed connection are dropped, so they are not
                // handled after the disconnection.
                _incoming.Clear();
            }
            if (OnDisconnected != null)
            {
                OnDisconnected();
            }
        }

        public void Send(string text, ChatChannel channel)
        {
            // Write does nothing until the reader thread has created the writer, so a post sent
            // before the connection is up is dropped.
            Write(new Dictionary<string, object> { { "type", ServerMessageType.post.ToString() }, { "channel", channel.ToString() }, { "text", text } });
        }

        public void Complain(string userId, ChatChannel channel)
        {
            Write(new Dictionary<string, object> { { "type", ServerMessageType.complaint.ToString() }, { "channel", channel.ToString() }, { "userId", userId } });
        }

        public void Update()
        {
            // Each entry is dequeued under the lock but handled outside it, so handlers can call
            // Disconnect, which takes the same lock.
            while (true)
            {
                Dictionary<string, object> message;
                lock (_incoming)
                {
                    if (_incoming.Count == 0)
                    {
                        break;
                    }
                    message = _incoming.Dequeue();
                }
                Handle(message);
            }
            // If the last ping was 31 s ago, a ping is written and the timer restarts; at 29 s
            // nothing is sent.
            if (IsConnected && (DateTime.UtcNow - _lastPing).TotalMilliseconds > PingIntervalMs)
            {
                _lastPing = DateTime.UtcNow;
                Write(new Dictionary<string, object> { { "type", ServerMessageType.ping.ToString() } });
            }
        }

        private void Handle(Dictionary<string, object> message)
        {
            // The type string must name a ServerMessageType. Types without a case here are
            // ignored.
            switch ((ServerMessageType)Enum.Parse(typeof(ServerMessageType), (string)message["type"]))
            {
                case ServerMessageType.connected:
                    IsConnected = true;
                    _lastPing = DateTime.UtcNow;
                    // Auth is sent only once the connection is confirmed; authComplete then comes
                    // from the server.
                    Write(_auth);
                    break;
                case ServerMessageType.disconnected:
                    Disconnect();
                    break;
                case ServerMessageType.authComplete:
                    IsAuthorized = true;
                    if (OnAuthComplete != null)
                    {
                        OnAuthComplete();
                    }
                    break;
                case ServerMessageType.message:
                    if (OnMessage != null)
                    {
                        // The channel name must match a ChatChannel member; the message payload is
                        // converted into a ChatMessage.
                        var channel = (ChatChannel)Enum.Parse(typeof(ChatChannel), (string)message["channel"]);
                        OnMessage(channel, JsonReader.CoerceType<ChatMessage>(message["message"]));
                    }
                    break;
                case ServerMessageType.error:
                    if (OnError != null)
                    {
                        OnError(Field(message, "code"), Field(message, "message"));
                    }
                    break;
            }
        }

        private static string Field(Dictionary<string, object> message, string name)
        {
            object value;
            // A missing or null field gives null.
            return message.TryGetValue(name, out value) && value != null ? value.ToString() : null;
        }

        private void Write(Dictionary<string, object> message)
        {
            var writer = _writer;
            if (writer == null)
            {
                return;
            }
            try
            {
                writer.WriteLine(JsonWriter.Serialize(message));
            }
            catch (Exception)
            {
                // A failed write becomes a queued disconnected entry, so the disconnection is
                // handled on Update's thread.
                Enqueue(ServerMessageType.disconnected);
            }
        }

        private void Read(TcpClient client, string host, int port)
        {
            try
            {
                client.Connect(host, port);
                var stream = client.GetStream();
                // Writes UTF-8 without a byte-order mark, uses line feeds only and auto-flushes,
                // so each WriteLine goes out at once as one line.
                _writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                Enqueue(ServerMessageType.connected);
                var reader = new StreamReader(stream, Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Lines that do not parse to an object with a type are not queued.
                    var message = JsonReader.Deserialize(line) as Dictionary<string, object>;
                    if (message != null && message.ContainsKey("type"))
                    {
                        lock (_incoming)
                        {
                            _incoming.Enqueue(message);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Only the current connection reports its end. A thread whose client was replaced or
            // cleared by Disconnect queues nothing, since Disconnect has already raised the event.
            if (client == _client)
            {
                Enqueue(ServerMessageType.disconnected);
            }
        }

        private void Enqueue(ServerMessageType type)
        {
            lock (_incoming)
            {
                _incoming.Enqueue(new Dictionary<string, object> { { "type", type.ToString() } });
            }
        }
    }
}
