/*
 * Plays rewarded videos of the Boat placement through AdsManager in a started game, where the test
 * provider shows a TestAdDialog. The first test opens the shop's video offer, plays the ad, and
 * ends it by calling onAdWached. It then checks the bucks grant and the two commands the server
 * recorded. The second test watches one ad directly and checks that the offer dialog then shows
 * its not-available view. Both wait first until the placement reports an ad, and private dialog
 * fields are read by reflection through Field.
 */
using System.Reflection;
using Rambo.Ads;
using Rambo.Gui.Controllers;
using Rambo.Tests.Gui;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Extras
{
    /// <summary>
    /// Rewarded videos of the Boat placement, as the video offer plays them through AdsManager.
    /// </summary>
    [Collection("Server")]
    public class AdsTests
    {
        private readonly ServerFixture _server;

        public AdsTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheVideoOfferPlaysTheTestProvidersAdOverItselfAndPaysIt()
        {
            using (var game = new StartedGame(_server))
            {
                var resources = game.Logic.Data.self.player.resources;
                // Read before the ad so the 100 reward can be checked as a difference.
                var bucks = resources["bucks"];
                // Ads become available only after some frames, so the test waits before opening
                // the offer.
                game.RunUntil(() => AdsManager.Instance.IsAdAvailable(AdsManager.AdPlacements.Boat));
                var offer = OpenVideoOffer(game);

                offer.OnPlay();
                // One frame is enough for the ad dialog to appear.
                game.RunFrames(1);
                var ad = Object.FindObjectOfType<TestAdDialog>();
                Assert.Same(ad, game.GuiManager.Top);
                // The ad must sit on top of the window stack and also draw above the offer through
                // a higher sorting order.
                Assert.True(ad.SortingOrder > offer.SortingOrder);
                // Calling the watched callback directly completes the ad and triggers the reward.
                ad.onAdWached();

                // The grant is checked before any sync, so it must already be applied locally.
                Assert.Equal(bucks + 100, resources["bucks"]);
                game.Sync();
                // The server's command log for this user must show both the start of the video and
                // the reward claim.
                var commands = _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands;
                Assert.Contains("startWatchVideo", commands);
                Assert.Contains("receiveAdReward", commands);
            }
        }

        /// <summary>
        /// Right after a video the test provider has none ready for a while, and MediaBrix has none:
        /// the video offer says it is not available.
        /// </summary>
        [Fact]
        public void WithNoVideoReadyTheVideoOfferSaysItIsNotAvailable()
        {
            using (var game = new StartedGame(_server))
            {
                game.RunUntil(() => AdsManager.Instance.IsAdAvailable(AdsManager.AdPlacements.Boat));
                // Plays one ad to its end without the offer, which leaves the test provider with
                // no ad ready for a while.
                AdsManager.Instance.ShowVideoAd(AdsManager.AdPlacements.Boat);
                game.RunFrames(1);
                Object.FindObjectOfType<TestAdDialog>().onAdWached();

                var dialog = game.GuiManager.Show<VideoOfferDialog>(Elravan.Gui.DisplayMode.AddAbove);
                game.RunFrames(1);
                // The view is refreshed explicitly after a frame, so it reflects availability as
                // it is now.
                dialog.UpdateView();

                // Confirms the no-ad condition first, so the view checks below test the right
                // case.
                Assert.False(AdsManager.Instance.IsAdAvailable(AdsManager.AdPlacements.Boat));
                Assert.True(Field<GameObject>(dialog, "_notAvailableBlock").activeSelf);
                Assert.False(Field<GameObject>(dialog, "_watchBlock").activeSelf);
                Assert.True(Field<Text>(dialog, "_notAvailableText").gameObject.activeSelf);
            }
        }

        /// <summary>Taps the HUD's shop button (the shop opens on its premium tab), then the shop's video offer button.</summary>
        private static VideoOfferDialog OpenVideoOffer(StartedGame game)
        {
            game.GuiManager.TryGet<ScreenLocal>().OpenShopButton();
            var market = game.GuiManager.TryGet<ScreenPlayerMarket>();
            // The offer button must be visible before its click handler is called by name.
            Assert.True(Field<GameObject>(market, "_videoOfferButton").activeSelf);
            GuiSteps.Click(market, "OnVideoOfferClicked");
            game.RunFrames(1);
            return game.GuiManager.TryGet<VideoOfferDialog>();
        }

        private static T Field<T>(object owner, string name)
        {
            // Only instance fields that are not public and are declared on the runtime type itself
            // are found; private fields of a base class are not. A wrong name makes GetField
            // return null, so GetValue throws, and a wrong T fails the cast.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
