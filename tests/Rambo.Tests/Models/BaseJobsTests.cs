/*
 * Runs base jobs the way the GUI does, through BuyTool, map item models and drags, on a game
 * backed by the shared server. The tests cover buying, building, speeding up, upgrading, moving,
 * swapping, clearing obstacles and repairing damage. Each test checks the models changed and uses
 * ServerTook or the server player's command list to confirm which command reached the server.
 * ModelsGame.Start edits the starting JSON state so that items, resources or damage are in place
 * before the game loads. The Idle helper writes the JSON for an idle level-0 item at given
 * coordinates.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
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
                // Wood is read first so that the cost can be checked as a difference.
                int wood = game.DataCenter.PlayerModel.GetResource("wood");

                // One frame runs between creating the tool and accepting it; OnAccepted then
                // confirms the purchase.
                BuyTool.Create("woodGenerator", game.DataCenter, game.Logic, game.GuiManager);
                game.RunFrames(1);
                Object.FindObjectOfType<BuyTool>().OnAccepted();

                Assert.True(game.Item("woodGenerator").State.IsBuilding());
                // A wood generator costs 200 wood.
                Assert.Equal(wood - 200, game.DataCenter.PlayerModel.GetResource("wood"));
                Assert.True(game.ServerTook("buyMapItem"));
            }
        }

        [Fact]
        public void BuyingWithoutTheResourcesAsksForRealInsteadAndBuysNothing()
        {
            // The player starts with 400 iron.
            using (var game = ModelsGame.Start(_server, state => state["self"]["player"]["resources"]["iron"] = 400))
            {
                // 500 iron wanted, 400 held.
                BuyTool.Create("trainingGround", game.DataCenter, game.Logic, game.GuiManager);
                Object.FindObjectOfType<BuyTool>().OnAccepted();

                // The dialog is the offer to pay in real; nothing is bought until it is accepted.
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
                game.RunFrames(1);
                Object.FindObjectOfType<BuyTool>().OnAccepted();
                // The cast gives access to SpeedUp on the generator just bought.
                var generator = (ResGeneratorModel)game.Item("woodGenerator");
                int real = game.DataCenter.PlayerModel.GetResource("real");

                // SpeedUp finishes the building at once and takes real for it.
                generator.SpeedUp();
                Assert.True(generator.State.IsIdle());
                Assert.True(game.DataCenter.PlayerModel.GetResource("real") < real);

                // An upgrade can start only after building ends, so it follows the speed-up.
                generator.Upgrade(false, false);
                Assert.True(generator.State.IsUpgrading());
                Assert.True(game.ServerTook("speedUpMapItemBuilding"));
                Assert.True(game.ServerTook("startMapItemUpgrade"));
            }
        }

        [Fact]
        public void ASecondBuildingIsBuiltWhileTheFirstIsUnderConstruction()
        {
            using (var game = new StartedGame(_server))
            {
                // Both purchases run one after the other, so the second is bought while the first
                // is still under construction.
                for (int i = 0; i < 2; i++)
                {
                    BuyTool.Create("woodGenerator", game.DataCenter, game.Logic, game.GuiManager);
                    game.RunFrames(1);
                    Object.FindObjectOfType<BuyTool>().OnAccepted();
                }

                Assert.Equal(2, game.DataCenter.MapModel.GetMapItems().Count(i => i.DefId == "woodGenerator" && i.State.IsBuilding()));
                // After Sync the server must hold exactly two buyMapItem commands, one per
                // purchase.
                game.Sync();
                Assert.Equal(2, game.ServerPlayer().Commands.Count(c => c == "buyMapItem"));
            }
        }

        [Fact]
        public void AMapItemMovesToAFreePlaceAndNotOntoAnother()
        {
            using (var game = new StartedGame(_server))
            {
                var headquarters = game.Item("headquarters");
                // Dragging the headquarters' view moves the model to the dropped cell and sends
                // moveMapItem.
                ViewSteps.Drag((Component)game.DataCenter.MapView.GetMapItemView(headquarters.ItemId), new Vector2(30, 12));
                Assert.Equal(new Vector2(30, 12), headquarters.Coords);
                Assert.True(game.ServerTook("moveMapItem"));

                BuyTool.Create("woodGenerator", game.DataCenter, game.Logic, game.GuiManager);
                game.RunFrames(1);
                Object.FindObjectOfType<BuyTool>().OnAccepted();
                var generator = game.Item("woodGenerator");
                // (30, 12) is now taken by the headquarters, so the move is refused and the
                // generator keeps other coordinates.
                generator.Move(30, 12);
                Assert.NotEqual(new Vector2(30, 12), generator.Coords);
            }
        }

        [Fact]
        public void AMapItemAtTheMapsEdgeDoesNotMoveOverIt()
        {
            // Item 2 is placed at (38, 10), next to the map's edge.
            using (var game = ModelsGame.Start(_server, state => ModelsGame.AddItem(state, 2, Idle("woodGenerator", 38, 10))))
            {
                // One cell outward: the new square overlaps the old one and sticks out of the map.
                var generator = game.DataCenter.MapModel.GetMapItem(2);
                // The refused move leaves the coordinates at (38, 10) and sends no command.
                generator.Move(39, 10);

                Assert.Equal(new Vector2(38, 10), generator.Coords);
                Assert.False(game.ServerTook("moveMapItem"));
            }
        }

        [Fact]
        public void TwoMapItemsSwapPlaces()
        {
            using (var game = ModelsGame.Start(_server, state =>
            {
                ModelsGame.AddItem(state, 2, Idle("woodGenerator", 10, 10));
                ModelsGame.AddItem(state, 3, Idle("woodGenerator", 30, 30));
            }))
            {
                // Dropping item 2 on item 3's cell swaps them: 2 goes to (30, 30), 3 goes to (10,
                // 10).
                ViewSteps.Drag((Component)game.DataCenter.MapView.GetMapItemView(2), new Vector2(30, 30));

                Assert.Equal(new Vector2(30, 30), game.DataCenter.MapModel.GetMapItem(2).Coords);
                Assert.Equal(new Vector2(10, 10), game.DataCenter.MapModel.GetMapItem(3).Coords);
                Assert.True(game.ServerTook("swapMapItems"));
            }
        }

        [Fact]
        public void ClearingAnObstaclePaysItsCostGivesItsRewardAndRemovesIt()
        {
            using (var game = ModelsGame.Start(_server, state => ModelsGame.AddItem(state, 2, Idle("rock", 10, 10))))
            {
                var player = game.DataCenter.PlayerModel;
                int bucks = player.GetResource("bucks");
                int wood = player.GetResource("wood");

                ((ObstacleModel)game.Item("rock")).Clear(false);

                Assert.DoesNotContain(game.DataCenter.MapModel.GetMapItems(), i => i.DefId == "rock");
                // A rock costs 100 bucks to clear and gives 50 wood.
                Assert.Equal(bucks - 100, player.GetResource("bucks"));
                Assert.Equal(wood + 50, player.GetResource("wood"));
                Assert.True(game.ServerTook("clearObstacle"));
            }
        }

        [Fact]
        public void ClearingWithTooFewBucksBuysTheShortfallWithRealAtThePriceTheClientQuotes()
        {
            using (var game = ModelsGame.Start(_server, state =>
            {
                ModelsGame.AddItem(state, 2, Idle("rock", 10, 10));
                // With 40 bucks against the rock's cost of 100, the player is 60 short.
                state["self"]["player"]["resources"]["bucks"] = 40;
            }))
            {
                var player = game.DataCenter.PlayerModel;
                int real = player.GetResource("real");
                // The client's price in real for those 60 bucks is taken before clearing, since it
                // is what Clear(true) is expected to charge.
                var shortfall = PlayerResources.Create(new System.Collections.Generic.Dictionary<string, int> { { "bucks", 60 } });
                int price = player.GetResourcesCost(shortfall).GetResource("real");

                ((ObstacleModel)game.Item("rock")).Clear(true);

                Assert.True(price > 0);
                // All 40 bucks are spent and the rest is paid in real.
                Assert.Equal(0, player.GetResource("bucks"));
                Assert.Equal(real - price, player.GetResource("real"));
                Assert.True(game.ServerTook("clearObstacle"));
            }
        }

        [Fact]
        public void ADamagedBuildingIsRepairedWhenItsRepairTimeEnds()
        {
            long now = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            // The damage began one second ago, ends 60 seconds from now, and starts at 0.5.
            using (var game = ModelsGame.Start(_server, state => state["map"]["items"]["1"]["damageState"] =
                new JsonObject { ["startTime"] = now - 1000, ["endTime"] = now + 60000, ["startPercent"] = 0.5 }))
            {
                var headquarters = game.Item("headquarters");
                Assert.NotNull(headquarters.DamageState);

                // The game clock is moved 1 ms past the end time, and the frames let the repair
                // tick run.
                game.Logic.TimeProvider.Sync(now + 60001);
                game.RunFrames(3);

                Assert.Null(headquarters.DamageState);
                Assert.True(game.ServerTook("clearMapItemDamage"));
            }
        }

        [Fact]
        public void ACommandSentAtOnceThatFailsLeavesLaterCommandsGoingOutByThemselves()
        {
            using (var game = new StartedGame(_server))
            {
                // A map cell that does not exist: the shared logic refuses to open it.
                Assert.ThrowsAny<System.Exception>(() => game.Logic.Commands.OpenGlobalMapCell("noSuchCell", false));

                BuyTool.Create("woodGenerator", game.DataCenter, game.Logic, game.GuiManager);
                game.RunFrames(1);
                Object.FindObjectOfType<BuyTool>().OnAccepted();

                // The later buy must still reach the server as buyMapItem on its own.
                game.RunUntil(() => game.ServerPlayer().Commands.Contains("buyMapItem"), 10);
            }
        }

        /// <summary>
        /// The defId is put into the JSON without escaping, so it must not contain quotes.
        /// </summary>
        private static string Idle(string defId, int x, int y)
        {
            return "{\"defId\": \"" + defId + "\", \"level\": 0, \"coords\": {\"x\": " + x + ", \"y\": " + y + "}, "
                + "\"state\": {\"stateId\": \"idle\", \"startTime\": 0, \"endTime\": 0}}";
        }
    }
}
