/*
 * Plays the tutorials a player meets, each test in a game of its own started against the shared
 * server fixture. The game is driven the way a player would drive it: taps, handlers that prefab
 * buttons are wired to, and the battle tool. After each step the test checks three things: the
 * stage the player model holds, read through Stage; the message the tutorial dialog shows, read
 * through MessageShown; and, after Sync, the player state the server keeps. Stage, OkDialog and
 * Tap each run frames themselves, so each step's effects land before the next assertion.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Elravan.Locale;
using Rambo.Battle;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Gui;
using Rambo.Tests.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Rambo.Tools;
using Rambo.Tutorial;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Extras
{
    /// <summary>
    /// A new player's tutorial, as TutorialModel drives it from the player's stage and the stage files.
    /// </summary>
    [Collection("Server")]
    public class TutorialTests
    {
        /// <summary>
        /// Shared by every test in the "Server" collection, so xUnit runs these tests one after
        /// another against one server host.
        /// </summary>
        private readonly ServerFixture _server;

        public TutorialTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ANewPlayerPlaysTheMainTutorialToItsEnd()
        {
            // The using block disposes the game when the test ends, even when an assertion throws,
            // so the next test in the collection starts from a fresh game.
            using (var game = new StartedGame(_server, inTutorial: true))
            {
                // stage1: the shop the stage opens, its training ground bought and placed with what a
                // new player holds, no gold asked.
                Assert.Equal("tutorial_stage1_talk".TryGet(), MessageShown());
                // While the tutorial runs, every SpecialButton is disabled. The end of this test
                // expects them all enabled again once the name dialog is done.
                Assert.All(Object.FindObjectsOfType<SpecialButton>(), button => Assert.False(button.enabled));
                Tap(game);
                Assert.Equal("tutorial_stage1_shop".TryGet(), MessageShown());
                var market = game.GuiManager.TryGet<ScreenPlayerMarket>();
                // The element list is a non-public field, and GuiSteps.Get also searches base
                // types for it.
                var items = GuiSteps.Get<List<MarketElementBase>>(market, "_marketElements");
                // Single throws unless the shop lists exactly one training ground, so the stage's
                // shop offer is pinned as well.
                GuiSteps.Get<Button>(items.OfType<MarketItemElement>().Single(i => i.DefId == "trainingGround"), "_button").onClick.Invoke();
                // Two frames let the purchase open the buy tool before FindObjectOfType looks for
                // it.
                game.RunFrames(2);
                // The buy tool's accept button (the tool shows no menu buttons here).
                Object.FindObjectOfType<BuyTool>().OnAccepted();
                game.RunFrames(2);
                // No SimpleDialog means no price was asked for the purchase.
                Assert.Null(game.GuiManager.TryGet<SimpleDialog>());
                Assert.Equal("stage2", Stage(game));

                // stage2: the free speed-up of the building, selected with its menu once placed: no
                // price asked.
                var ground = game.Item("trainingGround");
                Assert.Equal("tutorial_stage2_speedUp".TryGet(), MessageShown());
                ViewSteps.PressMenuButton(game, "SpeedUp");
                Assert.Null(game.GuiManager.TryGet<SimpleDialog>());
                Assert.Equal("stage3", Stage(game));
                // The speed-up finished the construction at once, leaving the building idle.
                Assert.Equal("idle", ground.State.stateId);

                // stage3: riflemen hired in the training dialog the stage opens.
                Tap(game);
                // The squad-change button opens the unit list. The two frames after it let the
                // UnitSelectItem objects appear.
                game.GuiManager.TryGet<TrainingDialog>().OnSquadChangeClicked();
                game.RunFrames(2);
                // The unit's def id is a non-public field. Single fails if the rifleman is listed
                // more or less than once.
                var rifleman = Object.FindObjectsOfType<UnitSelectItem>().Single(i => GuiSteps.Get<string>(i, "_unitDefId") == "rifleman");
                rifleman.Train();
                // OkDialog confirms only a dialog that is open, so this step holds whether or not
                // the hire asks a price.
                OkDialog(game);
                Assert.Equal("stage4", Stage(game));
                // Squads are keyed by the item id of their building, so the hire must leave ten
                // riflemen under the training ground's id.
                Assert.Equal(10, game.Logic.Data.self.squads[ground.ItemId].units.count);

                // stage4: the world map.
                Tap(game);
                Assert.Null(game.GuiManager.TryGet<TrainingDialog>());
                ViewSteps.OpenWorldMap(game);
                Assert.Equal("stage5", Stage(game));

                // stage5: the NPC base's cell tapped.
                Assert.Equal("tutorial_stage5_enemy".TryGet(), MessageShown());
                ViewSteps.Tap(game.DataCenter.GlobalMapView.GetItem("c3"));
                Assert.Equal("stage6", Stage(game));
                // Once the cell is tapped, the map marks no cell as clickable.
                Assert.Null(game.DataCenter.GlobalMapView.ClickableCell);

                // stage6: the attack the stage starts, the squad deployed, the battle won.
                Tap(game);
                // The wait needs both conditions: the fight state alone can come before the deploy
                // message shows.
                game.RunUntil(() => GameStateManager.GameState.IsFight && MessageShown() == "tutorial_stage6_deploy".TryGet());
                game.RunFrames(2);
                // The battle state's event handler is cast to reach its battle tool. The cast
                // throws if the handler is of another type.
                var visualizer = (BattleVisualizer)rambo.battle.State.instance.eventHandler;
                // The deploy mode takes the squad by its building's item id as a string. The click
                // at (20, 3) then drops the squad there.
                visualizer.BattleTool.Switch("deploy", ground.ItemId.ToString());
                visualizer.BattleTool.OnClick(new Vector2(20, 3));
                Assert.Equal("tutorial_stage6_fight".TryGet(), MessageShown());
                // The battle runs until its end dialog exists. The victory check that follows
                // reads the result from the battle state itself.
                ViewSteps.RunBattleUntil(game, () => Object.FindObjectOfType<BattleEndDialog>() != null);
                Assert.True(rambo.battle.State.instance.getResult().victory);
                Assert.Equal("stage7", Stage(game));

                // stage7: the end dialog closed, back home by the base cell's GoHome on the world map.
                Assert.Equal("tutorial_stage7_won".TryGet(), MessageShown());
                ViewSteps.CloseEndDialog(game);
                Assert.Equal("tutorial_stage7_home".TryGet(), MessageShown());
                ViewSteps.GoHome(game);
                // Going home loads the base over an unknown number of frames, so the test waits
                // for stage8 instead of reading the stage once.
                game.RunUntil(() => Stage(game) == "stage8");

                // stage8: the chest the stage opens; stage9: the chest closed.
                Tap(game);
                // A single tap opens the chest and moves past stage8. The reward shows as one
                // smallBoost in the player's consumables.
                Assert.Equal("stage9", Stage(game));
                Assert.Equal(1, game.Logic.Data.self.heroBoostConsumables["smallBoost"]);
                // Each open UiEffectModal is clicked away in turn. The cap of ten keeps a modal
                // that never closes from looping forever.
                for (int i = 0; i < 10 && game.GuiManager.TryGet<UiEffectModal>() != null; i++)
                {
                    game.GuiManager.TryGet<UiEffectModal>().OnModalClick();
                    game.RunFrames(2);
                }
                Assert.Equal("tutorial_stage9_talk".TryGet(), MessageShown());
                Tap(game);
                Assert.Equal("stage10", Stage(game));

                // stage10: the last words end the tutorial with the name dialog open.
                Assert.Equal("tutorial_stage10_talk".TryGet(), MessageShown());
                Tap(game);
                // The last tap clears the stage and deactivates the tutor, with the name dialog
                // left open.
                Assert.Null(Stage(game));
                Assert.False(game.DataCenter.Tutorial.IsTutorActive);
                var nameDialog = game.GuiManager.TryGet<NameDialog>();
                GuiSteps.Get<InputField>(nameDialog, "_nameField").text = "Rambo";
                // OnChanged runs after the field's text is set, so the dialog takes the new name
                // before OnDoneClicked.
                nameDialog.OnChanged();
                nameDialog.OnDoneClicked();
                Assert.All(Object.FindObjectsOfType<SpecialButton>(), button => Assert.True(button.enabled));
                // Sync lets the server take the pending commands before its copy of the player is
                // read.
                game.Sync();
                var self = game.ServerPlayer().State["self"];
                Assert.Equal("Rambo", self["player"]["name"].ToString());
                Assert.Null(self["tutorialStage"]);
                // The server keeps no current stage and records stage10 among the stages done.
                Assert.True((bool)self["tutorialStagesDone"]["stage10"]);
            }
        }

        [Fact]
        public void AStageMarkedSkipOnReloadIsSkippedWhenTheGameStartsAgain()
        {
            // A player who left at stage7 (back home from the battle) starts again at home: stage8 follows.
            using (var game = ModelsGame.Start(_server, state => state["self"]["tutorialStage"] = "stage7"))
            {
                // The saved stage7 is passed over at start, so stage8 and its talk show without
                // any step.
                Assert.Equal("stage8", Stage(game));
                Assert.Equal("tutorial_stage8_talk".TryGet(), MessageShown());
            }
        }

        [Fact]
        public void ABattleWithTwoSquadsTeachesTheSwipeThatPicksThemAll()
        {
            // A second training ground beside the first, with its own squad of riflemen.
            using (var game = ViewSteps.StartWithSquad(_server, state =>
            {
                // Item 3 is a second idle training ground at (16, 26), and squad "3" is keyed to
                // it with eight riflemen. Two squads are what make the attack start swipe0.
                ModelsGame.AddItem(state, 3, "{\"defId\": \"trainingGround\", \"level\": 0, \"coords\": {\"x\": 16, \"y\": 26}, "
                    + "\"state\": {\"stateId\": \"idle\", \"startTime\": 0, \"endTime\": 0}}");
                state["self"]["squads"]["3"] = JsonNode.Parse("{\"units\": {\"defId\": \"rifleman\", \"count\": 8}}");
            }))
            {
                var visualizer = ViewSteps.AttackCell(game);
                game.RunFrames(2);
                Assert.Equal("swipe0", Stage(game));
                Assert.Equal("tutorial_swipe0_swipe".TryGet(), MessageShown());

                // Selecting every group completes the swipe stage: the stage and the message
                // clear, and the skipTutorStage command goes to the server, which records swipe0
                // as done.
                game.GuiManager.TryGet<ScreenBattle>().SelectAllGroups();
                Assert.Null(Stage(game));
                Assert.Null(MessageShown());
                Assert.True(game.ServerTook("skipTutorStage"));
                Assert.True((bool)game.ServerPlayer().State["self"]["tutorialStagesDone"]["swipe0"]);
                // The taps on the ground are the player's again.
                ViewSteps.Deploy(game, visualizer.BattleTool);
            }
        }

        [Fact]
        public void AHeadquartersLevelWithAHeroPlaceStartsTheDefendersHint()
        {
            using (var game = new StartedGame(_server))
            {
                var headquarters = game.Item("headquarters");
                // The upgrade started here is finished at once by SpeedUp. The resulting
                // headquarters level starts defenders0, as the next assertion shows.
                headquarters.Upgrade(false, false);
                headquarters.SpeedUp();

                Assert.Equal("defenders0", game.Logic.Data.self.tutorialStage);
                Assert.Equal("tutorial_defenders0_hint".TryGet(), MessageShown());
                Tap(game);
                Assert.Null(game.Logic.Data.self.tutorialStage);
                game.Sync();
                // Sync first, so the server's command list holds the skipTutorStage sent by the
                // hint's tap.
                Assert.Contains("skipTutorStage", _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands);
            }
        }

        [Fact]
        public void AMercenaryCenterBuiltTeachesTheBoostAndRemindsOfItAtTheNextSession()
        {
            // The center is under construction for another hour.
            using (var game = HeroesGame.StartWithHero(_server, state =>
            {
                HeroesGame.MercenaryCenter(state, "{}");
                // Item 9 is the center the helper adds. It is set to building, ending 3,600,000 ms
                // (one hour) from now in Unix milliseconds, so the speed-up has time to skip.
                state["map"]["items"]["9"]["state"]["stateId"] = "building";
                state["map"]["items"]["9"]["state"]["endTime"] = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 3600000;
            }))
            {
                ViewSteps.Tap(game.DataCenter.MapView.GetMapItemViews().OfType<Rambo.Views.MercenaryCenterView>().Single());
                game.RunFrames(2);
                ViewSteps.PressMenuButton(game, "SpeedUp");
                // Confirming the speed-up's price finishes the center, which starts boost0.
                OkDialog(game);
                Assert.Equal("boost0", Stage(game));
                Assert.Equal("tutorial_boost0_talk".TryGet(), MessageShown());
                Tap(game);
                Assert.NotNull(game.GuiManager.TryGet<ScreenHeroSelect>());
                Assert.Equal("tutorial_boost0_heroes".TryGet(), MessageShown());
                Tap(game);
                Assert.Null(game.GuiManager.TryGet<ScreenHeroSelect>());
                // The dialog is expected to open on the seeded hero.
                Assert.Equal(HeroesGame.HeroId, game.GuiManager.TryGet<BoostHeroDialog>().HeroId);
                Assert.Equal("tutorial_boost0_boost".TryGet(), MessageShown());
                Tap(game);
                Assert.Equal("tutorial_boost0_close".TryGet(), MessageShown());
                game.GuiManager.TryGet<BoostHeroDialog>().Close();
                Assert.Null(Stage(game));
                Assert.True(game.ServerTook("skipTutorStage"));

                // The next session reminds the player of the boost.
                GameStateManager.ReloadApp("test");
                // The app is reloaded and played for 300 seconds, and the result must begin with
                // BaseShown before the new session's stage is read.
                Assert.StartsWith(Player.Program.BaseShown, Player.Program.Play(System.TimeSpan.FromSeconds(300)));
                Assert.Equal("boostReminder0", Stage(game));
                Assert.Equal("tutorial_boostReminder0_talk".TryGet(), MessageShown());
                Tap(game);
                Assert.Null(Stage(game));
                game.Sync();
                var self = game.ServerPlayer().State["self"];
                Assert.True((bool)self["tutorialStagesDone"]["boostReminder0"]);
                // Once done, the reminder's session listener is removed, so it does not fire at
                // later sessions.
                Assert.Null(self["tutorialSessionListeners"]["boostReminder0"]);
            }
        }

        /// <summary>The player's tutorial stage once the frames a change takes have run.</summary>
        private static string Stage(StartedGame game)
        {
            // Two frames run first, so a stage change started by the last step is applied before
            // the model is read. Each call therefore also advances the game two frames.
            game.RunFrames(2);
            return game.Logic.Data.self.tutorialStage;
        }

        /// <summary>Confirms the price dialog a purchase may ask.</summary>
        internal static void OkDialog(StartedGame game)
        {
            game.RunFrames(2);
            var dialog = game.GuiManager.TryGet<SimpleDialog>();
            // A purchase with no price opens no dialog. In that case nothing is clicked and only
            // the first two frames run.
            if (dialog != null)
            {
                dialog.OnOk();
                game.RunFrames(2);
            }
        }

        /// <summary>A touch held over one frame and let go.</summary>
        internal static void Tap(StartedGame game)
        {
            // The press starts one frame after the previous step, is held for one frame, and is
            // then released. The last two frames let the tap's handlers run.
            game.RunFrames(1);
            EngineLoop.SetMouseButton(0, true);
            game.RunFrames(1);
            EngineLoop.SetMouseButton(0, false);
            game.RunFrames(2);
        }

        /// <summary>The text of the tutorial dialog's message while it shows, or null.</summary>
        internal static string MessageShown()
        {
            var dialog = Object.FindObjectOfType<TutorialDialog>();
            // Null both when no tutorial dialog exists and when its short-message object is
            // inactive, so a dialog hidden between messages reads as no message.
            if (dialog == null || !Field<GameObject>(dialog, "_shortMessage").activeSelf)
            {
                return null;
            }
            return Field<Text>(dialog, "_shortMessageText").text;
        }

        private static T Field<T>(object owner, string name)
        {
            // GetField here looks only at the owner's runtime type, unlike GuiSteps.Get, which
            // walks the base types. A name it can't find yields a null FieldInfo, and GetValue
            // then throws.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
