using System.Linq;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tools;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Models
{
    /// <summary>
    /// The base's jobs as the GUI runs them: the model or tool it calls, through the shared logic,
    /// to the changed models and the command the server takes.
    /// </summary>
    [Collection("Server")]
    public class BaseJobsTests
    {
        private readonly ServerFixture _server;

        public BaseJobsTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void BuyToolBuildsAMapItemAndTheServerTakesIt()
        {
            using (var game = new StartedGame(_server))
            {
                int wood = game.DataCenter.PlayerModel.GetResource("wood");

                BuyTool.Create("woodGenerator", game.DataCenter, game.Logic, game.GuiManager);
                Object.FindObjectOfType<BuyTool>().OnAccepted();

                Assert.True(game.Item("woodGenerator").State.IsBuilding());
                Assert.Equal(wood - 200, game.DataCenter.PlayerModel.GetResource("wood"));
                Assert.True(game.ServerTook("buyMapItem"));
            }
        }

        [Fact]
        public void BuyingWithoutTheResourcesAsksForRealInsteadAndBuysNothing()
        {
            using (var game = new StartedGame(_server))
            {
                // 600 iron wanted, 500 held.
                BuyTool.Create("trainingGround", game.DataCenter, game.Logic, game.GuiManager);
                Object.FindObjectOfType<BuyTool>().OnAccepted();

                Assert.NotNull(Object.FindObjectOfType<SimpleDialog>());
                Assert.DoesNotContain(game.DataCenter.MapModel.GetMapItems(), i => i.DefId == "trainingGround");
                Assert.False(game.ServerTook("buyMapItem"));
            }
        }

        [Fact]
        public void SpeedingUpABuildingFinishesItThenItUpgrades()
        {
            using (var game = new StartedGame(_server))
            {
                BuyTool.Create("woodGenerator", game.DataCenter, game.Logic, game.GuiManager);
                Object.FindObjectOfType<BuyTool>().OnAccepted();
                var generator = (ResGeneratorModel)game.Item("woodGenerator");
                int real = game.DataCenter.PlayerModel.GetResource("real");

                generator.SpeedUp();
                Assert.True(generator.State.IsIdle());
                Assert.True(game.DataCenter.PlayerModel.GetResource("real") < real);

                generator.Upgrade(false, false);
                Assert.True(generator.State.IsUpgrading());
                Assert.True(game.ServerTook("speedUpMapItemBuilding"));
                Assert.True(game.ServerTook("startMapItemUpgrade"));
            }
        }

        [Fact]
        public void AMapItemMovesToAFreePlaceAndNotOntoAnother()
        {
            using (var game = new StartedGame(_server))
            {
                var headquarters = game.Item("headquarters");
                var start = headquarters.Coords;
                Vector2 free;
                Assert.True(game.DataCenter.MapModel.TryGetNearestFreeRect(Vector2.zero, 4, out free));

                headquarters.Move(30, 12);
                Assert.Equal(new Vector2(30, 12), headquarters.Coords);
                Assert.True(game.ServerTook("moveMapItem"));

                BuyTool.Create("woodGenerator", game.DataCenter, game.Logic, game.GuiManager);
                Object.FindObjectOfType<BuyTool>().OnAccepted();
                var generator = game.Item("woodGenerator");
                generator.Move(30, 12);
                Assert.NotEqual(new Vector2(30, 12), generator.Coords);
            }
        }
    }
}
