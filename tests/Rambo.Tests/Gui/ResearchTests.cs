/*
 * Adds an academy to a new player's map and drives its research flow end to end. A tap opens the
 * map menu and Research opens the dialog. The rifleman's element leads to its info page and back,
 * then to the upgrade dialog. A second tap and SpeedUp finish the research. Checks read the
 * academy's state and the unit level from the client models after Sync, plus the server's
 * commands. The ShapeNewPlayer hook is shared by the fixture and is cleared in finally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Elements.Upgrade;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tutorial;
using Rambo.Views;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>Research in the academy: a unit's upgrade started from the research dialog and sped up.</summary>
    [Collection("Server")]
    public class ResearchTests
    {
        private readonly ServerFixture _server;

        public ResearchTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AUnitsResearchIsStartedFromItsItemAndSpedUp()
        {
            // The new player gets a rifleman at level 0 and an idle level-0 academy as map item 3
            // at (12, 12). lastItemId is set to 3 to match that item.
            _server.Host.ShapeNewPlayer = state =>
            {
                state["self"]["units"] = JsonNode.Parse("{\"rifleman\": {\"level\": 0}}");
                state["self"]["levels"]["academy"] = 0;
                state["map"]["items"]["3"] = JsonNode.Parse("{\"itemId\": 3, \"defId\": \"academy\", \"level\": 0, "
                    + "\"coords\": {\"x\": 12, \"y\": 12}, \"state\": {\"stateId\": \"idle\", \"startTime\": 0, \"endTime\": 0}}");
                state["map"]["lastItemId"] = 3;
            };
            try
            {
                using (var game = new StartedGame(_server))
                {
                    var view = game.DataCenter.MapView.GetMapItemViews().OfType<AcademyView>().Single();
                    // Sends a pointer click through the EventSystem as a tap would. Two frames let
                    // the map menu appear before Press looks up its buttons by name.
                    ExecuteEvents.Execute(view.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
                    game.RunFrames(2);
                    Press("Button_Research");
                    // The rifleman's info reads its name and description; its back button returns to the research.
                    Rifleman(game.GuiManager.TryGet<ResearchDialog>()).OnInfoClick();
                    var info = game.GuiManager.TryGet<ResearchItemInfoDialog>();
                    Assert.Equal("RIFLEMAN", GuiSteps.Get<Text>(info, "_title").text);
                    Assert.Equal("A sturdy soldier with a rifle, quick and cheap to train.", GuiSteps.Get<Text>(info, "_description").text);
                    info.OnBackClicked();
                    Rifleman(game.GuiManager.TryGet<ResearchDialog>()).OnUpgradeClick();
                    var item = game.GuiManager.TryGet<ResearchItemUpgradeDialog>();
                    item.OnUpgradeClicked(false);
                    game.Sync();
                    // The academy's state is "research" while the upgrade runs.
                    Assert.Equal("research", game.DataCenter.MapModel.AcademyModel.State.stateId);
                    ExecuteEvents.Execute(view.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
                    game.RunFrames(2);
                    Press("Button_SpeedUp");
                    game.GuiManager.TryGet<SimpleDialog>().OnOk();
                    game.Sync();
                    // Speeding up ends the research: the rifleman reaches level 1 and the academy
                    // goes back to idle.
                    Assert.Equal(1, game.DataCenter.ResearchModel.GetUnitLevel("rifleman"));
                    Assert.Equal("idle", game.DataCenter.MapModel.AcademyModel.State.stateId);
                    Assert.Contains("speedUpUnitUpgrade", GuiSteps.ServerCommands(game));
                }
            }
            finally
            {
                _server.Host.ShapeNewPlayer = null;
            }
        }

        /// <summary>
        /// Finds the rifleman's element by its handler's DefId. Single throws if it is missing.
        /// </summary>
        private static ResearchElement Rifleman(ResearchDialog research)
        {
            return GuiSteps.Get<List<ResearchElement>>(research, "_upgradeItems")
                .Single(e => GuiSteps.Get<ResearchItemHandler>(e, "_handler").DefId == "rifleman");
        }

        private static void Press(string button)
        {
            // GameObject.Find only finds active objects, so the map menu must already be open.
            var menuButton = GameObject.Find(button).GetComponent<MapItemMenuButton>();
            GuiSteps.Get<SpecialButton>(menuButton, "_button").onClick.Invoke();
        }
    }
}
