/*
 * Follows one inbox message through its life. The test adds a server service entry, which arrives
 * with the next synced reply. The InboxModel counts the message as new and enables the task list's
 * inbox button. Once the game clock passes the message's end, the tick deletes it, disables the
 * button and sends deleteInboxMessage.
 */
using System;
using System.Text.Json.Nodes;
using Rambo.Gui.Controllers;
using Rambo.Tests.Gui;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Models
{
    /// <summary>The inbox model following the player's messages: one sent by the server, then out of date.</summary>
    [Collection("Server")]
    public class InboxUpdatesTests
    {
        private readonly ServerFixture _server;

        public InboxUpdatesTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AMessageTheServerSendsIsShownAndRemovedWhenItsTimeIsOver()
        {
            using (var game = new StartedGame(_server))
            {
                var inbox = game.DataCenter.InboxModel;
                var button = GuiSteps.Get<Button>(game.GuiManager.TryGet<ScreenMain>().TaskList, "_inboxButton");
                // The button is disabled while the inbox is empty.
                Assert.False(button.interactable);
                // The message's time is based on the game clock, so its lifetime lines up with
                // later clock jumps.
                long now = game.Logic.TimeProvider.GetTime();
                // The server's inbox service brings a message with the next batch's reply.
                game.ServerPlayer().Services.Add(new JsonObject
                {
                    ["id"] = "inbox_1", ["type"] = "inbox",
                    ["data"] = new JsonObject
                    {
                        ["id"] = "welcome", ["time"] = now - 1000, ["duration"] = 60000,
                        ["title"] = "inbox_welcome_title", ["description"] = "inbox_welcome_text",
                        ["localeUrl"] = _server.Host.BaseUrl + "/inbox/welcome.json"
                    }
                });

                // Sync carries the service entry back, and the frames let the model count it.
                game.Sync();
                game.RunUntil(() => inbox.GetNewCount() == 1);
                Assert.True(button.interactable);

                // The message began at now - 1000 and lasts 60000 ms, so it ends at now + 59000;
                // jumping to now + 60000 is past that.
                game.Logic.TimeProvider.Sync(now + 60000);
                // Its tick removes it.
                game.RunUntil(() => !game.Logic.Data.self.inboxMessages.ContainsKey("welcome"));
                Assert.False(inbox.HasMessages());
                Assert.False(button.interactable);
                Assert.True(game.ServerTook("deleteInboxMessage"));
            }
        }
    }
}
