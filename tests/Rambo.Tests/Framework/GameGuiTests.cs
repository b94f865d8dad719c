/*
 * Opens the options dialog from the HUD of a started game and closes it with the back key,
 * checking that GuiManager keeps the same base screen in place the whole time.
 */
using Rambo.Gui.Controllers;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Framework
{
    /// <summary>
    /// Windows of the started game opened and closed through Rambo.Gui.GuiManager as the game does it.
    /// </summary>
    [Collection("Server")]
    public class GameGuiTests
    {
        private readonly ServerFixture _server;

        public GameGuiTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheOptionsButtonOpensTheOptionsAboveTheBaseAndTheBackKeyClosesThem()
        {
            using (var game = new StartedGame(_server))
            {
                var gui = game.GuiManager;
                var screenLocal = gui.TryGet<ScreenLocal>();

                screenLocal.OpenOptionsButton();

                // The options must become the top window while the HUD stays the same instance
                // underneath.
                var options = gui.TryGet<OptionsDialog>();
                Assert.Same(options, gui.Top);
                Assert.Same(screenLocal, gui.TryGet<ScreenLocal>());
                Assert.True(gui.HasOpenWindows());

                // The key press is handled on the next frame, so one frame runs before the checks.
                UnityEngine.Input.PressKey(KeyCode.Escape);
                game.RunFrames(1);

                Assert.Null(gui.TryGet<OptionsDialog>());
                Assert.Same(screenLocal, gui.TryGet<ScreenLocal>());
                // The top has moved away from the closed options dialog.
                Assert.NotSame(options, gui.Top);
            }
        }
    }
}
