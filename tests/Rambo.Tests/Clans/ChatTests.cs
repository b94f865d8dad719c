using System.Collections.Generic;
using Elravan.Gui;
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
                // The HUD's chat panel's open button opens the window: on the clan channel for a clan's member.
                game.GuiManager.TryGet<ScreenLocal>().OpenChatPanel();
                GuiSteps.Get<ChatPanel>(game.GuiManager.TryGet<ScreenLocal>(), "_chatPanel").OnOpenChatClicked();
                var window = game.GuiManager.TryGet<ChatWindow>();
                game.RunUntil(() => chat.IsAuthorized);
                Say(window, "hi clan");
                game.RunUntil(() => Lines(window).Count == 1);
                Assert.Equal(new[] { "hi clan" }, Lines(window));

                string bobId;
                _server.OpenSession(out bobId);
                var bob = new ChatRoom();
                string bobError = null;
                bob.OnError += (code, text) => bobError = code;
                bob.Connect("127.0.0.1", 8086, "Bob", _server.Host.GetPlayer(bobId).SessionId, game.Logic.Data.self.player.region, bobId, null, null);
                game.RunUntil(() => { bob.Update(); return bob.IsAuthorized; });

                var got = new List<ChatMessage>();
                chat.OnMessageRecieved += (channel, message) => got.Add(message);
                GuiSteps.Tab(window, 0);
                Say(window, "hello");
                game.RunUntil(() => got.Count == 1);
                bob.Send("spam", ChatChannel.Country);
                game.RunUntil(() => { bob.Update(); return got.Count == 2; });
                Assert.Equal(new[] { "hello", "spam" }, Lines(window));

                var spam = got.Find(message => message.UserId == bobId);
                chat.BlockUser(spam);
                Assert.Equal(new[] { "hello" }, chat.GetFilteredMessages(ChatChannel.Country, 3).ConvertAll(m => m.Text));
                chat.UnblockUser(chat.GetBlockedUsers()[0]);
                Assert.Equal(new[] { "hello", "spam" }, chat.GetFilteredMessages(ChatChannel.Country, 3).ConvertAll(m => m.Text));

                chat.Complain(bobId, ChatChannel.Country);
                game.RunUntil(() => { bob.Update(); return bobError != null; });
                Assert.Equal("banned", bobError);
                bob.Disconnect();
                chat.Disconnect();
            }
        }

        [Fact]
        public void APlayerWhoJoinsAClanPostsOnItsChannelAtOnce()
        {
            string name, clanId;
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
                game.RunUntil(() => game.Logic.Clan != null);
                // Back on the base as the game returns to it; its chat panel keeps the chat going.
                info.Close();
                Rambo.Gui.GuiManagerTools.ShowGui(game.GuiManager, game.DataCenter);
                game.GuiManager.TryGet<ScreenLocal>().OpenChatPanel();

                var got = new List<ChatMessage>();
                chat.OnMessageRecieved += (channel, message) => got.Add(message);
                chat.Send("hi clan", ChatChannel.Clan);
                game.RunUntil(() => got.Count == 1);

                Assert.Equal("hi clan", got[0].Text);
                Assert.Equal(clanId, got[0].ClanId);
                chat.Disconnect();
            }
        }

        /// <summary>Types the line in the window's input and taps Send.</summary>
        private static void Say(ChatWindow window, string line)
        {
            GuiSteps.Get<InputField>(window, "_sendMessageText").text = line;
            window.OnSend();
        }

        /// <summary>The lines the window shows.</summary>
        private static List<string> Lines(ChatWindow window)
        {
            return GuiSteps.Get<List<ChatWindowMessage>>(window, "_messages").ConvertAll(m => GuiSteps.Get<Text>(m, "_text").text);
        }
    }
}
