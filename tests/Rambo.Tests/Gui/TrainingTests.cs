/*
 * Runs training through the real GUI against the shared test server. Each test starts a game whose
 * player has a squad, opens the HUD menu or the training ground's dialog, and clicks through it.
 * It then calls game.Sync and checks three things: the training ground's state, the player's
 * resources, and the command names the server received. The "Server" collection makes xUnit run
 * these tests one after another on a single ServerFixture instead of in parallel.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Views;
using Rambo.Views;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>Training: squads strengthened (and their training sped up) from the HUD's units menu, or from the training ground's own dialog.</summary>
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
            // A squad of one sniper: four more take 80 seconds, longer than a free speed-up.
            using (var game = ViewSteps.StartWithSquad(_server, state =>
            {
                // The lambda edits the starting JSON before the game loads: the player owns a
                // level-0 sniper unit.
                state["self"]["units"] = JsonNode.Parse("{\"sniper\": {\"level\": 0}}");
                // Squad "2" holds that one sniper, so strengthening must recruit the rest and
                // start training.
                state["self"]["squads"] = JsonNode.Parse("{\"2\": {\"units\": {\"defId\": \"sniper\", \"count\": 1}}}");
            }))
            {
                // The units menu is taken from the local HUD screen's _trainSquadsMenu field, not
                // created by the test.
                var menu = GuiSteps.Get<TrainSquadsMenu>(game.GuiManager.TryGet<ScreenLocal>(), "_trainSquadsMenu");
                menu.OnStrengthenSquads();
                var dialog = game.GuiManager.TryGet<StrengthenSquadsDialog>();
                GuiSteps.Click(dialog, "OnHireButtonClicked");
                // Sync sends the queued commands, so the training state, the bucks and the
                // server's command list can be checked below.
                game.Sync();

                var ground = game.DataCenter.MapModel.GetMapItems<TrainingGroundModel>()[0];
                Assert.Equal("training", ground.State.stateId);
                // 840 is the bucks balance left once the recruits are paid for.
                Assert.Equal(840, game.DataCenter.PlayerModel.Resources.GetResource("bucks"));
                Assert.Contains("recruitUnitsToAllSquads", GuiSteps.ServerCommands(game));

                // The HUD's speed-up button asks for its price in gold.
                var price = GuiSteps.Get<Text>(menu, "_speedupTrainingPrice").text;
                menu.OnSpeedupTraining();
                var question = game.GuiManager.TryGet<SimpleDialog>();
                Assert.Equal("SPEED UP", GuiSteps.Get<Text>(question, "_title").text);
                Assert.Equal("Finish training 1 squad now for " + price + " gold?",
                    GuiSteps.Get<Text>(GuiSteps.Get<SimpleDialogControlsBlock>(question, "_commonBlock"), "_label").text);
            }
        }

        [Fact]
        public void TheTrainingDialogRecruitsUnitsIntoItsGroundsSquad()
        {
            using (var game = ViewSteps.StartWithSquad(_server))
            {
                // The ground's "BuyUnits" map-menu button opens its TrainingDialog.
                ViewSteps.PressMenuButton(game, game.DataCenter.MapView.GetMapItemViews().OfType<TrainingGroundView>().Single(), "BuyUnits");
                var dialog = game.GuiManager.TryGet<TrainingDialog>();
                // The squad StartWithSquad gives by default is named Rifleman.
                Assert.Equal("Rifleman", GuiSteps.Get<UnityEngine.UI.Text>(dialog, "_squadName").text);
                dialog.OnSquadStrengthenClicked();
                game.Sync();

                var ground = game.DataCenter.MapModel.GetMapItems<TrainingGroundModel>()[0];
                Assert.Equal("training", ground.State.stateId);
                Assert.Contains("recruitUnits", GuiSteps.ServerCommands(game));

                // Ten seconds of training left, within the free speed-up time: no price asked.
                dialog.OnSpeedUpClicked();
                // No SimpleDialog means no price was asked; the speed-up goes ahead at once.
                Assert.Null(game.GuiManager.TryGet<SimpleDialog>());
                game.Sync();
                Assert.Equal("idle", ground.State.stateId);
                // Idle, with the unit count equal to the capacity, shows that all recruits arrived
                // when the free speed-up finished.
                Assert.Equal(ground.CalculateUnitCapacity(), ground.CalculateUnitCount());
            }
        }

        [Fact]
        public void ALockedTabOfTheTrainingDialogKeepsItOnItsGround()
        {
            using (var game = ViewSteps.StartWithSquad(_server))
            {
                ViewSteps.PressMenuButton(game, game.DataCenter.MapView.GetMapItemViews().OfType<TrainingGroundView>().Single(), "BuyUnits");
                var tabs = GuiSteps.Get<Rambo.Gui.DialogTabsManager>(game.GuiManager.TryGet<TrainingDialog>(), "_tabsManager");
                // The tab at index 1 is expected to be locked in this starting state.
                var locked = (Rambo.Gui.Controllers.Elements.TrainingDialogTab)tabs.Tabs[1];
                Assert.True(locked.Locked);

                // Clicking the locked tab must leave tab 0 selected and the locked tab unselected.
                locked.Button.onClick.Invoke();
                Assert.Equal(0, tabs.SelectedTab);
                Assert.True(tabs.Tabs[0].Selected);
                Assert.False(locked.Selected);
            }
        }
    }
}
