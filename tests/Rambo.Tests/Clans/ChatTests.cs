/*
 * Runs the game's chat window against a ChatServerHost on port 8086. The first test says a line on
 * the clan tab, then on the country tab. It adds a second user as a bare ChatRoom and blocks,
 * unblocks and complains about him. With ComplaintsToBan = 1, a single complaint bans him. The
 * second test joins an existing clan and checks that a line on the clan tab carries that clan's
 * id. The helpers drive the window as a player would and read its private fields via GuiSteps.
 */
using System.Collections.Generic;
using GameServer;
using Rambo.Chat;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Chat;
using Rambo.Gui.Controllers.Clans;
using Rambo.Tests.Gui;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Clans
{
    [Collection("Server")]
    public class ChatTests
    {
        private readonly ServerFixture _server;

        public ChatTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheChatWindowSendsAndShowsLinesOnTheClanAndCountryChannelsAndHidesABlockedUserUntilUnblockedAndAComplaintBansHim()
        {
            // The chat server of the game's config (main.json: 127.0.0.1:8086).
            using (var chatServer = new ChatServerHost(_server.Host, 8086) { ComplaintsToBan = 1 })
            using (var game = new StartedGame(_server))
            {
                ClanSteps.CreateClan(game);
                chatServer.Start();
                var chat = game.DataCenter.Chat;
                // The window opens on the clan channel for a clan's member.
                game.GuiManager.TryGet<ScreenLocal>().OpenChatPanel();
                var window = OpenWindow(game);
                // The game's chat must be authorized before the first line is said.
                game.RunUntil(() => chat.IsAuthorized);
                Say(window, "hi clan");
                game.RunUntil(() => Lines(window).Count == 1);
                // The clan has a single member, so the clan tab shows only the player's own line.
                Assert.Equal(new[] { "hi clan" }, Lines(window));

                string bobId;
                _server.OpenSession(out bobId);
                var bob = new ChatRoom();
                string bobError = null;
                bob.OnError += (code, text) => bobError = code;
                // Bob connects with the player's own region so he shares the country channel; he
                // gives no map id.
                bob.Connect("127.0.0.1", 8086, "Bob", _server.Host.GetPlayer(bobId).SessionId, game.Logic.Data.self.player.region, bobId, null, null);
                game.RunUntil(() => { bob.Update(); return bob.IsAuthorized; });

                var got = new List<ChatMessage>();
                chat.OnMessageRecieved += (channel, message) => got.Add(message);
                // In this file tab 0 is the country channel, tab 1 the clan channel and tab 2 the
                // blocked users.
                GuiSteps.Tab(window, 0);
                Say(window, "hello");
                // Waiting for the player's own line before Bob sends fixes the order the window
                // shows: "hello", then "spam".
                game.RunUntil(() => got.Count == 1);
                bob.Send("spam", ChatChannel.Country);
                // Bob's room is updated in the loop so his send goes out.
                game.RunUntil(() => { bob.Update(); return got.Count == 2; });
                Assert.Equal(new[] { "hello", "spam" }, Lines(window));

                // Bob is blocked by his line's tooltip, unblocked by his row on the blocked tab, and complained of by his line's tooltip.
                GuiSteps.Click(Line(window, bobId), "OnBlock");
                // Blocking filters Bob's messages out of the chat's filtered list: of the two
                // country lines only "hello" remains.
                Assert.Equal(new[] { "hello" }, chat.GetFilteredMessages(ChatChannel.Country, 3).ConvertAll(m => m.Text));
                GuiSteps.Tab(window, 2);
                // The blocked tab's first row is Bob, the only blocked user.
                GuiSteps.Click(GuiSteps.Get<List<ChatWindowUser>>(window, "_users")[0], "OnUnblock");
                Assert.Equal(new[] { "hello", "spam" }, chat.GetFilteredMessages(ChatChannel.Country, 3).ConvertAll(m => m.Text));

                GuiSteps.Tab(window, 0);
                GuiSteps.Click(Line(window, bobId), "OnComplain");
                // ComplaintsToBan = 1 makes this one complaint enough for the server to ban Bob;
                // his room reports "banned" once updated.
                game.RunUntil(() => { bob.Update(); return bobError != null; });
                Assert.Equal("banned", bobError);
                // Both clients disconnect before the using blocks dispose the chat server.
                bob.Disconnect();
                chat.Disconnect();
            }
        }

        [Fact]
        public void APlayerWhoJoinsAClanPostsOnItsChannelAtOnce()
        {
            string name, clanId;
            // The founder's game is closed before the joining player starts; the clan stays on the
            // shared server.
            using (var founder = new StartedGame(_server))
            {
                name = ClanSteps.CreateClan(founder);
                clanId = founder.Logic.Clan.id;
            }
            using (var chatServer = new ChatServerHost(_server.Host, 8086))
            using (var game = new StartedGame(_server))
            {
                chatServer.Start();
                var chat = game.DataCenter.Chat;
                game.GuiManager.TryGet<ScreenLocal>().OpenChatPanel();
                game.RunUntil(() => chat.IsAuthorized);
                var info = ClanSteps.ShowClan(game, name);
                GuiSteps.Get<ClanRequestFormElement>(GuiSteps.Get<ClanMembersContent>(info, "_membersContent"), "_requestForm").OnButtonClicked();
                // The wait ends when the client holds the clan it joined through the request form.
                game.RunUntil(() => game.Logic.Clan != null);
                // Back on the base, the chat panel still open, its window's clan channel.
                info.Close();
                var window = OpenWindow(game);
                GuiSteps.Tab(window, 1);

                var got = new List<ChatMessage>();
                chat.OnMessageRecieved += (channel, message) => got.Add(message);
                Say(window, "hi clan");
                // The chat was authorized before the join, yet the line carries the new clan's id
                // with no reconnect.
                game.RunUntil(() => got.Count == 1);

                Assert.Equal("hi clan", got[0].Text);
                Assert.Equal(clanId, got[0].ClanId);
                chat.Disconnect();
            }
        }

        /// <summary>Opens the chat window by the open button of the HUD's chat panel.</summary>
        private static ChatWindow OpenWindow(StartedGame game)
        {
            GuiSteps.Get<ChatPanel>(game.GuiManager.TryGet<ScreenLocal>(), "_chatPanel").OnOpenChatClicked();
            return game.GuiManager.TryGet<ChatWindow>();
        }

        /// <summary>The window's line of the user's message.</summary>
        private static ChatWindowMessage Line(ChatWindow window, string userId)
        {
            // Matches on each line's private _chatMessage; Find returns null if the user has no
            // line in the window.
            return GuiSteps.Get<List<ChatWindowMessage>>(window, "_messages").Find(m => GuiSteps.Get<ChatMessage>(m, "_chatMessage").UserId == userId);
        }

        /// <summary>Types the line in the window's input and taps Send.</summary>
        private static void Say(ChatWindow window, string line)
        {
            // The InputField's text is set directly, and OnSend then sends it.
            GuiSteps.Get<InputField>(window, "_sendMessageText").text = line;
            window.OnSend();
        }

        /// <summary>The lines the window shows.</summary>
        private static List<string> Lines(ChatWindow window)
        {
            // Returns each line's displayed text in the window's order.
            return GuiSteps.Get<List<ChatWindowMessage>>(window, "_messages").ConvertAll(m => GuiSteps.Get<Text>(m, "_text").text);
        }
    }
}
