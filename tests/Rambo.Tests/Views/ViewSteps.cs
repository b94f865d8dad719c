using System.Text.Json.Nodes;
using Rambo.Battle;
using Rambo.Views.Behaviours;
using Rambo.Gui.Controllers;
using Rambo.Tests.Server;
using Rambo.Gui.Controllers.Elements.GlobalItemPopups;
using Rambo.Tests.Models;
using Rambo.Tests.Start;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Rambo.Tests.Views
{
    /// <summary>The player's touches on the views: a tap on a scene object, an attack from the world map.</summary>
    internal static class ViewSteps
    {
        /// <summary>
        /// Starts a game whose new player holds a training ground (map item 2) with squad 2 of eight
        /// riflemen, shaped further as given, in the language given (null: the one saved).
        /// </summary>
        public static StartedGame StartWithSquad(ServerFixture server, System.Action<JsonObject> shape = null, string language = null)
        {
            return ModelsGame.Start(server, state =>
            {
                state["self"]["units"] = JsonNode.Parse("{\"rifleman\": {\"level\": 0}}");
                state["self"]["squads"] = JsonNode.Parse("{\"2\": {\"units\": {\"defId\": \"rifleman\", \"count\": 8}}}");
                state["map"]["items"]["2"] = JsonNode.Parse("{\"itemId\": 2, \"defId\": \"trainingGround\", \"level\": 0, "
                    + "\"coords\": {\"x\": 12, \"y\": 26}, \"state\": {\"stateId\": \"idle\", \"startTime\": 0, \"endTime\": 0}}");
                shape?.Invoke(state);
            }, language);
        }

        public static void Tap(Component view)
        {
            ExecuteEvents.Execute(view.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }

        /// <summary>Opens the world map from the base by the HUD's world map button.</summary>
        public static void OpenWorldMap(StartedGame game)
        {
            game.GuiManager.TryGet<ScreenLocal>().GotoFight();
            game.RunFrames(3);
            Assert.True(GameStateManager.GameState.IsGlobalMap);
        }

        /// <summary>Goes home from the world map by a tap on the base's cell and its popup's GoHome; frames run until the base is in.</summary>
        public static void GoHome(StartedGame game)
        {
            Tap(game.DataCenter.GlobalMapView.GetItem("home"));
            game.RunFrames(2);
            Object.FindObjectOfType<GlobalItemPopup>().OnGoHomeClicked();
            game.RunUntil(() => GameStateManager.GameState.IsLocation && !GameStateManager.GameState.IsLoading);
        }

        /// <summary>Taps a base item's view, then a button of the menu it shows.</summary>
        public static void PressMenuButton(StartedGame game, Component view, string button)
        {
            Tap(view);
            game.RunFrames(2);
            PressMenuButton(game, button);
        }

        /// <summary>Presses a button of the menu a base item, a ghost or the buy tool shows.</summary>
        public static void PressMenuButton(StartedGame game, string button)
        {
            Gui.GuiSteps.Get<Rambo.Tutorial.SpecialButton>(GameObject.Find("Button_" + button).GetComponent<MapItemMenuButton>(), "_button").onClick.Invoke();
            game.RunFrames(2);
        }

        /// <summary>Taps the battle location's ground (or the world map's) at the map point (x, y), where the level's raycast hits it.</summary>
        public static void TapGround(float x, float y, GoType ground = GoType.Battle)
        {
            var level = GameObjectManager.Instance.GetParent(ground).GetComponentInChildren<LevelEventHandler>();
            var tap = new PointerEventData(EventSystem.current) { pointerPressRaycast = new RaycastResult { worldPosition = new Vector3(x, 0, y) } };
            ExecuteEvents.Execute(level.gameObject, tap, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>Taps the world map's ground in the middle of the cell's drawing.</summary>
        public static void TapCellsGround(StartedGame game, string cellId)
        {
            var position = game.DataCenter.GlobalMapView.GetCellPosition(cellId);
            TapGround(position.x, position.z, GoType.GlobalMap);
            game.RunFrames(1);
        }

        /// <summary>
        /// Selects a map item's view with a tap and drags it to the given cell, as a finger does: down
        /// on the item, a drag there, on to the cell's point on the screen, and up.
        /// </summary>
        public static void Drag(Component view, Vector2 coords)
        {
            Tap(view);
            var item = view.GetComponent<Rambo.Views.Behaviours.EventProvider>();
            var camera = Rambo.Common.CameraManager.Instance.ActiveCamera;
            var from = new PointerEventData(EventSystem.current) { position = camera.WorldToScreenPoint(view.transform.position) };
            var to = new PointerEventData(EventSystem.current) { position = camera.WorldToScreenPoint(new Vector3(coords.x, 0, coords.y)) };
            item.OnPointerDown(from);
            item.OnDrag(from);
            item.OnDrag(to);
            item.OnPointerUp(to);
        }

        /// <summary>
        /// Opens the world map by the HUD's button (unless the player is there already), taps the NPC
        /// cell c3 (or the cell given) and presses its popup's attack button; returns the battle once
        /// its location has loaded, a few frames on, with squad 2 (the battle screen's first
        /// selected) deployed by a tap on the top edge (the deploy strip).
        /// </summary>
        public static BattleVisualizer AttackCellAndDeploy(StartedGame game, string cellId = "c3")
        {
            var visualizer = AttackCell(game, cellId);
            Deploy(game, visualizer.BattleTool);
            return visualizer;
        }

        /// <summary>The attack of AttackCellAndDeploy, up to the loaded battle, with nothing deployed.</summary>
        public static BattleVisualizer AttackCell(StartedGame game, string cellId = "c3")
        {
            if (!GameStateManager.GameState.IsGlobalMap)
            {
                OpenWorldMap(game);
            }
            Tap(game.DataCenter.GlobalMapView.GetItem(cellId));
            game.RunFrames(2);
            BattleVisualizer visualizer = null;
            GameStateManager.SwitchComplete += v => visualizer = v;
            Object.FindObjectOfType<GlobalItemPopup>().OnAttackClicked();
            game.RunUntil(() => visualizer != null);
            Assert.True(GameStateManager.GameState.IsFight);
            return visualizer;
        }

        /// <summary>A few frames into the battle, the battle screen's selected squad is deployed by a tap on the top edge.</summary>
        public static void Deploy(StartedGame game, BattleTool tool)
        {
            game.RunFrames(2);
            string deployed = null;
            tool.ActionExecuted += (action, result, squad) => deployed = action.Name + " " + result;
            TapGround(20, 3);
            Assert.Equal("deploy Success", deployed);
        }

        /// <summary>Presses the end dialog's close button; frames run until the battle's jingle is over.</summary>
        public static void CloseEndDialog(StartedGame game)
        {
            Object.FindObjectOfType<BattleEndDialog>().OnCloseButtonClick();
            game.RunFrames(Mathf.CeilToInt(1f / EngineLoop.FrameLength));
        }

        /// <summary>Runs one-second frames until the condition holds (the battle gives up after 240 s).</summary>
        public static void RunBattleUntil(StartedGame game, System.Func<bool> condition)
        {
            var frameLength = EngineLoop.FrameLength;
            EngineLoop.FrameLength = 1f;
            try
            {
                game.RunUntil(condition, 120);
            }
            finally
            {
                EngineLoop.FrameLength = frameLength;
            }
        }
    }
}
