using System.Collections.Generic;
using Rambo.SharedLogic;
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
                game.RunUntil(() => self.missions.currentMissions.ContainsKey("regular"));
                var mission = self.missions.currentMissions["regular"];
                var quest = mission.questStates[0]["force"];
                Assert.Equal("firstSteps", mission.defId);
                Assert.Equal("openAChest", quest.defId);
                Assert.Equal("easy", quest.difficulty);
                Assert.Equal(1, quest.requiredCount);
                Assert.Equal(200, quest.reward.resource.amount);

                var completed = new List<string>();
                game.DataCenter.Missions.MissionComplete += completed.Add;
                game.DataCenter.Missions.TryContinueMission("firstSteps");
                Assert.Equal("force", mission.currentStageReputationType);

                // The free chest claimed as the market's free chest button does it.
                game.Logic.Commands.ClaimFreeChest(game.Logic, game.GuiManager, game.DataCenter, "wooden");
                Assert.Equal(new[] { "regular" }, completed);
                Assert.Equal(1, mission.questStates[0]["force"].count);

                var wood = self.player.resources["wood"];
                game.Logic.Commands.CollectMissionQuestReward("regular", false);
                Assert.Equal(wood + 200, self.player.resources["wood"]);
                Assert.True(mission.isCompleted);

                // The server ran the same commands on its copy and took them.
                game.Sync();
                Assert.Contains("collectMissionQuestReward", _server.Host.GetPlayer(self.userId).Commands);
            }
        }
    }
}
