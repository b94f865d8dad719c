using DateTimeOffset = System.DateTimeOffset;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens;
using Rambo.Gui.Controllers.PreviewScreens;
using Rambo.Tests.Gui;
using Rambo.Views;
using Rambo.Views.Behaviours;
using Rambo.Gui.Controllers;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Elements.GlobalItemPopups;
using Rambo.Tests.Server;
using Rambo.Tests.Models;
using Rambo.Tests.Start;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Views
{
    /// <summary>
    /// The world map as the player opens it from the base (the level's cell grid: home at 0,-1, the
    /// NPC cell c1 at 0,0, the closed cell c2 at 1,-1 and the mine m1 at 1,0 for 100 bucks each).
    /// </summary>
    [Collection("Server")]
    public class WorldMapTests
    {
        private readonly ServerFixture _server;
        public WorldMapTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Taps on the world map's ground where cells are drawn: m1 is next to no cell of the
        /// player's ("Cell not nearest"); c2, beside the base, is bought from its popup, and then m1
        /// beside it.
        /// </summary>
        [Fact]
        public void AGroundTapSelectsTheCellDrawnThere()
        {
            using (var game = new StartedGame(_server))
            {
                ViewSteps.OpenWorldMap(game);
                var bucks = game.DataCenter.PlayerModel.Resources.GetResource("bucks");
                ViewSteps.TapCellsGround(game, "m1");
                Assert.Null(Object.FindObjectOfType<CellPopup>());
                Assert.Equal("cell_not_nearest".TryGet(), GuiSteps.Get<Text>(game.GuiManager.TryGet<ScreenMessage>(), "_alertText").text);

                foreach (var cellId in new[] { "c2", "m1" })
                {
                    ViewSteps.TapCellsGround(game, cellId);
                    Object.FindObjectOfType<CellPopup>().OnBuyClicked();
                    game.Sync();
                    Assert.True(game.DataCenter.GlobalMapModel.IsCellOpen(cellId));
                }
                Assert.Equal(bucks - 200, game.DataCenter.PlayerModel.Resources.GetResource("bucks"));
                Assert.Equal(2, GuiSteps.ServerCommands(game).Count(c => c == "openGlobalMapCell"));
            }
        }

        /// <summary>
        /// The world map's screen shows over it; a tap on the base's cell shows its popup with GoHome
        /// alone, which takes the player home, the world map's screen gone.
        /// </summary>
        [Fact]
        public void TheBaseCellsGoHomeTakesThePlayerHome()
        {
            using (var game = new StartedGame(_server))
            {
                ViewSteps.OpenWorldMap(game);
                Assert.NotNull(game.GuiManager.TryGet<ScreenGlobal>());
                ViewSteps.Tap(game.DataCenter.GlobalMapView.GetItem("home"));
                game.RunFrames(2);
                var popup = Object.FindObjectOfType<GlobalItemPopup>();
                Assert.Equal(new[] { CanvasButtonType.GoHome }, GuiSteps.Get<Dictionary<CanvasButtonType, UnityAction>>(popup, "_callbacks").Keys);

                popup.OnGoHomeClicked();
                game.RunUntil(() => GameStateManager.GameState.IsLocation && !GameStateManager.GameState.IsLoading);
                Assert.Equal(game.Logic.Data.self.primaryMap, game.Logic.Data.map.id);
                Assert.Null(game.GuiManager.TryGet<ScreenGlobal>());
            }
        }

        /// <summary>
        /// The NPC cell c3: its popup is named "Enemy outpost"; its preview button shows the NPC's base (the server's npc_1); the
        /// preview's back button leads to the world map, and from there the player goes home.
        /// </summary>
        [Fact]
        public void AnNpcCellIsPreviewedAndLeftForHome()
        {
            using (var game = new StartedGame(_server))
            {
                ViewSteps.OpenWorldMap(game);
                ViewSteps.Tap(game.DataCenter.GlobalMapView.GetItem("c3"));
                game.RunFrames(2);
                Assert.Equal("Enemy outpost", GuiSteps.Get<Text>(Object.FindObjectOfType<GlobalItemPopup>(), "_titleText").text);
                Object.FindObjectOfType<GlobalItemPopup>().OnPreviewClicked();
                game.RunUntil(() => game.GuiManager.TryGet<ScreenCellPreview>() != null && game.DataCenter.LocationView.Loaded);

                Assert.Equal("npc_1", game.Logic.Data.map.id);
                Assert.Equal("headquarters", game.DataCenter.MapModel.GetMapItems().Single().DefId);
                var back = GuiSteps.Get<LocalScreenBackButton>(game.GuiManager.TryGet<ScreenCellPreview>(), "_homeButton");
                Assert.Equal("World map", back.label.text);
                back.onClick.Invoke();
                game.RunUntil(() => GameStateManager.GameState.IsGlobalMap);
                ViewSteps.GoHome(game);
                Assert.Equal(game.Logic.Data.self.primaryMap, game.Logic.Data.map.id);
            }
        }
    
        /// <summary>
        /// Cell c3 held by player 0 (no such player): its popup's change-enemy button asks the
        /// server's matchmaking, whose answer puts another player's base on the cell.
        /// </summary>
        [Fact]
        public void ChangeEnemyPutsAnotherPlayerOnTheCell()
        {
            // A player the matchmaking can find.
            _server.Reset();
            string rival;
            _server.OpenSession(out rival);
            using (var game = ModelsGame.Start(_server, state =>
            {
                state["self"]["globalMap"]["openCells"]["c3"] = JsonNode.Parse(
                    "{\"cellId\": \"c3\", \"playerId\": \"0\", \"playerMapId\": \"base_0\", \"name\": \"rival\", \"level\": 0, \"time\": 0}");
                // Real players on the world map are no news to this player (no tutorial stage).
                state["self"]["tutorialStagesDone"]["realBase0"] = true;
            }))
            {
                ViewSteps.OpenWorldMap(game);
                ViewSteps.Tap(game.DataCenter.GlobalMapView.GetItem("c3"));
                game.RunFrames(2);
                Object.FindObjectOfType<GlobalItemPopup>().OnChangeEnemyClicked();
                game.RunUntil(() => game.DataCenter.GlobalMapModel.GetOpenCell("c3").PlayerId != "0");
                var cell = game.DataCenter.GlobalMapModel.GetOpenCell("c3");

                Assert.NotEqual(game.Logic.Data.self.userId, cell.PlayerId);
                Assert.Equal("base_" + cell.PlayerId, cell.PlayerMapId);
                game.Sync();
                Assert.Contains("useServiceResult", _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands);
            }
        }
    
        /// <summary>
        /// The player has held cell c3 for two hours (100 bucks an hour): at the base a pickup
        /// brings the tribute, and a tap on it collects the 200 bucks.
        /// </summary>
        [Fact]
        public void AHeldCellsTributeIsCollectedFromItsPickup()
        {
            using (var game = ModelsGame.Start(_server, state => state["self"]["globalMap"]["openCells"]["c3"] = new JsonObject
            {
                ["cellId"] = "c3", ["playerId"] = (string)state["self"]["userId"], ["playerMapId"] = (string)state["self"]["primaryMap"],
                ["takeoverTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 2 * 3600000
            }))
            {
                game.RunUntil(() => Object.FindObjectOfType<PickupView>() != null);
                var bucks = game.DataCenter.PlayerModel.Resources.GetResource("bucks");

                Object.FindObjectOfType<PickupView>().OnClicked();

                Assert.Equal(bucks + 200, game.DataCenter.PlayerModel.Resources.GetResource("bucks"));
                game.Sync();
                Assert.Contains("collectTribute", _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands);
            }
        }
    
        /// <summary>The player holds the mine m1, taken just now, whose location is the server's map mine_1.</summary>
        internal static void HoldMine(JsonObject state)
        {
            state["self"]["globalMap"]["openCells"]["m1"] = new JsonObject
            {
                ["cellId"] = "m1", ["playerId"] = (string)state["self"]["userId"], ["playerMapId"] = "mine_1",
                ["name"] = (string)state["self"]["player"]["name"], ["takeoverTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
            };
        }

        /// <summary>
        /// The player holds the mine m1 (its map mine_1): its popup reads "Gives 10 iron"; its button on the world map opens
        /// the mine's location, which the server switches the player to by its map id.
        /// </summary>
        [Fact]
        public void AHeldMineOpensItsLocation()
        {
            using (var game = ModelsGame.Start(_server, HoldMine))
            {
                ViewSteps.OpenWorldMap(game);
                ViewSteps.Tap(game.DataCenter.GlobalMapView.GetItem("m1"));
                game.RunFrames(2);
                Assert.Equal("Gives 10 iron", GuiSteps.Get<Text>(Object.FindObjectOfType<MineGlobalItemPopup>(), "_ownedText").text);
                var opened = false;
                GameStateManager.SwitchComplete += _ => opened = true;
                Object.FindObjectOfType<MineGlobalItemPopup>().OnBaseClicked();
                game.RunUntil(() => opened);

                Assert.True(GameStateManager.GameState.IsOurMine);

                Assert.Equal("mine_1", game.Logic.Data.map.id);
                Assert.Equal("m1", game.Logic.Data.map.cellId);
                Assert.True(game.DataCenter.LocationView.Loaded);
            }
        }

        /// <summary>
        /// In Russian: the battle reports list (a rival's raid on the base), the held mine m1's
        /// popup, the NPC cell c3's popup and the battle screen of its attack read in Russian.
        /// </summary>
        [Fact]
        public void InRussianTheReportsTheCellsAndTheBattleReadInRussian()
        {
            using (var game = ViewSteps.StartWithSquad(_server, state =>
            {
                state["self"]["battleReports"]["1"] = Reports.ReportSteps.Attack("1", true, 1000);
                state["self"]["battleReports"]["1"]["id"] = 1;
                HoldMine(state);
            }, "ru"))
            {
                Assert.Equal("Вашу базу разграбили", GuiSteps.Get<Text>(Reports.ReportSteps.OpenReports(game).Single(), "_text").text);

                ViewSteps.OpenWorldMap(game);
                ViewSteps.Tap(game.DataCenter.GlobalMapView.GetItem("m1"));
                game.RunFrames(2);
                Assert.Equal("Приносит 10 железа", GuiSteps.Get<Text>(Object.FindObjectOfType<MineGlobalItemPopup>(), "_ownedText").text);
                ViewSteps.Tap(game.DataCenter.GlobalMapView.GetItem("c3"));
                game.RunFrames(2);
                Assert.Equal("Вражеский аванпост", GuiSteps.Get<Text>(Object.FindObjectOfType<GlobalItemPopup>(), "_titleText").text);

                ViewSteps.AttackCell(game);
                Assert.Equal("Вражеский аванпост", GuiSteps.Get<Text>(game.GuiManager.TryGet<ScreenBattle>(), "_nameText").text);
            }
        }
    }
}
