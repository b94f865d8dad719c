using System.Linq;
using Elravan.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Tests.Gui;
using Rambo.Tests.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Xunit;

namespace Rambo.Tests.Clans
{
    [Collection("Server")]
    public class CarrierTests
    {
        private readonly ServerFixture _server;

        public CarrierTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheClanPaysForItsCarrierAndIsTakenThere()
        {
            using (var game = new StartedGame(_server))
            {
                ClanSteps.CreateClan(game);
                ClanSteps.RestoreCarrier(game);

                // The restore dialog previewed the carrier of the global map's clan base.
                Assert.DoesNotContain("Carrier preview prefab is not defined", Elravan.Log.Logger.Instance.GetCurSessionLog());
                Assert.True(GameStateManager.GameState.IsOurCarrier);
                Assert.Equal(game.Logic.Clan.id, game.DataCenter.MapModel.ClanMapId);
                Assert.Equal(0, game.DataCenter.ClanManager.GetResource("bucks"));

                // The carrier's matchmaking panel starts the search for an enemy clan and cancels it.
                var matchmaking = ClanSteps.Matchmaking(game);
                matchmaking.YesButtonClick();
                game.RunUntil(() => game.Logic.Clan.findingEnemy != null);
                Assert.Equal(Elravan.Locale.Locale.TryGet("clan_matchmaking_hint"), GuiSteps.Get<UnityEngine.UI.Text>(matchmaking, "_label").text);
                matchmaking.NoButtonClick();
                game.RunUntil(() => game.Logic.Clan.findingEnemy == null);
                Assert.Equal(new[] { "startClanMatchmaking", "stopClanMatchmaking" },
                    _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands.FindAll(c => c.Contains("Matchmaking")));
            }
        }

        [Fact]
        public void AMembersHeroIsPlacedOnTheCarrierAndTakenOff()
        {
            using (var game = HeroesGame.StartWithHero(_server))
            {
                ClanSteps.CreateClan(game);
                ClanSteps.RestoreCarrier(game);

                // The carrier's hero button opens the hero screen; the hero picked waits on the carrier for the player's Accept.
                game.GuiManager.TryGet<ScreenCarrierMain>().OpenHeroButton();
                var screen = game.GuiManager.TryGet<ScreenHeroSelect>();
                game.RunFrames(2);
                var heroes = GuiSteps.Get<Rambo.Gui.Carousel<ScreenHeroSelectEntry>>(screen, "_carousel").Items;
                ((HeroSelectItem)heroes.Single(i => i.Data is ScreenHeroSelectEntry.Hero)).OnClick();
                game.RunFrames(2);
                ViewSteps.PressMenuButton(game, "Accept");
                game.RunUntil(() => game.DataCenter.MapModel.GetMapItems().OfType<HeroPlaceModel>().Any());

                // The hero stands on the carrier's hero place, the clan's for every member, and is the carrier's on the hero screen.
                var place = game.DataCenter.MapModel.GetMapItems().OfType<HeroPlaceModel>().Single();
                Assert.Equal(HeroesGame.HeroId, place.Hero.Data.heroId);
                Assert.Equal(HeroActionType.Carrier, game.DataCenter.HeroesModel.GetHeroAction(HeroesGame.HeroId).Type);
                Assert.Equal(place.ItemId, ClanSteps.ServerClan(game.Logic.Clan.id).heroes[game.Logic.Data.self.userId].mapItemId);

                // The hero place's remove button takes the hero off the carrier: the hero is free again.
                ViewSteps.PressMenuButton(game, (UnityEngine.Component)game.DataCenter.MapView.GetMapItemView(place.ItemId), "Cancel");
                game.RunUntil(() => game.DataCenter.HeroesModel.GetHeroAction(HeroesGame.HeroId).Type == HeroActionType.Free);
                Assert.DoesNotContain(game.DataCenter.MapModel.GetMapItems(), i => i is HeroPlaceModel);
                Assert.False(ClanSteps.ServerClan(game.Logic.Clan.id).heroes.ContainsKey(game.Logic.Data.self.userId));
            }
        }

        [Fact]
        public void ASecondCarrierIsRefusedByTheServerAndTheRefusalSaid()
        {
            using (var game = new StartedGame(_server))
            {
                ClanSteps.CreateClan(game);
                ClanSteps.RestoreCarrier(game);

                game.DataCenter.ClanManager.CreateCarrier();
                game.RunUntil(() => game.GuiManager.TryGet<SimpleDialog>() != null);

                Assert.Equal(Elravan.Locale.Locale.TryGet("clan_unknown_logic_error"), GuiSteps.Get<string>(game.GuiManager.TryGet<SimpleDialog>(), "_text"));
                Assert.True(GameStateManager.GameState.IsOurCarrier);
            }
        }
    }
}
