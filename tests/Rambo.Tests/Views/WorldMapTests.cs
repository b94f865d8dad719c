using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Views
{
    /// <summary>
    /// The world map as the player opens it from the base (the level's cell grid: home at 0,-1, the
    /// NPC cell c1 at 0,0, the closed cell c2 at 1,-1 for 100 bucks).
    /// </summary>
    [Collection("Server")]
    public class WorldMapTests
    {
        private readonly ServerFixture _server;
        public WorldMapTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ASelectedCellOpensWithItsPopupButton()
        {
            using (var game = new StartedGame(_server))
            {
                GameStateManager.OpenGlobalMap();
                game.RunFrames(3);
                var bucks = game.DataCenter.PlayerModel.Resources.GetResource("bucks");
                game.DataCenter.GlobalMapView.SelectCell("c2");
                var popup = Object.FindObjectOfType<CellPopup>();
                Assert.NotNull(popup);
                popup.OnBuyClicked();
                game.Sync();
                Assert.True(game.DataCenter.GlobalMapModel.IsCellOpen("c2"));
                Assert.Equal(bucks - 100, game.DataCenter.PlayerModel.Resources.GetResource("bucks"));
                Assert.Contains("openGlobalMapCell", _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands);
            }
        }
    }
}
