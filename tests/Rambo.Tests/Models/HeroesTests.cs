/*
 * Tests the heroes' base jobs on a game started by HeroesGame with one hero, whose id is HeroId.
 * PlacingHeroController.PlaceHero creates a HeroTool; accepting the tool puts a heroPlace item on
 * the map, and MoveToStorage takes it off again. A dead hero gets no tool, only an alert. When the
 * death timer ends, the hero rises, and a collected tomb pays real. Every step is confirmed by the
 * command the server took.
 */
using System;
using System.Reflection;
using System.Text.Json.Nodes;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Tests.Server;
using Rambo.Tools;
using Xunit;

namespace Rambo.Tests.Models
{
    /// <summary>The heroes' jobs on the base, from the tool or model the GUI calls to the server.</summary>
    [Collection("Server")]
    public class HeroesTests
    {
        private readonly ServerFixture _server;

        public HeroesTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AHeroIsPlacedOnTheBaseAndMovedBackToStorage()
        {
            using (var game = HeroesGame.StartWithHero(_server))
            {
                var heroes = game.DataCenter.HeroesModel;
                // The action data asks for placement on the current map; the null argument and the
                // empty callback leave no follow-up.
                PlacingHeroController.PlaceHero(game.Logic, game.DataCenter, game.GuiManager, HeroesGame.HeroId, heroes.GetHeroAction(HeroesGame.HeroId),
                    new HeroActionData { Type = HeroActionType.Base, MapId = game.Logic.Data.map.id }, null, () => { });
                game.RunFrames(1);
                // Accepting the tool one frame later places the hero and sends placeHero.
                UnityEngine.Object.FindObjectOfType<HeroTool>().OnAccepted();

                var place = (HeroPlaceModel)game.Item("heroPlace");
                Assert.Equal(HeroActionType.Base, heroes.GetHeroAction(HeroesGame.HeroId).Type);
                Assert.True(game.ServerTook("placeHero"));

                // Moving to storage removes the place item and sets the hero's action back to
                // Free.
                place.MoveToStorage();
                Assert.DoesNotContain(game.DataCenter.MapModel.GetMapItems(), i => i.DefId == "heroPlace");
                Assert.Equal(HeroActionType.Free, heroes.GetHeroAction(HeroesGame.HeroId).Type);
                Assert.True(game.ServerTook("moveHeroToStorage"));
            }
        }

        [Fact]
        public void ADeadHeroIsNotPlacedAndTheAlertSaysWhy()
        {
            // The death ends an hour after the start, so the hero is still dead during the test.
            long deathEnd = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 3600000;
            using (var game = HeroesGame.StartWithHero(_server, state => state["self"]["heroes"]["1"]["deathEndTime"] = deathEnd))
            {
                PlacingHeroController.PlaceHero(game.Logic, game.DataCenter, game.GuiManager, HeroesGame.HeroId, game.DataCenter.HeroesModel.GetHeroAction(HeroesGame.HeroId),
                    new HeroActionData { Type = HeroActionType.Base, MapId = game.Logic.Data.map.id }, null, () => { });

                // No HeroTool is created for a dead hero.
                Assert.Null(UnityEngine.Object.FindObjectOfType<HeroTool>());
                // The alert's text is read from ScreenMessage's private _alertText field by
                // reflection.
                var alert = (UnityEngine.UI.Text)typeof(ScreenMessage).GetField("_alertText", BindingFlags.Instance | BindingFlags.NonPublic)
                    .GetValue(game.GuiManager.TryGet<ScreenMessage>());
                // The expected text comes from the locale key hero_dead, so it matches in any
                // language.
                Assert.Equal(Elravan.Locale.Locale.TryGet("hero_dead"), alert.text);
            }
        }

        [Fact]
        public void ADeadHeroRisesWhenItsTimerEndsAndATombIsCollectedForReal()
        {
            // The death ends one second after the start, so the running game reaches it.
            long deathEnd = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 1000;
            using (var game = HeroesGame.StartWithHero(_server, state =>
            {
                state["self"]["heroes"]["1"]["deathEndTime"] = deathEnd;
                // Item 9 is a hero tomb at (14, 14), and lastItemId is set to match it.
                state["map"]["items"]["9"] = JsonNode.Parse("{\"itemId\": 9, \"defId\": \"heroTomb\", \"level\": 0, \"fuse\": 0, "
                    + "\"coords\": {\"x\": 14, \"y\": 14}, \"state\": {\"stateId\": \"idle\", \"startTime\": 0, \"endTime\": 0}}");
                state["map"]["lastItemId"] = 9;
            }))
            {
                var hero = game.DataCenter.HeroesModel.GetHero(HeroesGame.HeroId);
                Assert.True(hero.Dead);
                // Frames run until the timer ends; rising clears deathEndTime and sends
                // tickHeroDeath.
                game.RunUntil(() => !hero.Dead);
                Assert.Null(game.Logic.Data.self.heroes[HeroesGame.HeroId].deathEndTime);
                Assert.True(game.ServerTook("tickHeroDeath"));

                int real = game.DataCenter.PlayerModel.GetResource("real");
                ((HeroTombModel)game.Item("heroTomb")).Collect();
                // Collecting the tomb gives 5 real and removes it from the map.
                Assert.Equal(real + 5, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.DoesNotContain(game.DataCenter.MapModel.GetMapItems(), i => i.DefId == "heroTomb");
                Assert.True(game.ServerTook("collectHeroTombs"));
            }
        }
    }
}
