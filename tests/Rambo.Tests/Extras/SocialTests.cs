using System.Linq;
using System.Reflection;
using Elravan.Social;
using Player;
using Rambo.Auth;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Extras
{
    /// <summary>
    /// Facebook sign-in from the options dialog, as the auth manager links the account and the
    /// Facebook reward is applied.
    /// </summary>
    [Collection("Server")]
    public class SocialTests
    {
        private readonly ServerFixture _server;

        public SocialTests(ServerFixture server)
        {
            _server = server;
            // Games started by other tests left their handlers on the social manager; a reload drops them.
            SocialManager.Instance.Uninit();
        }

        [Fact]
        public void FacebookLoginFromTheOptionsLinksTheAccount()
        {
            using (var game = new StartedGame(_server))
            {
                try
                {
                    var userId = game.Logic.Data.self.userId;
                    LogInFromOptions();

                    var links = _server.Host.GetPlayer(userId).Links;
                    game.RunUntil(() => links.ContainsKey("FB"));
                    Assert.Equal(SocialManager.Instance.GetId(SocialPlatform.Facebook), links["FB"]);
                }
                finally
                {
                    LogOut();
                }
            }
        }

        [Fact]
        public void TheFirstFacebookLoginAppliesTheFacebookReward()
        {
            using (var game = new StartedGame(_server))
            {
                try
                {
                    var player = game.Logic.Data.self.player;
                    var real = player.resources["real"];

                    LogInFromOptions();

                    Assert.True(game.Logic.Data.self.facebookRewardReceived);
                    Assert.Equal(real + game.Logic.Defs.commonVariables.facebookReward.resources["real"], player.resources["real"]);
                    game.Sync();
                    Assert.Contains("applyFacebookReward", _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands);
                }
                finally
                {
                    LogOut();
                }
            }
        }

        /// <summary>
        /// A Facebook account linked to another player, found at the start: the player chooses that
        /// progress in the choose-progress dialog and the game starts again as that player.
        /// </summary>
        [Fact]
        public void ALinkConflictShowsTheChooseProgressDialogAndTheChoiceIsApplied()
        {
            string linkedUserId;
            try
            {
                using (var first = new StartedGame(_server))
                {
                    linkedUserId = first.Logic.Data.self.userId;
                    LogInFromOptions();
                    first.RunUntil(() => _server.Host.GetPlayer(linkedUserId).Links.ContainsKey("FB"));
                }

                using (var game = new StartedGame(_server))
                {
                    Assert.NotEqual(linkedUserId, game.Logic.Data.self.userId);
                    game.RunUntil(() => Object.FindObjectOfType<ChooseProgressDialog>() != null);
                    var dialog = Object.FindObjectOfType<ChooseProgressDialog>();
                    if (Shown(dialog) != linkedUserId)
                    {
                        dialog.Switch();
                    }
                    dialog.Select();

                    EngineLoop.RunFrame();
                    Assert.StartsWith(Program.BaseShown, Program.Play(System.TimeSpan.FromSeconds(60)));
                    Assert.Equal(linkedUserId, game.Logic.Data.self.userId);
                }
            }
            finally
            {
                LogOut();
            }
        }

        /// <summary>The user id of the progress the dialog shows.</summary>
        private static string Shown(ChooseProgressDialog dialog)
        {
            var shown = (ConflictResolverPlayerData)typeof(ChooseProgressDialog).GetField("_current", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
            return shown.AuthData.UserId;
        }

        /// <summary>
        /// Signs out of Facebook and drops the social handlers of the games run here, as a reload
        /// does, so that no later game links the account again.
        /// </summary>
        private static void LogOut()
        {
            SocialManager.Instance.Logout(SocialPlatform.Facebook);
            SocialManager.Instance.Uninit();
        }

        /// <summary>The Facebook button of the options dialog, opened from the base screen, clicked.</summary>
        private static void LogInFromOptions()
        {
            Object.FindObjectOfType<ScreenLocal>().OpenOptionsButton();
            var button = Object.FindObjectOfType<OptionsDialog>().GetComponentsInChildren<FacebookButton>().Single();
            button.onClick.Invoke();
        }
    }
}
