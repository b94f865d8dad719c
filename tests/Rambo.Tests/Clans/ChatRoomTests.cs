using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using GameServer;
using Rambo.Chat;
using Rambo.Tests.Server;
using Xunit;

namespace Rambo.Tests.Clans
{
    [Collection("Server")]
    public class ChatRoomTests : IDisposable
    {
        private readonly ServerFixture _server;
        private readonly ChatServerHost _chat;
        private readonly List<ChatRoom> _rooms = new List<ChatRoom>();

        public ChatRoomTests(ServerFixture server)
        {
            _server = server;
            _server.Reset();
            _chat = new ChatServerHost(server.Host, 0);
            _chat.Start();
        }

        public void Dispose()
        {
            _rooms.ForEach(room => room.Disconnect());
            _chat.Dispose();
        }

        private ChatRoom SignIn(string name, out string userId)
        {
            _server.OpenSession(out userId);
            var room = new ChatRoom();
            _rooms.Add(room);
            room.Connect("127.0.0.1", _chat.Port, name, _server.Host.GetPlayer(userId).SessionId, "RU", userId, "map-" + userId, null);
            ServerFixture.RunUntil(() => { room.Update(); return room.IsAuthorized; });
            return room;
        }

        [Fact]
        public void AMessageReachesTheCountryButNotTheClanOfAnother()
        {
            string aliceId, bobId;
            var alice = SignIn("Alice", out aliceId);
            var bob = SignIn("Bob", out bobId);
            var bobGot = new List<ChatMessage>();
            bob.OnMessage += (channel, message) => bobGot.Add(message);
            string aliceError = null;
            alice.OnError += (code, text) => aliceError = code;

            alice.Send("hello", ChatChannel.Country);
            bob.Send("no clan", ChatChannel.Clan);
            string bobError = null;
            bob.OnError += (code, text) => bobError = code;
            ServerFixture.RunUntil(() => { alice.Update(); bob.Update(); return bobGot.Count > 0 && bobError != null; });

            Assert.Equal("hello", bobGot[0].Text);
            Assert.Equal("Alice", bobGot[0].Name);
            Assert.Equal(aliceId, bobGot[0].UserId);
            Assert.Equal("map-" + aliceId, bobGot[0].MapId);
            Assert.Single(bobGot);
            Assert.Equal("noClan", bobError);
            Assert.Null(aliceError);
        }

        [Fact]
        public void ComplaintsBanTheUserFromPosting()
        {
            _chat.ComplaintsToBan = 1;
            string aliceId, bobId;
            var alice = SignIn("Alice", out aliceId);
            var bob = SignIn("Bob", out bobId);
            string aliceError = null, aliceErrorText = null;
            alice.OnError += (code, text) => { aliceError = code; aliceErrorText = text; };
            var bobGot = new List<ChatMessage>();
            bob.OnMessage += (channel, message) => bobGot.Add(message);

            bob.Complain(aliceId, ChatChannel.Country);
            ServerFixture.RunUntil(() => { alice.Update(); return aliceError != null; });
            Assert.Equal("banned", aliceError);
            Assert.Equal((long)TimeSpan.FromDays(1).TotalMilliseconds, long.Parse(aliceErrorText));

            aliceError = null;
            alice.Send("still here", ChatChannel.Country);
            bob.Send("ping", ChatChannel.Country);
            ServerFixture.RunUntil(() => { alice.Update(); bob.Update(); return aliceError != null && bobGot.Count > 0; });
            Assert.Equal("banned", aliceError);
            Assert.Equal(new[] { "ping" }, bobGot.ConvertAll(m => m.Text));
        }

        [Fact]
        public void AWrongSessionIsRefusedAndDisconnected()
        {
            string userId;
            _server.OpenSession(out userId);
            var room = new ChatRoom();
            _rooms.Add(room);
            string error = null;
            bool disconnected = false;
            room.OnError += (code, text) => error = code;
            room.OnDisconnected += () => disconnected = true;

            room.Connect("127.0.0.1", _chat.Port, "Mallory", "not-the-session", "RU", userId, null, null);
            ServerFixture.RunUntil(() => { room.Update(); return disconnected; });

            Assert.Equal("auth", error);
            Assert.False(room.IsAuthorized);
        }

        [Fact]
        public void AnUnreachableServerEndsInDisconnected()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var room = new ChatRoom();
            _rooms.Add(room);
            bool disconnected = false;
            room.OnDisconnected += () => disconnected = true;

            room.Connect("127.0.0.1", port, "Nobody", "none", "RU", "0", null, null);
            ServerFixture.RunUntil(() => { room.Update(); return disconnected; });

            Assert.False(room.IsConnected);
        }
    }
}
