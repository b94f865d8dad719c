using System.Linq;
using System.Reflection;
using Elravan.Locale;
using Player;
using Rambo.Auth;
using Rambo.Gui.Controllers;
using Rambo.Tests.Models;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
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
        private readonly ServerFixture _server;

        public TutorialTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ANewPlayersTutorialRunsStageByStageToItsEnd()
        {
            using (var game = new StartedGame(_server, inTutorial: true))
            {
                var tutorial = game.DataCenter.Tutorial;
                for (int stage = 1; stage <= 10; stage++)
                {
                    Assert.Equal("stage" + stage, game.Logic.Data.self.tutorialStage);
                    Assert.True(tutorial.IsTutorActive);
                    // The lock-down message of the NPC, over buttons that do not take clicks.
                    Assert.Equal(("tutorial_stage" + stage + "_talk").TryGet(), MessageShown());
                    Assert.All(Object.FindObjectsOfType<SpecialButton>(), button => Assert.False(button.enabled));
                    Assert.NotEmpty(Object.FindObjectsOfType<SpecialButton>());

                    Tap(game);
                    Assert.Equal(("tutorial_stage" + stage + "_hint").TryGet(), MessageShown());
                    Tap(game);
                }

                Assert.Null(game.Logic.Data.self.tutorialStage);
                Assert.False(tutorial.IsTutorActive);
                Assert.Null(MessageShown());
                game.Sync();
                Assert.Equal(10, _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands.Count(c => c == "skipTutorStage"));
            }
        }

        [Fact]
        public void AStageMarkedSkipOnReloadIsSkippedWhenTheGameStartsAgain()
        {
            using (var game = new StartedGame(_server, inTutorial: true))
            {
                Tap(game);
                Tap(game);
                Assert.Equal("stage2", game.Logic.Data.self.tutorialStage);
                game.Sync();

                new AuthChangedReloader().ReloadApp();
                EngineLoop.RunFrame();
                Assert.StartsWith(Program.BaseShown, Program.Play(System.TimeSpan.FromSeconds(60)));

                Assert.Equal("stage3", game.Logic.Data.self.tutorialStage);
                Assert.Equal("tutorial_stage3_talk".TryGet(), MessageShown());
            }
        }

        [Fact]
        public void AHeadquartersLevelWithAHeroPlaceStartsTheDefendersHint()
        {
            using (var game = new StartedGame(_server))
            {
                var headquarters = game.Item("headquarters");
                headquarters.Upgrade(false, false);
                headquarters.SpeedUp();

                Assert.Equal("defenders0", game.Logic.Data.self.tutorialStage);
                Assert.Equal("tutorial_defenders0_hint".TryGet(), MessageShown());
                Tap(game);
                Assert.Null(game.Logic.Data.self.tutorialStage);
                game.Sync();
                Assert.Contains("skipTutorStage", _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands);
            }
        }

        /// <summary>A touch held over one frame and let go.</summary>
        private static void Tap(StartedGame game)
        {
            game.RunFrames(1);
            EngineLoop.SetMouseButton(0, true);
            game.RunFrames(1);
            EngineLoop.SetMouseButton(0, false);
            game.RunFrames(2);
        }

        /// <summary>The text of the tutorial dialog's message while it shows, or null.</summary>
        private static string MessageShown()
        {
            var dialog = Object.FindObjectOfType<TutorialDialog>();
            if (dialog == null || !Field<GameObject>(dialog, "_shortMessage").activeSelf)
            {
                return null;
            }
            return Field<Text>(dialog, "_shortMessageText").text;
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
