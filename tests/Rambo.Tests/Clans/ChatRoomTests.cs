/*
 * Exercises the chat protocol directly with ChatRoom clients, without the game UI. The constructor
 * resets the shared server and starts a ChatServerHost on port 0. SignIn opens a server session
 * and connects a room with that session's id. Dispose disconnects every room before disposing the
 * host. A room is polled, so every wait calls Update inside ServerFixture.RunUntil.
 */
using System;
using System.Collections.Generic;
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
        /// <summary>
        /// Every room signed in is kept here so Dispose can disconnect it even when a test fails
        /// midway.
        /// </summary>
        private readonly List<ChatRoom> _rooms = new List<ChatRoom>();

        public ChatRoomTests(ServerFixture server)
        {
            _server = server;
            _server.Reset();
            // Port 0 leaves the port choice to the host; SignIn connects to whatever _chat.Port
            // then reports.
            _chat = new ChatServerHost(server.Host, 0);
            _chat.Start();
        }

        public void Dispose()
        {
            // Rooms disconnect before the host they are connected to is disposed.
            _rooms.ForEach(room => room.Disconnect());
            _chat.Dispose();
        }

        private ChatRoom SignIn(string name, out string userId)
        {
            _server.OpenSession(out userId);
            var room = new ChatRoom();
            _rooms.Add(room);
            // The "map-" + userId argument becomes the MapId that receivers see on the sender's
            // messages, checked on Bob's side below.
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
            // Both rooms are updated on each pass, and the wait ends only when Bob has both
            // Alice's message and his own error.
            ServerFixture.RunUntil(() => { alice.Update(); bob.Update(); return bobGot.Count > 0 && bobError != null; });

            Assert.Equal("hello", bobGot[0].Text);
            Assert.Equal("Alice", bobGot[0].Name);
            Assert.Equal(aliceId, bobGot[0].UserId);
            Assert.Equal("map-" + aliceId, bobGot[0].MapId);
            // Bob got only Alice's country line; his clan line, sent without a clan, was refused
            // with "noClan" and not delivered.
            Assert.Single(bobGot);
            Assert.Equal("noClan", bobError);
            Assert.Null(aliceError);
        }
    }
}
