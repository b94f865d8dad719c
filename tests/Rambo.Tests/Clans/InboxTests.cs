/*
 * Seeds one inbox message in the server state before the session starts, opens it from the main
 * screen's task list and checks its localised title. Opening the message marks it viewed on the
 * client at once and on the server after Sync; deleting it empties the window and removes the
 * message from the server state.
 */
using System.Text.Json.Nodes;
using Rambo.Gui.Controllers;
using Rambo.Tests.Gui;
using Rambo.Tests.Server;
using Rambo.Tests.Models;
using Rambo.Tests.Start;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Clans
{
    [Collection("Server")]
    public class InboxTests
    {
        private readonly ServerFixture _server;

        public InboxTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AnInboxMessageIsViewedAndDeletedInTheInboxWindow()
        {
            // A duration of 4e12 keeps the message current throughout the test.
            using (var game = ModelsGame.Start(_server, state => state["self"]["inboxMessages"] = new JsonObject
            {
                ["welcome"] = new JsonObject
                {
                    ["id"] = "welcome", ["time"] = 0, ["duration"] = 4e12,
                    ["title"] = "inbox_welcome_title", ["description"] = "inbox_welcome_text",
                    ["localeUrl"] = _server.Host.BaseUrl + "/inbox/welcome.json"
                }
            }))
            {
                game.RunUntil(() => game.DataCenter.InboxModel.HasMessages());
                game.GuiManager.TryGet<ScreenMain>().TaskList.OnInbox();
                var window = game.GuiManager.TryGet<InboxWindow>();
                var server = _server.Host.GetPlayer(game.Logic.Data.self.userId);

                // The title appears resolved as "Welcome, commander", not as the key
                // inbox_welcome_title.
                Assert.Equal("Welcome, commander", GuiSteps.Get<Text>(window, "_title").text);
                Assert.True(game.Logic.Data.self.inboxMessages["welcome"].viewed);
                // The viewed flag reaches the server only after Sync sends the pending commands.
                game.Sync();
                Assert.Contains("markInboxMessageAsViewed", server.Commands);

                window.OnDeleteClicked();
                game.Sync();
                Assert.False(game.DataCenter.InboxModel.HasMessages());
                // With no message left, the window's title is empty.
                Assert.Equal(string.Empty, GuiSteps.Get<Text>(window, "_title").text);
                Assert.Null(server.State["self"]["inboxMessages"]["welcome"]);
            }
        }
    }
}
