/*
 * Drives the invite features through the GUI against the shared test server. Each test seeds the
 * player's invites state, either friends in invites.users with a stage or requests in invites.sent
 * keyed by Facebook id. It then opens a screen, claims through that screen's controller, and
 * checks both the client's logic data and the commands the server took. Per the assertions, a
 * friend's stage reads 1 once registered and 2 after the level reward. Server hooks and social
 * singletons are shared by the "Server" collection, so tests that change them undo the changes in
 * finally blocks.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Elravan.Social;
using Facebook.Unity;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Server;
using Rambo.Tests.Models;
using Rambo.Tests.Start;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>Invites: the rewards for registered friends and their levels, taken from the HUD's task list, and friends invited.</summary>
    [Collection("Server")]
    public class InviteTests
    {
        /// <summary>
        /// The fixture shared by every class in the "Server" collection. Anything set on its host
        /// carries into later tests unless it is cleared.
        /// </summary>
        private readonly ServerFixture _server;

        public InviteTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheTaskListTakesTheRegisterRewardAndThenAFriendsLevelReward()
        {
            // One friend is seeded at stage 1, so the mediator below offers two rewards: the
            // register reward and that friend's level reward.
            using (var game = ModelsGame.Start(_server, state => state["self"]["invites"]["users"] = JsonNode.Parse("{\"friend\": 1}")))
            {
                var main = game.GuiManager.TryGet<ScreenMain>();
                main.OnTasksButtonClick();
                var rewards = GuiSteps.Get<InviteRewardsMediator>(main.TaskList, "_inviteRewards");
                var real = game.DataCenter.PlayerModel.GetResource("real");
                Assert.Equal(2, rewards.GetCount());

                // The first claim is the register reward. It shows up in claimedRewards as index 0
                // before any Sync, so the client records it locally first.
                rewards.ClaimReward();
                Assert.Equal(new[] { 0 }, game.Logic.Data.self.invites.claimedRewards);
                // The second claim takes the friend's level reward. Sync then sends the queued
                // commands and merges the server's results before the checks.
                rewards.ClaimReward();
                game.Sync();

                Assert.Equal(2, game.Logic.Data.self.invites.users["friend"]);
                // The two claims together add 10 real.
                Assert.Equal(real + 10, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.Equal(0, rewards.GetCount());
                var commands = GuiSteps.ServerCommands(game);
                // The level reward reaches the server as claimLevelReward followed by openChest.
                // The filter drops unrelated startup commands so that only the order of these
                // three is compared.
                Assert.Equal(new[] { "claimRegisterReward", "claimLevelReward", "openChest" }, commands.Where(c => c.StartsWith("claim") || c == "openChest"));
            }
        }

        [Fact]
        public void AnInvitedFriendsSignUpGivesTheRewardInTheTopDialogsFriendsTab()
        {
            // Seeds a sent invite for Facebook id "fbFriend". The server matches it when some
            // account links that id.
            using (var game = ModelsGame.Start(_server, state => state["self"]["invites"]["sent"] = JsonNode.Parse("{\"fbFriend\": \"request1\"}")))
            {
                // The friend signs up on another device and links the Facebook id the invite went to.
                string friendId;
                // Opens a second server account and returns its id; that account is the friend.
                _server.OpenSession(out friendId);
                LinkFacebook(friendId, "fbFriend");
                // Keeps syncing until the server's data lists the friend in invites.users. Without
                // this wait the dialog below could open before the friend is known.
                game.RunUntil(() => { game.Sync(); return game.Logic.Data.self.invites.users.ContainsKey(friendId); });

                TopDialog.Show(game.DataCenter, game.GuiManager);
                var top = game.GuiManager.TryGet<TopDialog>();
                GuiSteps.Click(top, "OnFriendsClicked");
                top.GoToInvites();
                var rewards = game.GuiManager.TryGet<InviteRewardsDialog>();
                // The counter shows the one registered friend against the dialog's total.
                Assert.Equal("1/10", GuiSteps.Get<UnityEngine.UI.Text>(rewards, "_counter").text);
                var real = game.DataCenter.PlayerModel.GetResource("real");
                // Claims through the first reward row, as a tap on its button would.
                GuiSteps.Get<UnityEngine.Transform>(rewards, "_scrollRoot").GetComponentsInChildren<InviteRewardItem>()[0].ClaimClicked();

                Assert.Equal(real + 10, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.True(game.ServerTook("claimRegisterReward"));
            }
        }

        /// <summary>
        /// A friend who signed up through the player's invite reaches invites.rewardLevel (5, 1000
        /// experience) with a sawmill's building on another device: at the player's next start the
        /// task list takes the friend's register and level rewards.
        /// </summary>
        [Fact]
        public void AFriendReachingTheRewardLevelBringsTheLevelRewardToTheTaskList()
        {
            string inviterId, friendId;
            // Starts from a clean server, so the inviter and friend created below are the only
            // players involved.
            _server.Reset();
            // Every player created while this hook is set gets the sent invite. The finally clears
            // it right after the inviter's session opens, so the friend's account does not get the
            // invite too.
            _server.Host.ShapeNewPlayer = state => state["self"]["invites"]["sent"] = JsonNode.Parse("{\"fbLevelFriend\": \"request1\"}");
            try
            {
                _server.OpenSession(out inviterId);
            }
            finally
            {
                _server.Host.ShapeNewPlayer = null;
            }
            // The friend's own game starts with a sawmill being built. Speeding that up is what
            // brings the friend to the reward level.
            using (var friend = ModelsGame.Start(_server, state => ModelsGame.AddSawmillBuilding(state, 990)))
            {
                friendId = friend.Logic.Data.self.userId;
                // Linking "fbLevelFriend" matches the inviter's sent invite, which makes this
                // account the inviter's registered friend.
                LinkFacebook(friendId, "fbLevelFriend");
                // Speeds the building up through its map menu and confirms the price. The Sync
                // after that sends the level-up to the server before the friend's game closes.
                Views.ViewSteps.PressMenuButton(friend, (UnityEngine.Component)friend.DataCenter.MapView.GetMapItemView(5), "SpeedUp");
                friend.GuiManager.TryGet<SimpleDialog>().OnOk();
                friend.Sync();
            }

            // Starts the inviter's game from the server's stored player. The stage 1 entry
            // therefore comes from the server, not from local seeding.
            using (var game = new StartedGame(_server, player: _server.Host.GetPlayer(inviterId)))
            {
                Assert.Equal(1, game.Logic.Data.self.invites.users[friendId]);
                var main = game.GuiManager.TryGet<ScreenMain>();
                main.OnTasksButtonClick();
                var rewards = GuiSteps.Get<InviteRewardsMediator>(main.TaskList, "_inviteRewards");
                Assert.Equal(2, rewards.GetCount());
                rewards.ClaimReward();
                rewards.ClaimReward();
                game.Sync();

                Assert.Equal(2, game.Logic.Data.self.invites.users[friendId]);
                Assert.Contains("claimLevelReward", GuiSteps.ServerCommands(game));
            }
        }

        [Fact]
        public void TheFriendListTakesAFriendsLevelRewardChest()
        {
            // Uninit puts the social manager back in a logged-out state. The finally logs out and
            // uninits again so later tests start the same way.
            SocialManager.Instance.Uninit();
            // Seeds the friend at stage 1 for the player that StartedGame creates on the server.
            _server.Host.ShapeNewPlayer = state => state["self"]["invites"]["users"] = JsonNode.Parse("{\"friend\": 1}");
            try
            {
                using (var game = new StartedGame(_server))
                {
                    var main = game.GuiManager.TryGet<ScreenMain>();
                    main.OnTasksButtonClick();
                    GuiSteps.Get<InviteRewardsMediator>(main.TaskList, "_inviteRewards").ShowRewardsInfo();
                    var info = game.GuiManager.TryGet<InviteInfoDialog>();
                    // Logs in through the info dialog's Facebook button before opening the list of
                    // invited friends.
                    GuiSteps.Get<FacebookButton>(info, "_button").onClick.Invoke();
                    info.FriendsClicked();
                    var list = game.GuiManager.TryGet<InviteListDialog>();
                    var friend = GuiSteps.Get<UnityEngine.Transform>(list, "_scrollContentRoot").GetComponentInChildren<InvitedFriendItem>();
                    // Tapping the friend's row claims that friend's level reward. The asserts show
                    // the stage moving to 2 and a chest being opened.
                    friend.ButtonClicked();
                    game.Sync();

                    Assert.Equal(2, game.Logic.Data.self.invites.users["friend"]);
                    Assert.Contains("openChest", GuiSteps.ServerCommands(game));
                }
            }
            finally
            {
                _server.Host.ShapeNewPlayer = null;
                SocialManager.Instance.Logout(SocialPlatform.Facebook);
                SocialManager.Instance.Uninit();
            }
        }

        /// <summary>Links the player's account to the Facebook id, as the player's client on another device does.</summary>
        private void LinkFacebook(string userId, string socialId)
        {
            // Form fields for the server's /createLink. The user id and its auth key identify the
            // account, "FB" names the platform, and socialId is the Facebook id being linked.
            var link = new System.Collections.Generic.Dictionary<string, string> { { "userId", userId }, { "authKey", _server.Host.GetPlayer(userId).AuthKey }, { "code", "FB" }, { "socialId", socialId } };
            using (var http = new System.Net.Http.HttpClient())
            {
                // Blocks on the post. EnsureSuccessStatusCode throws on a failure status, so a
                // failed link fails the test here and not later inside a wait.
                http.PostAsync(_server.Host.BaseUrl + "/createLink", new System.Net.Http.FormUrlEncodedContent(link)).Result.EnsureSuccessStatusCode();
            }
        }

        [Fact]
        public void FriendsPickedFromTheInviteScreenAreInvited()
        {
            SocialManager.Instance.Uninit();
            // Supplies the Facebook friends the invite flow picks from; they are cleared in
            // finally.
            FB.Friends.AddRange(new[] { "fb1", "fb2" });
            try
            {
                using (var game = new StartedGame(_server))
                {
                    var main = game.GuiManager.TryGet<ScreenMain>();
                    main.OnTasksButtonClick();
                    GuiSteps.Get<InviteRewardsMediator>(main.TaskList, "_inviteRewards").ShowRewardsInfo();
                    var invite = GuiSteps.Get<FacebookButton>(game.GuiManager.TryGet<InviteInfoDialog>(), "_button");
                    // The first tap logs in and the second sends the invites.
                    invite.onClick.Invoke();
                    Assert.True(SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook));
                    invite.onClick.Invoke();
                    game.Sync();

                    // Reads invites.sent from the server's stored state, so the check proves the
                    // invites reached the server and were not only kept locally.
                    var sent = (JsonObject)_server.Host.GetPlayer(game.Logic.Data.self.userId).State["self"]["invites"]["sent"];
                    Assert.Equal(new[] { "fb1", "fb2" }, sent.Select(friend => friend.Key));
                }
            }
            finally
            {
                FB.Friends.Clear();
                // Clears the stored "invitedFriends" preference so that later tests start without
                // it.
                UnityEngine.PlayerPrefs.DeleteKey("invitedFriends");
                SocialManager.Instance.Logout(SocialPlatform.Facebook);
                SocialManager.Instance.Uninit();
            }
        }
    }
}
