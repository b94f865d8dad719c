using System.Linq;
using Rambo.Gui.Controllers;
using Rambo.Tests.Gui;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Xunit;

namespace Rambo.Tests.Clans
{
    [Collection("Server")]
    public class TopTests
    {
        private readonly ServerFixture _server;

        public TopTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheWorldTopShowsAnotherPlayersRatingAfterAWonBattle()
        {
            string mapId;
            int rating;
            using (var winner = ViewSteps.StartWithSquad(_server))
            {
                ViewSteps.AttackCellAndDeploy(winner);
                ViewSteps.RunBattleUntil(winner, () => UnityEngine.Object.FindObjectOfType<BattleEndDialog>() != null);
                ViewSteps.CloseEndDialog(winner);
                winner.Sync();
                mapId = winner.Logic.Data.self.primaryMap;
                rating = winner.Logic.Data.self.player.rating ?? 0;
            }
            using (var game = new StartedGame(_server))
            {
                TopDialog.Show(game.DataCenter, game.GuiManager);
                game.RunUntil(() => game.GuiManager.TryGet<TopDialog>() != null);
                var dialog = game.GuiManager.TryGet<TopDialog>();
                // The dialog's tabs manager opens the top tab (index 1) with its callback.
                GuiSteps.Get<Rambo.Gui.DialogTabsManager>(dialog, "_tabsManager").Init(1);
                GuiSteps.Click(dialog, "OnTopClicked");
                var list = GuiSteps.Get<RatingList>(dialog, "_ratingBlock");
                game.RunUntil(() => GuiSteps.Get<Rambo.Gui.Carousel<Assets.Scripts.Rambo.Social.TopPlayerGameData>>(list, "_carousel") != null);

                var top = GuiSteps.Get<Rambo.Gui.Carousel<Assets.Scripts.Rambo.Social.TopPlayerGameData>>(list, "_carousel").Items.Select(item => item.Data).ToList();
                Assert.True(rating > 0);
                Assert.Equal(rating, top.Single(entry => entry.PlayerData.MapId == mapId).PlayerData.Rating);
                Assert.Contains(top, entry => entry.PlayerData.UserId == game.Logic.Data.self.userId);
                Assert.Equal(Enumerable.Range(1, top.Count), top.Select(entry => entry.Place));
            }
        }
    }
}
