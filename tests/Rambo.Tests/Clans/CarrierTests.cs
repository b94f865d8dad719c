using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Elravan.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Models.ClanBase;
using Rambo.Tests.Gui;
using Rambo.Tests.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Rambo.Tools;
using Rambo.Views;
using UnityEngine;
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

        [Fact]
        public void TheHeadquartersUpgradedThenAFactoryFromTheClanMarketIsBuiltAndSpedUp()
        {
            string clanId, memberId;
            BuildFactory(out clanId, out memberId);

            // Another member finds the factory on the carrier, and the clan's headquarters at its new level.
            using (var member = new StartedGame(_server, player: _server.Host.GetPlayer(memberId)))
            {
                var items = member.Logic.Clan.map.items.Values;
                Assert.Equal("idle", items.Single(i => i.defId == "clanFactory").state.stateId);
                Assert.Equal(1, items.Single(i => i.defId == "clanHeadquarters").level);
                Assert.Equal(2000 - 300, member.Logic.Clan.resources["iron"]);
            }
        }

        [Fact]
        public void TheFactorysAmmoIsCollectedOnItsTickAndSpedUp()
        {
            string clanId, memberId;
            var leader = BuildFactory(out clanId, out memberId);
            using (var game = new StartedGame(_server, player: leader))
            {
                GoToCarrier(game);
                // A tick of the factory's work passes: the clan collects its ammo (600 an hour, 10 a minute).
                _server.Host.PassClanFactoryTick(clanId);
                ClanSteps.ClanUpdates(game, () => game.DataCenter.ClanManager.GetResource("ammo") == 10);

                // The factory's first speed-up gives an hour's ammo for the player's gold.
                var factory = game.DataCenter.MapView.GetMapItemViews().OfType<ClanFactoryView>().Single();
                var real = game.DataCenter.PlayerModel.GetResource("real");
                ViewSteps.PressMenuButton(game, factory, "SpeedUp");
                ViewSteps.PressMenuButton(game, "SpeedUpByTime1");
                game.GuiManager.TryGet<SimpleDialog>().OnOk();
                game.RunUntil(() => game.DataCenter.ClanManager.GetResource("ammo") == 610);
                Assert.Equal(real - 20, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.Equal("Produce", game.Logic.Clan.speedupLogs.Last().type);
            }
            using (var member = new StartedGame(_server, player: _server.Host.GetPlayer(memberId)))
            {
                Assert.Equal(610, member.Logic.Clan.resources["ammo"]);
            }
        }

        /// <summary>A building bought for the carrier is dragged to a free place there.</summary>
        [Fact]
        public void ACarrierBuildingIsDraggedToAFreePlace()
        {
            using (var game = new StartedGame(_server))
            {
                ClanSteps.CreateClan(game);
                ClanSteps.RestoreCarrier(game);
                ClanSteps.Donate(game, ("wood", 300), ("iron", 300));
                UpgradeHeadquarters(game);
                BuyTool.Create("clanSupply", game.DataCenter, game.Logic, game.GuiManager);
                game.RunFrames(1);
                Object.FindObjectOfType<BuyTool>().OnAccepted();
                game.RunUntil(() => game.DataCenter.MapModel.GetMapItems().Any(i => i.DefId == "clanSupply"));
                Assert.Equal(0, game.DataCenter.ClanManager.GetResource("iron"));

                // The new building, selected as it is placed, is let go, then dragged.
                var supply = game.DataCenter.MapModel.GetMapItems().Single(i => i.DefId == "clanSupply");
                ViewSteps.Tap((Component)game.DataCenter.MapView.GetMapItemView(supply.ItemId));
                ViewSteps.Drag((Component)game.DataCenter.MapView.GetMapItemView(supply.ItemId), new Vector2(10, 30));
                game.RunUntil(() => (int)game.Logic.Clan.map.items[supply.ItemId].coords.y == 30);
                Assert.Equal(new Vector2(10, 30), game.DataCenter.MapModel.GetMapItem(supply.ItemId).Coords);
                Assert.Contains("moveCarrierMapItem", game.ServerPlayer().Commands);
            }
        }

        /// <summary>
        /// A member's clan with its carrier: the leader upgrades the headquarters with the bank's wood; when the
        /// bank's iron is full, the bank's "Go" opens the clan market, whose factory is bought, placed and its
        /// building sped up to its end. Returns the leader.
        /// </summary>
        private GameServer.ServerPlayer BuildFactory(out string clanId, out string memberId)
        {
            string userId, name;
            using (var game = new StartedGame(_server))
            {
                name = ClanSteps.CreateClan(game);
                clanId = game.Logic.Clan.id;
                userId = game.Logic.Data.self.userId;
                ClanSteps.RestoreCarrier(game);
                ClanSteps.Donate(game, ("wood", 300));
                UpgradeHeadquarters(game);
                Assert.Equal(0, game.DataCenter.ClanManager.GetResource("wood"));
                Assert.Equal(5000, game.DataCenter.ClanManager.GetResourceCapacity("ammo"));
            }

            // Another player joins the open clan from its info's request form.
            using (var member = new StartedGame(_server))
            {
                GuiSteps.Get<ClanRequestFormElement>(GuiSteps.Get<ClanMembersContent>(ClanSteps.ShowClan(member, name), "_membersContent"), "_requestForm").OnButtonClicked();
                member.RunUntil(() => member.Logic.Clan != null);
                member.Sync();
                memberId = member.Logic.Data.self.userId;
            }

            // The members' donations have filled the bank's iron when the leader comes back.
            GuiSteps.Get<Dictionary<string, JsonObject>>(_server.Host, "_clans")[clanId]["resources"]["iron"] = 2000;
            var leader = _server.Host.GetPlayer(userId);
            using (var game = new StartedGame(_server, player: leader))
            {
                GoToCarrier(game);
                game.GuiManager.TryGet<ScreenCarrierMain>().OnAddToBankClicked();
                var content = GuiSteps.Get<ClanBankDonateContent>(game.GuiManager.TryGet<Rambo.Gui.Controllers.ClanBankDialog.ClanBankDialog>(), "_donateContent");
                GuiSteps.Get<Dictionary<string, ResourceDonateElement>>(content, "_donateResources")["iron"].SetValue(100);
                content.OnDonate();
                game.GuiManager.TryGet<SimpleDialog>().OnOk();

                // The market's tabs list one building each; the economy tab's factory is placed with the buy tool.
                var market = game.GuiManager.TryGet<ScreenClanMarket>();
                var elements = GuiSteps.Get<List<MarketElementBase>>(market, "_marketElements");
                GuiSteps.Tab(market, 1);
                Assert.Equal("clanMachinegun", Assert.Single(elements.OfType<MarketItemElement>()).DefId);
                GuiSteps.Tab(market, 2);
                Assert.Equal("clanSupply", Assert.Single(elements.OfType<MarketItemElement>()).DefId);
                GuiSteps.Tab(market, 0);
                Assert.DoesNotContain("market type not found", Elravan.Log.Logger.Instance.GetCurSessionLog());
                var factory = Assert.Single(elements.OfType<MarketItemElement>());
                Assert.Equal("Clan factory", GuiSteps.Get<UnityEngine.UI.Text>(factory, "_name").text);
                GuiSteps.Get<UnityEngine.UI.Button>(factory, "_button").onClick.Invoke();
                game.RunFrames(2);
                ViewSteps.PressMenuButton(game, "Accept");
                game.RunUntil(() => game.DataCenter.MapView.GetMapItemViews().OfType<ClanFactoryView>().Any());
                var view = game.DataCenter.MapView.GetMapItemViews().OfType<ClanFactoryView>().Single();
                Assert.True(view.Model.State.IsBuilding());
                Assert.Equal(2000 - 300, game.DataCenter.ClanManager.GetResource("iron"));

                // The new building stays selected, its menu shown: the second speed-up finishes it for the player's gold.
                var real = game.DataCenter.PlayerModel.GetResource("real");
                ViewSteps.PressMenuButton(game, "SpeedUpByTime2");
                game.GuiManager.TryGet<SimpleDialog>().OnOk();
                game.RunUntil(() => game.DataCenter.MapView.GetMapItemViews().OfType<ClanFactoryView>().Single().Model.State.IsIdle());
                Assert.True(game.DataCenter.PlayerModel.GetResource("real") < real);
                Assert.Equal("MapItemBuilding", game.Logic.Clan.speedupLogs.Last().type);
            }
            return leader;
        }

        /// <summary>
        /// The headquarters' menu upgrades it with the bank's wood: its next level brings the clan market's
        /// three buildings.
        /// </summary>
        private static void UpgradeHeadquarters(StartedGame game)
        {
            var headquarters = (ClanHeadquartersModel)game.DataCenter.MapModel.HeadquartersModel;
            Assert.Equal(3, headquarters.GetNewLevelItems().Count);
            ViewSteps.PressMenuButton(game, (Component)game.DataCenter.MapView.GetMapItemView(headquarters.ItemId), "Upgrade");
            game.GuiManager.TryGet<ClanUpgradeDialog>().OnUpgradeClicked();
            game.RunUntil(() => game.DataCenter.MapModel.HeadquartersModel.Level == 1 && game.DataCenter.MapModel.HeadquartersModel.State.IsIdle());
        }

        /// <summary>The own clan's go-to button takes the player to the clan's carrier.</summary>
        private static void GoToCarrier(StartedGame game)
        {
            GuiSteps.Get<ClanInfoElement>(ClanSteps.ShowOwnClan(game), "_clanInfo").OnGotoClicked();
            game.RunUntil(() => game.GuiManager.TryGet<ScreenCarrierMain>() != null);
        }
    }
}
