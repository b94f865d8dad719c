/*
 * Two end-to-end tests against the shared test server open the achievements dialog from the local
 * screen's button and read private fields of the dialog, its tabs and its items through
 * GuiSteps.Get. The first claims a free wooden chest so the chest-opener achievement has a reward
 * ready, then clicks the item and checks three things: the player's "real" resource, the model's
 * RewardReady flag and that the server received the collect command. The second starts the game in
 * Russian and checks only the localized texts.
 */
using System.Collections.Generic;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Gui;
using Rambo.Tests.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Xunit;

namespace Rambo.Tests.Clans
{
    /// <summary>
    /// The "Server" collection makes xUnit hand one ServerFixture to every class in it and run
    /// those classes one after another, not in parallel.
    /// </summary>
    [Collection("Server")]
    public class AchievementsTests
    {
        private readonly ServerFixture _server;

        public AchievementsTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AnAchievementsRewardIsCollectedInTheAchievementsDialog()
        {
            // The using block disposes the game even when an assertion throws.
            using (var game = new StartedGame(_server))
            {
                // The first chest opened completes the chest opener's first level.
                game.Logic.Commands.ClaimFreeChest(game.Logic, game.GuiManager, game.DataCenter, "wooden");
                UnityEngine.Object.FindObjectOfType<ScreenLocal>().OpenAchievementsButton();
                var dialog = game.GuiManager.TryGet<AchievementsDialog>();
                // The dialog selects the tab with a reward ready; its toggle calls TabChange.
                var tab = GuiSteps.Get<AchievementTab[]>(dialog, "_tabs")[0];
                // The tab's "_newText" is expected to read "1", one reward ready after the single
                // chest claim.
                Assert.Equal("1", GuiSteps.Get<UnityEngine.UI.Text>(tab, "_newText").text);
                var item = GuiSteps.Get<List<AchievementItem>>(dialog, "_items")[0];
                Assert.Equal("ACHIEVEMENTS", GuiSteps.Get<UnityEngine.UI.Text>(dialog, "_title").text);
                Assert.Equal("CHEST OPENER", GuiSteps.Get<UnityEngine.UI.Text>(item, "_nameText").text);
                Assert.Equal("Open chests: 5", GuiSteps.Get<UnityEngine.UI.Text>(item, "_descText").text);
                // The balance is read just before the click, so the assertion after it checks a
                // gain of 5 and not an absolute amount.
                int real = game.DataCenter.PlayerModel.GetResource("real");

                item.Click();

                Assert.Equal(real + 5, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.False(game.DataCenter.Achievements.Achievements["chestOpener"].RewardReady);
                // ServerTook confirms the collect command also reached the server, not only the
                // client model.
                Assert.True(game.ServerTook("collectAchievementReward"));
            }
        }

        [Fact]
        public void TheAchievementsDialogReadsInRussian()
        {
            // No chest is claimed in this game, so the description shows a target of 1 where the
            // first test, after one chest, shows 5.
            using (var game = new StartedGame(_server, language: "ru"))
            {
                UnityEngine.Object.FindObjectOfType<ScreenLocal>().OpenAchievementsButton();
                var dialog = game.GuiManager.TryGet<AchievementsDialog>();
                var item = GuiSteps.Get<List<AchievementItem>>(dialog, "_items")[0];

                Assert.Equal("ДОСТИЖЕНИЯ", GuiSteps.Get<UnityEngine.UI.Text>(dialog, "_title").text);
                Assert.Equal("ОХОТНИК ЗА СУНДУКАМИ", GuiSteps.Get<UnityEngine.UI.Text>(item, "_nameText").text);
                Assert.Equal("Откройте сундуки: 1", GuiSteps.Get<UnityEngine.UI.Text>(item, "_descText").text);
            }
        }
    }
}
