/*
 * Drives the heroes' screens and dialogs in a game started against the shared server fixture. Each
 * game is seeded by a lambda that edits the JSON state before start: heroes, consumables, a
 * mercenary center, training grounds and squads. The tests call the handlers that buttons, tabs
 * and carousel items are wired to, and read non-public fields of the screens through GuiSteps.Get.
 * After Sync they check the local models, the player's bucks and the commands the server received.
 * PlacedHeroesName reads the caption of the menu the placing leaves selected. OpenLab reaches the
 * boost dialog through the mercenary center's menu and picks a hero with the next-hero button.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using Rambo.Gui;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Tests.Models;
using Rambo.Views;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>The heroes' screens and dialogs.</summary>
    [Collection("Server")]
    public class HeroesTests
    {
        /// <summary>
        /// Shared by every test in the "Server" collection, so these tests run one after another
        /// against one server host.
        /// </summary>
        private readonly ServerFixture _server;

        public HeroesTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ABoostConsumableIsSoldFromTheHeroScreensConsumableTab()
        {
            // One small boost, as the black market sells it.
            using (var game = ModelsGame.Start(_server, state => state["self"]["heroBoostConsumables"] = System.Text.Json.Nodes.JsonNode.Parse("{\"smallBoost\": 1}")))
            {
                // Read before the sale so the gain can be compared. With 500 bucks at start, for
                // example, the sale must leave 510.
                int bucks = game.DataCenter.PlayerModel.GetResource("bucks");
                game.GuiManager.TryGet<ScreenLocal>().OpenHeroButton();
                var screen = game.GuiManager.TryGet<ScreenHeroSelect>();
                game.RunFrames(2);
                // The player taps the consumable tab's toggle; its elements are shown once animated.
                var tab = GuiSteps.Get<HeroSelectTab[]>(screen, "_tabs").Single(t => t.Kind == HeroSelectTabKind.Consumable);
                // The click goes through the event system as a pointer event, so the toggle's own
                // click handling runs, as for a real tap.
                ExecuteEvents.Execute(tab.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
                game.RunFrames(1);
                var boost = GuiSteps.Get<List<MarketElementBase>>(screen, "_elements").OfType<HeroBoostConsumableElement>().Single(e => e.name == "smallBoost");
                // An alpha of 1 means the element's fade-in has finished after one frame.
                Assert.Equal(1f, GuiSteps.Get<CanvasGroup>(boost, "_canvasGroup").alpha);
                boost.OnClicked();
                // Its dialog offers the mercenary lab or the sale.
                game.GuiManager.TryGet<SimpleDialog>().OnNo();
                game.GuiManager.TryGet<SellConsumableDialog>().OnSellClicked();
                game.Sync();

                Assert.Null(game.GuiManager.TryGet<SellConsumableDialog>());
                Assert.Equal(bucks + 10, game.DataCenter.PlayerModel.GetResource("bucks"));
                // The key may be removed once the count reaches zero, or kept at 0. Both pass.
                Assert.Equal(0, game.Logic.Data.self.heroBoostConsumables.ContainsKey("smallBoost") ? game.Logic.Data.self.heroBoostConsumables["smallBoost"] : 0);
                // With nothing left to sell, the tab shows its no-items content.
                Assert.True(GuiSteps.Get<GameObject>(screen, "_noItemsContent").activeSelf);
            }
        }

        [Fact]
        public void AHeroPickedOnTheHeroScreenIsPlacedOnTheBase()
        {
            using (var game = HeroesGame.StartWithHero(_server))
            {
                // The hero screen opens on its hero tab with the heroes listed.
                game.GuiManager.TryGet<ScreenLocal>().OpenHeroButton();
                var screen = game.GuiManager.TryGet<ScreenHeroSelect>();
                game.RunFrames(2);
                // The carousel items are read from the screen's non-public carousel. Single
                // requires exactly one entry that holds a hero.
                var heroes = GuiSteps.Get<Carousel<ScreenHeroSelectEntry>>(screen, "_carousel").Items;
                ((HeroSelectItem)heroes.Single(i => i.Data is ScreenHeroSelectEntry.Hero)).OnClick();
                // The hero screen closes and its ghost waits on the base for the player's Accept.
                game.RunFrames(2);
                Assert.Null(game.GuiManager.TryGet<ScreenHeroSelect>());
                ViewSteps.PressMenuButton(game, "Accept");
                game.Sync();

                // Action type Base means the hero now stands on the base, and the placeHero
                // command reached the server.
                Assert.Equal(HeroActionType.Base, game.DataCenter.HeroesModel.GetHeroAction(HeroesGame.HeroId).Type);
                Assert.Contains("placeHero", GuiSteps.ServerCommands(game));
                // The placed hero's menu names it.
                Assert.Equal("Commando", PlacedHeroesName());
            }
        }

        [Fact]
        public void ThePlacementGridShowsWhileAHerosGhostWaitsAndHidesOnceItIsPlaced()
        {
            using (var game = HeroesGame.StartWithHero(_server))
            {
                // The true argument includes inactive children, so the grid is found while it is
                // hidden before any ghost waits.
                var grid = GameObjectManager.Instance.GetParent(Rambo.GoType.Location).GetComponentInChildren<Rambo.Views.Common.Grid>(true).gameObject;
                game.GuiManager.TryGet<ScreenLocal>().OpenHeroButton();
                game.RunFrames(2);
                ((HeroSelectItem)GuiSteps.Get<Carousel<ScreenHeroSelectEntry>>(game.GuiManager.TryGet<ScreenHeroSelect>(), "_carousel").Items
                    .Single(i => i.Data is ScreenHeroSelectEntry.Hero)).OnClick();
                game.RunFrames(2);
                Assert.True(grid.activeSelf);

                ViewSteps.PressMenuButton(game, "Accept");
                // The Accept alone hides the grid. No frames run between the press and this check.
                Assert.False(grid.activeSelf);
            }
        }

        /// <summary>
        /// The mine m1 (one hero slot) holds hero 1; the player taps its slot and picks hero 2, busy
        /// in the squad of training ground 2, to take its place, accepts the ghost and, asked,
        /// goes to hero 2 instead: hero 1 stays on the mine.
        /// </summary>
        [Fact]
        public void ABusyHeroPickedForAFullMinesSlotLeavesItsHeroThereWhenThePlayerGoesToIt()
        {
            using (var game = HeroesGame.StartWithHero(_server, state =>
            {
                HeroesGame.SecondHero(state);
                ModelsGame.AddItem(state, 2, "{\"defId\": \"trainingGround\", \"level\": 0, \"coords\": {\"x\": 12, \"y\": 26}, "
                    + "\"state\": {\"stateId\": \"idle\", \"startTime\": 0, \"endTime\": 0}}");
                state["self"]["units"] = System.Text.Json.Nodes.JsonNode.Parse("{\"rifleman\": {\"level\": 0}}");
                // Squad "2" belongs to training ground 2 and carries heroId 2, which makes hero 2
                // busy when it is picked for the mine.
                state["self"]["squads"] = System.Text.Json.Nodes.JsonNode.Parse("{\"2\": {\"units\": {\"defId\": \"rifleman\", \"count\": 8}, \"heroId\": 2}}");
                WorldMapTests.HoldMine(state);
            }))
            {
                ViewSteps.OpenWorldMap(game);
                ViewSteps.Tap(game.DataCenter.GlobalMapView.GetItem("m1"));
                game.RunFrames(2);
                Object.FindObjectOfType<MineGlobalItemPopup>().OnBaseClicked();
                // Waits until the player's own mine is shown and its loading has ended, so
                // ScreenMine exists.
                game.RunUntil(() => GameStateManager.GameState.IsOurMine && !GameStateManager.GameState.IsLoading);
                // The loop first picks hero 1 for the mine's first slot, then hero 2. Each pass
                // taps the slot, picks the hero, waits two frames for its ghost and accepts it.
                // The ?. gives null for entries that are not heroes, so those never match.
                foreach (var heroId in new[] { 1, 2 })
                {
                    GuiSteps.Get<List<MineHeroElement>>(game.GuiManager.TryGet<ScreenMine>(), "_items")[0].OnButtonClick();
                    game.RunFrames(2);
                    ((HeroSelectItem)GuiSteps.Get<Carousel<ScreenHeroSelectEntry>>(game.GuiManager.TryGet<ScreenHeroSelect>(), "_carousel").Items
                        .Single(i => (i.Data as ScreenHeroSelectEntry.Hero)?.HeroId == heroId)).OnClick();
                    game.RunFrames(2);
                    ViewSteps.PressMenuButton(game, "Accept");
                }

                // Hero 2 is busy: the dialog offers to go to it, which the player taps.
                game.GuiManager.TryGet<SimpleDialog>().OnYes();
                game.RunUntil(() => !GameStateManager.GameState.IsLoading);

                // Hero 1 is still on mine_1 with a map item, and hero 2 keeps its squad action, so
                // the swap never happened.
                Assert.Equal("mine_1", game.Logic.Data.self.heroes[1].mapId);
                Assert.NotNull(game.Logic.Data.self.heroes[1].mapItemId);
                Assert.Equal(HeroActionType.Squad, game.DataCenter.HeroesModel.GetHeroAction(2).Type);
            }
        }

        [Fact]
        public void AHeroIsBoostedWithAConsumableAndAHeroInTheMercenaryLab()
        {
            using (var game = HeroesGame.StartWithHero(_server, state =>
            {
                HeroesGame.MercenaryCenter(state, "{\"smallBoost\": 1}");
                HeroesGame.SecondHero(state);
            }))
            {
                int bucks = game.DataCenter.PlayerModel.GetResource("bucks");
                // The hero screen's boost-and-fuse button opens the lab, and the screen closes.
                game.GuiManager.TryGet<ScreenLocal>().OpenHeroButton();
                // The boost-and-fuse button opens the lab and closes the hero screen. The local
                // screen stays open beneath it.
                game.GuiManager.TryGet<ScreenHeroSelect>().OnBoostAndFuseClicked();
                game.RunFrames(1);
                var dialog = game.GuiManager.TryGet<BoostHeroDialog>();
                Assert.Null(game.GuiManager.TryGet<ScreenHeroSelect>());
                Assert.NotNull(game.GuiManager.TryGet<ScreenLocal>());
                dialog.NextHeroClicked();
                // Every sacrifice element is selected, here the seeded second hero, so Boost asks
                // before spending it.
                GuiSteps.Get<List<BoostHeroDialogSacrificeElement>>(dialog, "_sacrificeElements").ForEach(e => e.OnSelectClick());
                dialog.Boost();
                var question = game.GuiManager.TryGet<SimpleDialog>();
                Assert.Equal("The selected heroes are spent to boost the Commando. Go on?", GuiSteps.Get<string>(question, "_text"));
                question.OnYes();
                game.Sync();

                Assert.Equal(1, game.Logic.Data.self.heroes[HeroesGame.HeroId].level);
                // The boost raised the hero to level 1, cost 10 bucks and used up the smallBoost,
                // whose key is removed.
                Assert.Equal(bucks - 10, game.DataCenter.PlayerModel.GetResource("bucks"));
                Assert.False(game.Logic.Data.self.heroBoostConsumables.ContainsKey("smallBoost"));
                Assert.Contains("boostHero", GuiSteps.ServerCommands(game));
            }
        }

        [Fact]
        public void AHeroIsFusedWithItsMaterialInTheMercenaryLab()
        {
            using (var game = HeroesGame.StartWithHero(_server, state =>
            {
                // Level 1 with 100 exp, plus one material in the center, is the seed under which
                // fusing is expected to succeed.
                state["self"]["heroes"]["1"]["level"] = 1;
                state["self"]["heroes"]["1"]["exp"] = 100;
                HeroesGame.MercenaryCenter(state, "{\"material\": 1}");
            }))
            {
                int bucks = game.DataCenter.PlayerModel.GetResource("bucks");
                var dialog = OpenLab(game);
                // The lab's second tab is clicked through its button before its fuse content runs
                // FuseHero.
                GuiSteps.Get<DialogTabsManager>(dialog, "_tabsManager").Tabs[1].Button.onClick.Invoke();
                GuiSteps.Get<HeroFuseController>(dialog, "_FuseContent").FuseHero();
                game.Sync();

                Assert.Equal(1, game.Logic.Data.self.heroes[HeroesGame.HeroId].fusionCounter);
                // One fusion is counted, 100 bucks are spent, and the material's key is removed.
                Assert.Equal(bucks - 100, game.DataCenter.PlayerModel.GetResource("bucks"));
                Assert.False(game.Logic.Data.self.heroBoostConsumables.ContainsKey("material"));
                Assert.Contains("fuseHero", GuiSteps.ServerCommands(game));
            }
        }

        [Fact]
        public void TheHerosInfoOpensFromItsCardOnTheHeroScreenWithItsStarsAndStats()
        {
            // A hero fused once, as the lab leaves it.
            using (var game = HeroesGame.StartWithHero(_server, state => state["self"]["heroes"]["1"]["fusionCounter"] = 1))
            {
                game.GuiManager.TryGet<ScreenLocal>().OpenHeroButton();
                game.RunFrames(2);
                ((HeroSelectItem)GuiSteps.Get<Carousel<ScreenHeroSelectEntry>>(game.GuiManager.TryGet<ScreenHeroSelect>(), "_carousel").Items
                    .Single(i => i.Data is ScreenHeroSelectEntry.Hero)).ShowInfo();
                var dialog = game.GuiManager.TryGet<InfoHeroDialog>();

                // The title shows the hero's name in upper case.
                Assert.Equal("COMMANDO", GuiSteps.Get<Text>(dialog, "_title").text);
                var grid = GuiSteps.Get<GridLayoutGroup>(dialog, "_grid").transform;
                var fusion = grid.GetComponentsInChildren<FusionDetailsElement>().Single();
                // A hero fused once shows exactly one Image named Star in its stars bar.
                Assert.Single(GuiSteps.Get<HeroStarsProgressBar>(fusion, "_stars").GetComponentsInChildren<Image>(), i => i.name == "Star");
                // Stats are keyed by the text of their labels. ToDictionary throws if two labels
                // repeat.
                var stats = grid.GetComponentsInChildren<InfoDetailsElement>().ToDictionary(e => GuiSteps.Get<Text>(e, "_label").text, e => GuiSteps.Get<Text>(e, "_value").text);
                // With ten boost levels defined, for example, the level reads "1/10".
                Assert.Equal("1/" + game.Logic.Defs.heroBoostLevels.Length, stats["Level"]);
                Assert.NotEqual("0", stats["Health"]);
            }
        }

        [Fact]
        public void InRussianTheShopsBuildingTheTrainingsUnitTheLabsHeroAndItsBoostQuestionReadRussian()
        {
            using (var game = HeroesGame.StartWithHero(_server, state =>
            {
                HeroesGame.MercenaryCenter(state, "{}");
                HeroesGame.SecondHero(state);
                ModelsGame.AddItem(state, 2, "{\"defId\": \"trainingGround\", \"level\": 0, \"coords\": {\"x\": 12, \"y\": 26}, "
                    + "\"state\": {\"stateId\": \"idle\", \"startTime\": 0, \"endTime\": 0}}");
                // Unlike the mine test, this squad has no heroId, so both heroes are free.
                state["self"]["squads"] = System.Text.Json.Nodes.JsonNode.Parse("{\"2\": {\"units\": {\"defId\": \"rifleman\", \"count\": 8}}}");
            }, "ru"))
            {
                // The shop's economy tab offers the sawmill.
                game.GuiManager.TryGet<ScreenLocal>().OpenShopButton();
                var market = game.GuiManager.TryGet<ScreenPlayerMarket>();
                // The first tab is opened, and Single requires it to list exactly one market item,
                // the sawmill.
                GuiSteps.Tab(market, 0);
                var sawmill = GuiSteps.Get<List<MarketElementBase>>(market, "_marketElements").OfType<MarketItemElement>().Single();
                Assert.Equal("Лесопилка", GuiSteps.Get<Text>(sawmill, "_name").text);
                market.Close();

                // The training ground's dialog names its squad's unit.
                ViewSteps.PressMenuButton(game, game.DataCenter.MapView.GetMapItemViews().OfType<TrainingGroundView>().Single(), "BuyUnits");
                var training = game.GuiManager.TryGet<TrainingDialog>();
                Assert.Equal("Стрелок", GuiSteps.Get<Text>(training, "_squadName").text);
                training.Close();

                // The hero picked on the hero screen and placed on the base is named over it.
                game.GuiManager.TryGet<ScreenLocal>().OpenHeroButton();
                game.RunFrames(2);
                ((HeroSelectItem)GuiSteps.Get<Carousel<ScreenHeroSelectEntry>>(game.GuiManager.TryGet<ScreenHeroSelect>(), "_carousel").Items
                    .First(i => i.Data is ScreenHeroSelectEntry.Hero)).OnClick();
                game.RunFrames(2);
                ViewSteps.PressMenuButton(game, "Accept");
                Assert.Equal("Коммандос", PlacedHeroesName());

                // The lab asks before the other hero is spent.
                var dialog = OpenLab(game);
                // Exactly one sacrifice element is expected in this lab.
                GuiSteps.Get<List<BoostHeroDialogSacrificeElement>>(dialog, "_sacrificeElements").Single().OnSelectClick();
                dialog.Boost();
                Assert.Equal("Выбранные герои будут потрачены на усиление коммандос. Продолжить?",
                    GuiSteps.Get<string>(game.GuiManager.TryGet<SimpleDialog>(), "_text"));
            }
        }

        /// <summary>The caption of the menu the hero placed on the base shows over it, as the placing leaves it selected.</summary>
        private static string PlacedHeroesName()
        {
            // CaptionLabel is a field GuiSteps.Get can read whether it is public or not.
            return GuiSteps.Get<Text>(Object.FindObjectOfType<MapItemMenuLabels>(), "CaptionLabel").text;
        }

        /// <summary>
        /// The lab as the mercenary center's boost button opens it (on its boost tab), with the
        /// player's first hero picked by its next-hero button.
        /// </summary>
        private static BoostHeroDialog OpenLab(StartedGame game)
        {
            var center = game.DataCenter.MapView.GetMapItemViews().OfType<MercenaryCenterView>().Single();
            ViewSteps.PressMenuButton(game, center, "BoostHero");
            var dialog = game.GuiManager.TryGet<BoostHeroDialog>();
            // The dialog opens on its boost tab. NextHeroClicked then picks the player's first
            // hero before the dialog is returned.
            dialog.NextHeroClicked();
            return dialog;
        }
    }
}
