/*
 * Runs two market purchases the way the market screen does. A shield buff is activated through the
 * shared logic's commands. BuffModel then reports it active until the game clock passes its
 * length, and the buff's end sends deactivateBuff. A bought wooden chest is opened by an
 * OpenChestTask: the chest animation appears, the chest leaves the player's data and its reward is
 * added.
 */
using Rambo.Fx.Chest;
using Rambo.SharedLogic;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Models
{
    /// <summary>
    /// What the market sells, as the market screen runs it: a buff and its end by BuffModel's
    /// timer, a chest opened through OpenChestManager.
    /// </summary>
    [Collection("Server")]
    public class MarketJobsTests
    {
        private readonly ServerFixture _server;

        public MarketJobsTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ABuffIsActiveUntilItsTimeThenBuffModelEndsIt()
        {
            using (var game = new StartedGame(_server))
            {
                var buffs = game.DataCenter.BuffModel;
                // The buff is paid for, not free.
                game.Logic.Commands.ActivateBuff("shield_day", free: false);
                Assert.True(buffs.IsBuffOfTypeActive("shield"));
                Assert.True(buffs.GetTimerTimeLeftOfBuffType("shield") > 0);

                // A day passes.
                game.Logic.TimeProvider.Sync(game.Logic.TimeProvider.GetTime() + 86400001);
                // 86400001 ms is one day plus one millisecond, just past the buff's end; the
                // frames let BuffModel's timer notice it.
                game.RunFrames(3);

                Assert.False(buffs.IsBuffOfTypeActive("shield"));
                Assert.Equal(0, buffs.GetTimerTimeLeftOfBuffType("shield"));
                Assert.False(game.Logic.Data.self.buffs.ContainsKey("shield_day"));
                Assert.True(game.ServerTook("deactivateBuff"));
            }
        }

        [Fact]
        public void ABoughtChestOpensThroughOpenChestManagerAndGivesItsReward()
        {
            using (var game = new StartedGame(_server))
            {
                game.Logic.Commands.BuyChest("wooden");
                var task = new OpenChestTask(game.Logic, game.GuiManager, game.DataCenter);
                // InitOpenChest has to be called before Start.
                task.InitOpenChest("wooden");
                task.Start();
                game.RunFrames(3);

                Assert.NotNull(Object.FindObjectOfType<ChestController>());
                // The opened chest is gone from the player's data, and its reward is a single
                // smallBoost.
                Assert.False(game.Logic.Data.self.chests.ContainsKey("wooden"));
                Assert.Equal(1, game.Logic.Data.self.heroBoostConsumables["smallBoost"]);
                Assert.True(game.ServerTook("openChest"));
            }
        }
    }
}
