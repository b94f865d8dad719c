/*
 * Buys from the shop's premium tab through its elements and checks the client's resources and
 * data, plus the server commands after Sync. Every test starts with the same balance. The chest
 * pack spends exactly 50 to reach 0, so the start is 50 real, and each single-purchase test
 * asserts 50 minus its price. Purchases ask for confirmation in a SimpleDialog. Chests are then
 * revealed in UiEffectModal windows, which must be tapped away before the shop takes input again.
 * SponsorPayPlugin.OffersAvailable is static and is reset in finally.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using SponsorPay;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>The shop's premium tab (chests, the free chest, buffs), opened from the HUD's shop button.</summary>
    [Collection("Server")]
    public class PremiumTabTests
    {
        private readonly ServerFixture _server;

        public PremiumTabTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>Taps the HUD's shop button: the shop opens on its premium tab.</summary>
        private static ScreenPlayerMarket OpenPremiumTab(StartedGame game)
        {
            game.GuiManager.TryGet<ScreenLocal>().OpenShopButton();
            return game.GuiManager.TryGet<ScreenPlayerMarket>();
        }

        private static PremiumElement PremiumItem(ScreenPlayerMarket market, string name)
        {
            // Finds an element in the shop's current list by its GameObject name. Single throws if
            // there is none or more than one.
            var items = GuiSteps.Get<List<MarketElementBase>>(market, "_marketElements");
            return items.OfType<PremiumElement>().Single(e => e.name == name);
        }

        private static PremiumElement OpenPremiumItem(StartedGame game, string name)
        {
            return PremiumItem(OpenPremiumTab(game), name);
        }

        [Fact]
        public void AChestIsBoughtForRealAndRevealedOverTheShop()
        {
            using (var game = new StartedGame(_server))
            {
                var market = OpenPremiumTab(game);
                // The in-app pack's text comes from the locale; another test checks the Russian
                // text.
                Assert.Equal("Handful of gold", GuiSteps.Get<Text>(PremiumItem(market, "real_small"), "_bottomText").text);
                // Tapping a chest asks to confirm its price, and OK buys it.
                PremiumItem(market, "iron").OnClick();
                game.GuiManager.TryGet<SimpleDialog>().OnOk();
                game.Sync();

                // The single chest costs 20, so 50 - 20 leaves 30.
                Assert.Equal(30, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.Contains(GuiSteps.ServerCommands(game), c => c.Contains("buyChest"));

                // The player's taps skip the reveal and close it; the shop under it takes the next tap.
                var reveal = game.GuiManager.TryGet<UiEffectModal>();
                // Two taps skip the reveal and then close it. One frame lets the modal go away
                // before the checks.
                reveal.OnModalClick();
                reveal.OnModalClick();
                game.RunFrames(1);
                Assert.Null(game.GuiManager.TryGet<UiEffectModal>());
                // With the shop back on top, a second tap on the chest reaches its price dialog,
                // which shows the reveal no longer blocks input.
                Assert.Same(market, game.GuiManager.Top);
                PremiumItem(market, "iron").OnClick();
                Assert.NotNull(game.GuiManager.TryGet<SimpleDialog>());
            }
        }

        [Fact]
        public void TheChestsInfoShowsItsPricesAndContentsAndAPackIsBoughtAndOpened()
        {
            using (var game = new StartedGame(_server))
            {
                var market = OpenPremiumTab(game);
                // OnInfo opens the chest's info dialog without buying anything.
                PremiumItem(market, "iron").OnInfo();
                var info = game.GuiManager.TryGet<ChestInfoDialog>();
                Assert.Equal("IRON CHEST", GuiSteps.Get<Text>(info, "_title").text);
                Assert.Equal("A sturdy iron chest of consumables for your heroes.", GuiSteps.Get<Text>(info, "_description").text);
                var one = GuiSteps.Get<PriceButton>(info, "_oneButton");
                var pack = GuiSteps.Get<PriceButton>(info, "_multipleButton");
                // One chest costs 20 and three cost 50.
                Assert.Equal(new[] { "× 1", "20" }, new[] { GuiSteps.Get<Text>(one, "_descText").text, GuiSteps.Get<Text>(one, "_priceText").text });
                Assert.Equal(new[] { "× 3", "50" }, new[] { GuiSteps.Get<Text>(pack, "_descText").text, GuiSteps.Get<Text>(pack, "_priceText").text });
                // Its contents: the small boost.
                var content = GuiSteps.Get<GridLayoutGroup>(info, "_itemsRoot").GetComponentsInChildren<HeroBoostConsumableElement>().Single();
                Assert.Equal("SMALL BOOST", GuiSteps.Get<Text>(content, "_name").text);

                info.BuyPack();
                var question = game.GuiManager.TryGet<SimpleDialog>();
                // The confirmation names the count, the chest and the pack price.
                Assert.Equal("Buy 3 × Iron chest for 50 gold?", GuiSteps.Get<string>(question, "_text"));
                question.OnOk();
                game.Sync();

                // The pack's 50 takes the balance from 50 to 0.
                Assert.Equal(0, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.Contains("buyChestPack", GuiSteps.ServerCommands(game));
                // The three chests are revealed one after another, each closed by the player's taps.
                for (int i = 0; i < 3; i++)
                {
                    var reveal = game.GuiManager.TryGet<UiEffectModal>();
                    reveal.OnModalClick();
                    reveal.OnModalClick();
                    game.RunFrames(1);
                }
                game.Sync();
                Assert.Null(game.GuiManager.TryGet<UiEffectModal>());
                // The ContainsKey guard treats a missing "iron" entry as zero, so no chests from
                // the pack remain in store.
                Assert.Equal(0, game.Logic.Data.self.chests.ContainsKey("iron") ? game.Logic.Data.self.chests["iron"] : 0);
                // The three chests leave six small boosts.
                Assert.Equal(6, game.Logic.Data.self.heroBoostConsumables["smallBoost"]);
            }
        }

        [Fact]
        public void TheInAppPackReadsInRussian()
        {
            // Starts the game in Russian so the same element reads its Russian text.
            using (var game = new StartedGame(_server, language: "ru"))
            {
                Assert.Equal("Горсть золота", GuiSteps.Get<Text>(OpenPremiumItem(game, "real_small"), "_bottomText").text);
            }
        }

        [Fact]
        public void TheVideoOfferButtonOpensTheOfferWhichShowsItsPrizeAndPaysIt()
        {
            // A static flag makes the offer plugin report offers; it is static, so finally sets it
            // back.
            SponsorPayPlugin.OffersAvailable = true;
            try
            {
                using (var game = new StartedGame(_server))
                {
                    int bucks = game.DataCenter.PlayerModel.GetResource("bucks");
                    var market = OpenPremiumTab(game);
                    Assert.True(GuiSteps.Get<GameObject>(market, "_videoOfferButton").activeSelf);
                    GuiSteps.Click(market, "OnVideoOfferClicked");
                    // One frame lets the offer dialog open.
                    game.RunFrames(1);

                    var offer = game.GuiManager.TryGet<VideoOfferDialog>();
                    var prize = GuiSteps.Get<Transform>(offer, "_rewardsContainer").GetComponentInChildren<VideoOfferReward>();
                    Assert.Equal("200", GuiSteps.Get<Text>(prize, "_countText").text);
                    // No video offer rewards are recorded before the video is played.
                    Assert.Null(game.Logic.Data.self.videoOfferRewards);
                    // Playing and then taking pays the 200 bucks shown on the prize.
                    offer.OnPlay();
                    offer.OnTake();
                    game.Sync();

                    Assert.Equal(bucks + 200, game.DataCenter.PlayerModel.GetResource("bucks"));
                    Assert.Contains("receiveVideoOfferReward", GuiSteps.ServerCommands(game));
                }
            }
            finally
            {
                SponsorPayPlugin.OffersAvailable = false;
            }
        }

        [Fact]
        public void TheFreeChestIsClaimedOnceAndThenCountsDown()
        {
            using (var game = new StartedGame(_server))
            {
                OpenPremiumItem(game, "free_chest").OnClick();
                game.Sync();
                // The next free chest time lies in the future, which is the countdown.
                Assert.True(game.Logic.Queries.GetFreeChestTime() > game.Logic.TimeProvider.GetTime());
                // The free chest costs nothing, so real stays at 50.
                Assert.Equal(50, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.Contains(GuiSteps.ServerCommands(game), c => c.Contains("claimFreeChest"));
            }
        }

        [Fact]
        public void ABuffIsActivatedForItsPrice()
        {
            using (var game = new StartedGame(_server))
            {
                OpenPremiumItem(game, "shield_day").OnClick();
                game.GuiManager.TryGet<SimpleDialog>().OnOk();
                game.Sync();

                // The shield buff costs 15: 50 - 15 = 35.
                Assert.Equal(35, game.DataCenter.PlayerModel.GetResource("real"));
                // A positive time left means the shield buff is active.
                Assert.True(game.Logic.Queries.GetFirstActiveBuffOfTypeTimeLeft("shield", game.Logic.TimeProvider.GetTime()) > 0);
            }
        }

        [Fact]
        public void TheBuildersBaseIsUpgradedForReal()
        {
            using (var game = new StartedGame(_server))
            {
                OpenPremiumItem(game, "builders_base_name").OnClick();
                game.GuiManager.TryGet<SimpleDialog>().OnOk();
                game.Sync();

                // After OK the builders' base stands at level 1, and its price of 20 leaves 30.
                Assert.Equal(1, game.DataCenter.MapModel.GetMapItems<Rambo.Models.BuildersBaseModel>().Single().Level);
                Assert.Equal(30, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.Contains("startMapItemUpgrade", GuiSteps.ServerCommands(game));
            }
        }

    }
}
