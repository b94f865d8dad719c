/*
 * Checks that a dialog the server queues for the player arrives with the next batch reply and is
 * shown as a modal SimpleDialog on top of the GUI. It also checks that the dialog's reload button
 * takes the game out of the location state. StartedGame brings up the game against the shared
 * server.
 */
using System.Reflection;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Tests.Start;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Server
{
    /// <summary>
    /// A dialog the server sends with a reply, shown by the game's common reply handler
    /// (ServerDialogHandler) and acted on when the player closes it.
    /// </summary>
    [Collection("Server")]
    public class ServerDialogTests
    {
        private readonly ServerFixture _server;

        public ServerDialogTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ADialogInABatchReplyIsShownModalAndItsButtonReloadsTheGame()
        {
            using (var game = new StartedGame(_server))
            {
                _server.Host.QueueDialog(game.Logic.Data.self.userId,
                    "{\"title\": \"Update\", \"message\": \"A new version is out\", \"buttons\": [" +
                    "{\"title\": \"Reload\", \"actions\": [{\"action\": \"reload\", \"parameters\": {\"reason\": \"update\"}}]}]}");

                // A forced SendBatch gives the server a reply to attach the queued dialog to.
                GameStateManager.SendBatch(true);
                game.RunUntil(() => game.GuiManager.TryGet<SimpleDialog>() != null);

                var dialog = game.GuiManager.TryGet<SimpleDialog>();
                Assert.Same(dialog, game.GuiManager.Top);
                // The title is read from the private _title field and is expected in upper case.
                Assert.Equal("UPDATE", ((Text)typeof(SimpleDialog).GetField("_title", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).text);
                Assert.NotNull(Object.FindObjectOfType<Modal>());
                Assert.True(GameStateManager.GameState.IsLocation);

                dialog.OnOk();
                // One frame lets the reload action run and close the dialog.
                EngineLoop.RunFrame();

                Assert.Null(game.GuiManager.TryGet<SimpleDialog>());
                Assert.False(GameStateManager.GameState.IsLocation);
            }
        }
    }
}
