using Rambo.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tools;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Models
{
    /// <summary>
    /// The base's economy jobs as the GUI runs them: the model it calls, through the shared logic,
    /// to the changed models and the command the server takes.
    /// </summary>
    [Collection("Server")]
    public class EconomyJobsTests
    {
        private readonly ServerFixture _server;

        public EconomyJobsTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void CollectingAGeneratorAddsWhatItMadeAndStartsItOver()
        {
            using (var game = new StartedGame(_server))
            {
                BuyTool.Create("woodGenerator", game.DataCenter, game.Logic, game.GuiManager);
                game.RunFrames(1);
                Object.FindObjectOfType<BuyTool>().OnAccepted();
                var generator = (ResGeneratorModel)game.Item("woodGenerator");
                generator.SpeedUp();
                // Half an hour passes: 100 wood an hour makes 50.
                game.Logic.TimeProvider.Sync(game.Logic.TimeProvider.GetTime() + 1800000);
                int wood = game.DataCenter.PlayerModel.GetResource("wood");
                Assert.Equal(50, generator.GetProducedResources()["wood"]);

                generator.CollectResource();

                Assert.Equal(wood + 50, game.DataCenter.PlayerModel.GetResource("wood"));
                Assert.Equal(0, generator.GetProducedResources()["wood"]);
                Assert.True(game.ServerTook("collectResource"));
            }
        }
    }
}
