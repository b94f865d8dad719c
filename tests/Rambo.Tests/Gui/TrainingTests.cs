using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Views;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>Training: squads strengthened from the HUD's units menu.</summary>
    [Collection("Server")]
    public class TrainingTests
    {
        private readonly ServerFixture _server;

        public TrainingTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void StrengtheningSquadsRecruitsUnitsIntoTheTrainingGround()
        {
            using (var game = ViewSteps.StartWithSquad(_server))
            {
                var menu = GuiSteps.Get<TrainSquadsMenu>(game.GuiManager.TryGet<ScreenLocal>(), "_trainSquadsMenu");
                menu.OnStrengthenSquads();
                var dialog = game.GuiManager.TryGet<StrengthenSquadsDialog>();
                GuiSteps.Click(dialog, "OnHireButtonClicked");
                game.Sync();

                var ground = game.DataCenter.MapModel.GetMapItems<TrainingGroundModel>()[0];
                Assert.Equal("training", ground.State.stateId);
                Assert.Equal(980, game.DataCenter.PlayerModel.Resources.GetResource("bucks"));
                Assert.Contains("recruitUnitsToAllSquads", GuiSteps.ServerCommands(game));
            }
        }
    }
}
