// Stand-in for the game's chat server (not rebuilt): TCP on 127.0.0.1, one JSON object a line, each with a
// "type" (auth, authComplete, post, message, complaint, ping, pong, error). A user signs in with the session
// the game server gave him and then talks on his country's channel and, with a clan, on his clan's channel.
// Complaints from enough other users ban a user from posting for a while.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public class ChatServerHost : IDisposable
    {
        private readonly object _sync = new object();
        private readonly GameServerHost _game;
        private readonly TcpListener _listener;
        private readonly List<Connection> _connections = new List<Connection>();
        private readonly Dictionary<string, HashSet<string>> _complaints = new Dictionary<string, HashSet<string>>();
        private readonly Dictionary<string, DateTime> _bannedUntil = new Dictionary<string, DateTime>();
        private int _nextMessageId = 1;

        public ChatServerHost(GameServerHost game, int port)
        {
            _game = game;
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>How many different users must complain about a user to ban him.</summary>
        public int ComplaintsToBan { get; set; } = 3;

        public TimeSpan BanDuration { get; set; } = TimeSpan.FromDays(1);

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "ChatServer" }.Start();
        }

        public void Dispose()
        {
            _listener.Stop();
            lock (_sync)
            {
                foreach (var connection in _connections)
                {
                    connection.Client.Close();
                }
                _connections.Clear();
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true, Name = "ChatConnection" }.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
                // Stopped before the next accept began.
            }
        }

        private void Serve(TcpClient client)
        {
            var connection = new Connection { Client = client };
            try
            {
                var stream = client.GetStream();
                connection.Writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                var reader = new StreamReader(stream, Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var message = JsonNode.Parse(line) as JsonObject;
                    if (message != null && !Handle(connection, message))
                    {
                        break;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            lock (_sync)
            {
                _connections.Remove(connection);
            }
            client.Close();
        }

        /// <summary>False closes the connection.</summary>
        private bool Handle(Connection connection, JsonObject message)
        {
            string type = Text(message, "type");
            if (type == "ping")
            {
                connection.Send(new JsonObject { ["type"] = "pong" });
                return true;
            }
            if (type == "auth")
            {
                var player = _game.GetPlayer(Text(message, "userId") ?? "");
                if (player == null || player.SessionId == null || player.SessionId != Text(message, "token"))
                {
                    connection.Send(Error("auth", "unknown session"));
                    return false;
                }
                connection.UserId = player.UserId;
                connection.Name = Text(message, "name") ?? player.Name;
                connection.Country = Text(message, "country");
                connection.MapId = Text(message, "mapId");
                lock (_sync)
                {
                    _connections.Add(connection);
                }
                connection.Send(new JsonObject { ["type"] = "authComplete" });
                return true;
            }
            if (connection.UserId == null)
            {
                connection.Send(Error("auth", "not signed in"));
                return false;
            }
            if (type == "post")
            {
                Post(connection, Text(message, "channel"), Text(message, "text"));
            }
            else if (type == "complaint")
            {
                Complain(connection, Text(message, "userId"));
            }
            return true;
        }

        private void Post(Connection from, string channel, string text)
        {
            List<Connection> receivers;
            lock (_sync)
            {
                DateTime until;
                if (_bannedUntil.TryGetValue(from.UserId, out until) && until > DateTime.UtcNow)
                {
                    from.Send(Error("banned", ((long)(until - DateTime.UtcNow).TotalMilliseconds).ToString()));
                    return;
                }
                // The clan is the poster's as the game server knows it now (one joined since sign-in too).
                var clanId = _game.ClanOf(from.UserId);
                if (channel == "Clan" && clanId == null)
                {
                    from.Send(Error("noClan", "not in a clan"));
                    return;
                }
                receivers = _connections.Where(c => channel == "Clan" ? _game.ClanOf(c.UserId) == clanId : c.Country == from.Country).ToList();
                var sent = new JsonObject
                {
                    ["type"] = "message",
                    ["channel"] = channel,
                    ["message"] = new JsonObject
                    {
                        ["id"] = (_nextMessageId++).ToString(),
                        ["userId"] = from.UserId,
                        ["name"] = from.Name,
                        ["mapId"] = from.MapId,
                        ["clanId"] = clanId,
                        ["text"] = text,
                        ["time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                    }
                };
                foreach (var receiver in receivers)
                {
                    receiver.Send((JsonObject)sent.DeepClone());
                }
            }
        }

        private void Complain(Connection from, string userId)
        {
            if (userId == null || userId == from.UserId)
            {
                return;
            }
            lock (_sync)
            {
                HashSet<string> complainers;
                if (!_complaints.TryGetValue(userId, out complainers))
                {
                    _complaints[userId] = complainers = new HashSet<string>();
                }
                complainers.Add(from.UserId);
                if (complainers.Count >= ComplaintsToBan)
                {
                    complainers.Clear();
                    _bannedUntil[userId] = DateTime.UtcNow + BanDuration;
                    foreach (var banned in _connections.Where(c => c.UserId == userId))
                    {
                        banned.Send(Error("banned", ((long)BanDuration.TotalMilliseconds).ToString()));
                    }
                }
            }
        }

        private static JsonObject Error(string code, string message)
        {
            return new JsonObject { ["type"] = "error", ["code"] = code, ["message"] = message };
        }

        private static string Text(JsonObject message, string name)
        {
            var value = message[name] as JsonValue;
            string text;
            return value != null && value.TryGetValue(out text) ? text : null;
        }

        private class Connection
        {
            public TcpClient Client;
            public StreamWriter Writer;
            public string UserId;
            public string Name;
            public string Country;
            public string MapId;

            public void Send(JsonObject message)
            {
                lock (this)
                {
                    try
                    {
                        Writer.WriteLine(message.ToJsonString());
                    }
                    catch (IOException)
                    {
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                }
            }
        }
    }
}
