/*
 * Runs missions on a started game against the test server. A regular mission's chest quest is
 * counted and rewarded, a temporary mission is picked by weight and replaced after a delay, and a
 * story mission is gated on a taken map cell and a completed earlier mission. Each test waits with
 * RunUntil for the logic to reach a state, then checks the mission fields the client reads. The
 * tests also check that commands run locally reach the server's copy of the player.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Rambo.SharedLogic;
using Rambo.Tests.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Xunit;

namespace Rambo.Tests.SharedLogic
{
    /// <summary>
    /// A mission of the started game as the client's MissionsModel follows it: started by the
    /// logic, its quest begun, counted when the player opens a chest, its reward collected.
    /// </summary>
    [Collection("Server")]
    public class MissionTests
    {
        /// <summary>
        /// Shared server of the "Server" collection; xUnit does not run tests in the same
        /// collection in parallel.
        /// </summary>
        private readonly ServerFixture _server;

        public MissionTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AMissionQuestIsStartedCountedByOpeningAChestAndItsRewardCollected()
        {
            using (var game = new StartedGame(_server))
            {
                var self = game.Logic.Data.self;
                // The logic starts missions after load rather than at once, so the test waits
                // until the "regular" slot is filled.
                game.RunUntil(() => self.missions.currentMissions.ContainsKey("regular"));
                var mission = self.missions.currentMissions["regular"];
                // Quest states are indexed by stage and then keyed by reputation type; this is
                // stage 0's "force" quest.
                var quest = mission.questStates[0]["force"];
                Assert.Equal("firstSteps", mission.defId);
                Assert.Equal("openAChest", quest.defId);
                Assert.Equal("easy", quest.difficulty);
                Assert.Equal(1, quest.requiredCount);
                Assert.Equal(200, quest.reward.resource.amount);

                var completed = new List<string>();
                game.DataCenter.Missions.MissionComplete += completed.Add;
                // The quest is begun before the chest is claimed, so that the claim counts toward
                // it.
                game.DataCenter.Missions.TryContinueMission("firstSteps");
                Assert.Equal("force", mission.currentStageReputationType);

                // The free chest claimed as the market's free chest button does it.
                game.Logic.Commands.ClaimFreeChest(game.Logic, game.GuiManager, game.DataCenter, "wooden");
                // One chest meets requiredCount 1, so MissionComplete fires exactly once, passing
                // the slot key "regular".
                Assert.Equal(new[] { "regular" }, completed);
                Assert.Equal(1, mission.questStates[0]["force"].count);

                // Wood before collecting; the quest's 200 reward is expected to arrive as wood.
                var wood = self.player.resources["wood"];
                game.Logic.Commands.CollectMissionQuestReward("regular", false);
                Assert.Equal(wood + 200, self.player.resources["wood"]);
                Assert.True(mission.isCompleted);

                // The server ran the same commands on its copy and took them.
                game.Sync();
                Assert.Contains("collectMissionQuestReward", _server.Host.GetPlayer(self.userId).Commands);
            }
        }

        /// <summary>
        /// Of the two temporary missions the one of weight 0 is never chosen; the chosen one, its
        /// time out, is replaced replaceTemporaryMissionDelay (an hour) after it finished.
        /// </summary>
        [Fact]
        public void ATemporaryMissionIsChosenByWeightAndReplacedADelayAfterItFinished()
        {
            using (var game = new StartedGame(_server))
            {
                var missions = game.Logic.Data.self.missions;
                game.RunUntil(() => missions.currentMissions.ContainsKey("temporary"));
                var mission = missions.currentMissions["temporary"];
                Assert.Equal("weekendEvent", mission.defId);

                // Moves the logic's clock one second past endTime so the mission times out.
                game.Logic.TimeProvider.Sync((long)mission.endTime + 1000);
                game.RunUntil(() => mission.finished);
                // The range is 3600000 to 3700000 ms after endTime, which leaves 100 seconds for
                // when the finish was processed.
                Assert.InRange(missions.nextTemporaryMissionTime, mission.endTime.Value + 3600000, mission.endTime.Value + 3700000);
                // Updating before the delay has passed keeps the same finished mission object in
                // the slot.
                game.Logic.Commands.UpdateMissions();
                Assert.Same(mission, missions.currentMissions["temporary"]);

                // Once past nextTemporaryMissionTime, a new mission replaces the old one, and
                // weekendEvent moves to processedMissions.
                game.Logic.TimeProvider.Sync((long)missions.nextTemporaryMissionTime + 1000);
                game.RunUntil(() => missions.currentMissions["temporary"] != mission);
                Assert.False(missions.currentMissions["temporary"].finished);
                Assert.True(missions.processedMissions.ContainsKey("weekendEvent"));
                Assert.True(game.ServerTook("finishMissionByTime"));
            }
        }

        /// <summary>
        /// The story mission caveStory starts once its cell c3 is taken and firstStory completed.
        /// </summary>
        [Fact]
        public void AStoryMissionStartsOnlyOnceItsStartConditionsAreMet()
        {
            // Starts a fresh game from a state edited before load and returns the defId of any
            // story mission started, or null. Each call makes its own game, disposed before the
            // next call.
            Func<bool, bool, string> story = (cellTaken, firstStoryCompleted) =>
            {
                using (var game = ModelsGame.Start(_server, state =>
                {
                    // Replaces the whole missions object, so firstStory is the only processed
                    // mission and its isCompleted follows the argument.
                    state["self"]["missions"] = JsonNode.Parse("{\"processedMissions\": {\"firstStory\": {\"defId\": \"firstStory\", \"currentStageIndex\": 0, \"isCompleted\": "
                        + (firstStoryCompleted ? "true" : "false") + "}}}");
                    // Cell c3 is written as an open cell taken now by this player for their
                    // primary map.
                    if (cellTaken)
                        state["self"]["globalMap"]["openCells"]["c3"] = new JsonObject
                        {
                            ["cellId"] = "c3", ["playerId"] = (string)state["self"]["userId"], ["playerMapId"] = (string)state["self"]["primaryMap"],
                            ["takeoverTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                        };
                }))
                {
                    var missions = game.Logic.Data.self.missions;
                    // The regular mission serves as the sign that mission start has run; the story
                    // slot is read at that point.
                    game.RunUntil(() => missions.currentMissions != null && missions.currentMissions.ContainsKey("regular"));
                    return missions.currentMissions.ContainsKey("story") ? missions.currentMissions["story"].defId : null;
                }
            };
            // Either condition alone starts no story mission; only both together start caveStory.
            Assert.Null(story(false, true));
            Assert.Null(story(true, false));
            Assert.Equal("caveStory", story(true, true));
        }
    }
}
