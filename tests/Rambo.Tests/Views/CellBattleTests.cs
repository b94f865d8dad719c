using Elravan.Locale;
using Rambo.Battle;
using Rambo.Gui.Controllers;
using Rambo.Tests.Gui;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Views
{
    /// <summary>
    /// An attack on the NPC cell c3 from the world map, as the player starts it: its popup's attack
    /// button, GameStateManager.StartCellBattle, the battle location (the server's NPC base npc_1, a
    /// headquarters alone), a squad deployed and its flare aimed by taps on the ground, then frames.
    /// </summary>
    [Collection("Server")]
    public class CellBattleTests
    {
        private readonly ServerFixture _server;

        public CellBattleTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AnAttackedCellIsFoughtToItsEndAndPaysItsReward()
        {
            using (var game = ViewSteps.StartWithSquad(_server))
            {
                var visualizer = ViewSteps.AttackCellAndDeploy(game);
                Assert.Equal("Enemy outpost", GuiSteps.Get<Text>(game.GuiManager.TryGet<ScreenBattle>(), "_nameText").text);
                // The player's actions are deploy, flare and retreat, which the screen's squad and retreat buttons give: no skill button.
                Assert.Empty(Object.FindObjectsOfType<BattleActionButton>());
                // The deployed squad's button, tapped, aims the squad's flare at the next tap on the ground.
                string aimed = null;
                visualizer.BattleTool.ActionExecuted += (action, result, squad) => aimed = action.Name + " " + result;
                game.RunFrames(Mathf.CeilToInt(2f / EngineLoop.FrameLength));
                ViewSteps.Tap(Object.FindObjectOfType<ScreenBattleGroup>());
                ViewSteps.TapGround(18, 16);
                Assert.Equal("flare Success", aimed);
                var bucks = game.DataCenter.PlayerModel.Resources.GetResource("bucks");

                ViewSteps.RunBattleUntil(game, () => Object.FindObjectOfType<BattleEndDialog>() != null);

                Assert.True(rambo.battle.State.instance.getResult().victory);
                Assert.Contains("battleEnd", _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands);
                // The cell's reward at stake (200 bucks).
                Assert.Equal(bucks + 200, game.DataCenter.PlayerModel.Resources.GetResource("bucks"));

                // Closing the end dialog leads back to the world map.
                ViewSteps.CloseEndDialog(game);
                Assert.True(GameStateManager.GameState.IsGlobalMap);
                AssertEffectsAndSoundsFound();
            }
        }

        /// <summary>
        /// The mine m1 (100 bucks, beside the cell c2 the player buys first) is bought from its
        /// popup and fought for: its base (mine_1, a headquarters) falls and the mine is the player's;
        /// closing the win window leads on to the mine, and from there the player goes home; later the
        /// player enters the mine again from its cell on the world map, whose popup bears the holder's name.
        /// </summary>
        [Fact]
        public void ABoughtMineIsFoughtForAndTaken()
        {
            using (var game = ViewSteps.StartWithSquad(_server))
            {
                ViewSteps.OpenWorldMap(game);
                foreach (var cellId in new[] { "c2", "m1" })
                {
                    ViewSteps.TapCellsGround(game, cellId);
                    Object.FindObjectOfType<Rambo.Gui.Controllers.Elements.CellPopup>().OnBuyClicked();
                    game.RunFrames(2);
                }
                Assert.True(game.DataCenter.GlobalMapModel.IsCellOpen("m1"));

                ViewSteps.AttackCellAndDeploy(game, "m1");
                ViewSteps.RunBattleUntil(game, () => Object.FindObjectOfType<BattleEndDialog>() != null);

                Assert.True(rambo.battle.State.instance.getResult().victory);
                Assert.Contains("battleEnd", _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands);
                ViewSteps.CloseEndDialog(game);
                Assert.Equal(game.Logic.Data.self.userId, game.DataCenter.GlobalMapModel.GetOpenCell("m1").PlayerId);

                // The server named the mine's map on its cell.
                Assert.Equal("mine_1", game.DataCenter.GlobalMapModel.GetOpenCell("m1").PlayerMapId);

                foreach (var later in new[] { false, true })
                {
                    if (later)
                    {
                        // From home: the HUD's world map button, a tap on the mine, its popup's button.
                        ViewSteps.OpenWorldMap(game);
                        ViewSteps.Tap(game.DataCenter.GlobalMapView.GetItem("m1"));
                        game.RunFrames(2);
                        // The mine's popup is titled with its holder's name, which the server gave its cell.
                        Assert.Equal(game.Logic.Data.self.player.name, GuiSteps.Get<Text>(Object.FindObjectOfType<Rambo.Gui.Controllers.Elements.MineGlobalItemPopup>(), "_titleText").text);
                        Object.FindObjectOfType<Rambo.Gui.Controllers.Elements.MineGlobalItemPopup>().OnBaseClicked();
                    }
                    game.RunUntil(() => GameStateManager.GameState.IsOurMine && !GameStateManager.GameState.IsLoading);
                    Assert.Equal("mine_1", game.Logic.Data.map.id);
                    Assert.Equal("m1", game.Logic.Data.map.cellId);
                    if (later)
                    {
                        // The first mine's side stage (captureMine0) followed the tap and the entry to its hero step.
                        Assert.Equal("tutorial_captureMine0_hero".TryGet(), GuiSteps.Get<Text>(Object.FindObjectOfType<TutorialDialog>(), "_shortMessageText").text);
                    }
                    game.GuiManager.TryGet<ScreenMine>().OnMapButtonClicked();
                    game.RunUntil(() => GameStateManager.GameState.IsGlobalMap);
                    ViewSteps.GoHome(game);
                    Assert.Equal(game.Logic.Data.self.primaryMap, game.Logic.Data.map.id);
                }
                game.Sync();
            }
        }

        /// <summary>
        /// The NPC cell c4, whose battle reward is the reward pack npcChest (a wooden chest), is won:
        /// the end window shows the chest and opens it, the reveal on top.
        /// </summary>
        [Fact]
        public void AWonRewardPacksChestIsShownAndOpenedFromTheEndWindow()
        {
            using (var game = ViewSteps.StartWithSquad(_server))
            {
                ViewSteps.AttackCellAndDeploy(game, "c4");
                ViewSteps.RunBattleUntil(game, () => Object.FindObjectOfType<BattleEndDialog>() != null);
                game.RunFrames(3);

                var reward = GuiSteps.Get<Rambo.Gui.Controllers.Elements.BattleEndRewardElement>(Object.FindObjectOfType<BattleEndDialog>(), "_rewardItem");
                Assert.Equal("chest_wooden", GuiSteps.Get<GridLayoutGroup>(reward, "_rewardItemsContainer").transform.GetChild(0).GetComponent<Image>().sprite.name);
                Assert.Equal("battle_end_reward_chest".TryGet(), GuiSteps.Get<Text>(reward, "_bottomHeader").text);
                Assert.NotNull(Object.FindObjectOfType<Rambo.Fx.Chest.ChestController>());
                Assert.False(game.Logic.Data.self.chests.ContainsKey("wooden"));
                game.Sync();
                Assert.Contains("openChest", _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands);
            }
        }

        [Fact]
        public void ARetreatEndsTheBattleLost()
        {
            using (var game = ViewSteps.StartWithSquad(_server))
            {
                var visualizer = ViewSteps.AttackCellAndDeploy(game);
                game.RunFrames(3);

                visualizer.BattleTool.Switch(BattleAction.RetreatName);
                visualizer.BattleTool.OnClick(Vector2.zero);
                ViewSteps.RunBattleUntil(game, () => Object.FindObjectOfType<BattleEndDialog>() != null);

                Assert.False(rambo.battle.State.instance.getResult().victory);
                Assert.Contains("battleEnd", _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands);
                ViewSteps.CloseEndDialog(game);
                AssertEffectsAndSoundsFound();
            }
        }
    
        /// <summary>The battle's effects (deploy, its mark, retreat) and sounds (spawn, destruction, selection) are in the game's setup: none is logged missing.</summary>
        private static void AssertEffectsAndSoundsFound()
        {
            var log = Elravan.Log.Logger.Instance.GetCurSessionLog();
            Assert.DoesNotContain("no effect in setup", log);
            Assert.DoesNotContain("No audios with type", log);
        }

    }
}
