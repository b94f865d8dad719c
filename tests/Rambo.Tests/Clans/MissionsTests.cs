/*
 * Works the missions shown in the main screen's task list the way a player does. Mission finds a
 * mission's element by type in the MissionsMediator's _elements, waiting until the element exists,
 * and Tooltip reaches the same mediator's tooltip. A mission moves from NewMission through
 * InProgress to HasReward: ToggleHandler(true) starts it, and opening a free chest meets its goal.
 * The tests also cover the Russian texts, a regular mission replaced once its time runs out, and a
 * story mission that goes away for good after its last reward.
 */
using System.Collections.Generic;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Gui;
using Rambo.Tests.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Clans
{
    /// <summary>The missions in the main screen's task list, as the player works them.</summary>
    [Collection("Server")]
    public class MissionsTests
    {
        private readonly ServerFixture _server;

        public MissionsTests(ServerFixture server)
        {
            _server = server;
        }

        private static MissionElement Mission(StartedGame game, string type)
        {
            // The mediator sits in the task list's _missions; its _elements dictionary is keyed by
            // mission type, such as "regular" or "story".
            var mediator = GuiSteps.Get<MissionsMediator>(game.GuiManager.TryGet<ScreenMain>().TaskList, "_missions");
            var elements = GuiSteps.Get<Dictionary<string, MissionElement>>(mediator, "_elements");
            // Elements appear only once the missions have loaded, so the lookup waits instead of
            // indexing at once.
            game.RunUntil(() => elements.ContainsKey(type));
            return elements[type];
        }

        private static MissionTooltip Tooltip(StartedGame game)
        {
            return GuiSteps.Get<MissionTooltip>(GuiSteps.Get<MissionsMediator>(game.GuiManager.TryGet<ScreenMain>().TaskList, "_missions"), "_tooltip");
        }

        [Fact]
        public void AMissionIsStartedFromTheTaskListAndItsRewardCollected()
        {
            using (var game = new StartedGame(_server))
            {
                var element = Mission(game, "regular");
                // A fresh mission shows only its stage name, without the counter.
                Assert.Equal(MissionElement.ElementState.NewMission, element.State);
                Assert.Equal("First steps", GuiSteps.Get<Text>(element, "_stageNameCounterText").text);
                // Starting it adds the stage counter (1/1) and the goal text with its progress.
                element.ToggleHandler(true);
                Assert.Equal(MissionElement.ElementState.InProgress, element.State);
                Assert.Equal("First steps (1/1)", GuiSteps.Get<Text>(element, "_stageNameCounterText").text);
                Assert.Equal("Open a chest: 0/1", GuiSteps.Get<Text>(element, "_descriptionText").text);
                // Tapped off and on again, the mission in progress shows its tooltip.
                element.ToggleHandler(false);
                element.ToggleHandler(true);
                Assert.Equal("First steps (1/1)", GuiSteps.Get<Text>(Tooltip(game), "_title").text);
                // Opening a wooden chest meets the goal "Open a chest", which moves the element to
                // HasReward.
                game.Logic.Commands.ClaimFreeChest(game.Logic, game.GuiManager, game.DataCenter, "wooden");
                Assert.Equal(MissionElement.ElementState.HasReward, element.State);
                int wood = game.DataCenter.PlayerModel.GetResource("wood");

                element.TakeReward();

                // The mission's reward is 200 wood.
                Assert.Equal(wood + 200, game.DataCenter.PlayerModel.GetResource("wood"));
                Assert.True(game.ServerTook("collectMissionQuestReward"));
            }
        }

        [Fact]
        public void TheTaskListsMissionReadsInRussian()
        {
            // The same mission with the session's language set to "ru".
            using (var game = new StartedGame(_server, language: "ru"))
            {
                var element = Mission(game, "regular");
                Assert.Equal("Первые шаги", GuiSteps.Get<Text>(element, "_stageNameCounterText").text);
                element.ToggleHandler(true);

                Assert.Equal("Первые шаги (1/1)", GuiSteps.Get<Text>(element, "_stageNameCounterText").text);
                Assert.Equal("Откройте сундук: 0/1", GuiSteps.Get<Text>(element, "_descriptionText").text);
                element.ToggleHandler(false);
                element.ToggleHandler(true);
                Assert.Equal("Первые шаги (1/1)", GuiSteps.Get<Text>(Tooltip(game), "_title").text);
            }
        }

        [Fact]
        public void AMissionWhoseTimeIsOutMakesWayForANewOne()
        {
            using (var game = new StartedGame(_server))
            {
                Mission(game, "regular");
                var missions = game.Logic.Data.self.missions;
                var mission = missions.currentMissions["regular"];
                // A jump to 1000 ms past the mission's endTime expires it.
                game.Logic.TimeProvider.Sync((long)mission.endTime + 1000);
                // The current mission is replaced by a new object, so the test compares
                // references.
                game.RunUntil(() => missions.currentMissions["regular"] != mission);
                // Sync before asking the server for "updateMissions".
                game.Sync();

                // The old one is kept among the missions done with; the new one runs until the next regular time.
                Assert.False(missions.processedMissions["firstSteps"].isCompleted);
                Assert.False(missions.currentMissions["regular"].finished);
                Assert.Equal(missions.currentMissions["regular"].endTime, missions.nextRegularMissionTime);
                Assert.Equal(MissionElement.ElementState.NewMission, Mission(game, "regular").State);
                Assert.True(game.ServerTook("updateMissions"));
            }
        }

        [Fact]
        public void AStoryMissionIsRemovedOnceItsLastRewardIsCollected()
        {
            using (var game = new StartedGame(_server))
            {
                var element = Mission(game, "story");
                Assert.Equal("The first story", GuiSteps.Get<Text>(element, "_stageNameCounterText").text);
                element.ToggleHandler(true);
                game.Logic.Commands.ClaimFreeChest(game.Logic, game.GuiManager, game.DataCenter, "wooden");

                // The story has only this stage, so taking its reward finishes the story mission.
                element.TakeReward();

                Assert.True(game.ServerTook("removeFinishedMission"));
                Assert.False(game.Logic.Data.self.missions.currentMissions.ContainsKey("story"));
                Assert.True(game.Logic.Data.self.missions.processedMissions["firstStory"].isCompleted);
                // A story mission done with is not offered again.
                game.Logic.Commands.UpdateMissions();
                Assert.False(game.Logic.Data.self.missions.currentMissions.ContainsKey("story"));
            }
        }
    }
}
