/*
 * Checks the base HUD of a started game: ScreenMain and ScreenLocal are both open, the wood bar
 * shows 1000 of 5000, and the builders bar's capacity equals MapModel.MaxBuildThreads.
 */
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>The HUD of the base (ScreenMain over ScreenLocal) as the started game shows it.</summary>
    [Collection("Server")]
    public class HudTests
    {
        private readonly ServerFixture _server;

        public HudTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheHudShowsResourcesAndBuilders()
        {
            using (var game = new StartedGame(_server))
            {
                var main = game.GuiManager.TryGet<ScreenMain>();
                Assert.NotNull(game.GuiManager.TryGet<ScreenLocal>());
                var wood = GuiSteps.Get<ProgresBase>(main, "_wood");
                var builders = GuiSteps.Get<ProgresBase>(main, "_builders");
                Assert.Equal(1000L, GuiSteps.Get<long>(wood, "_currentValue"));
                Assert.Equal(5000L, GuiSteps.Get<long>(wood, "_capacity"));
                Assert.Equal((long)game.DataCenter.MapModel.MaxBuildThreads, GuiSteps.Get<long>(builders, "_capacity"));
                // Requiring a positive value keeps the equality above from passing when both sides
                // are zero.
                Assert.True(game.DataCenter.MapModel.MaxBuildThreads > 0);
            }
        }
    }
}
