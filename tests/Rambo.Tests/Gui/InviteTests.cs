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
        private readonly ServerFixture _server;

        public InviteTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheTaskListTakesTheRegisterRewardAndThenAFriendsLevelReward()
        {
            using (var game = ModelsGame.Start(_server, state => state["self"]["invites"]["users"] = JsonNode.Parse("{\"friend\": 1}")))
            {
                var main = game.GuiManager.TryGet<ScreenMain>();
                main.OnTasksButtonClick();
                var rewards = GuiSteps.Get<InviteRewardsMediator>(main.TaskList, "_inviteRewards");
                var real = game.DataCenter.PlayerModel.GetResource("real");
                Assert.Equal(2, rewards.GetCount());

                rewards.ClaimReward();
                Assert.Equal(new[] { 0 }, game.Logic.Data.self.invites.claimedRewards);
                rewards.ClaimReward();
                game.Sync();

                Assert.Equal(2, game.Logic.Data.self.invites.users["friend"]);
                Assert.Equal(real + 10, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.Equal(0, rewards.GetCount());
                var commands = GuiSteps.ServerCommands(game);
                Assert.Equal(new[] { "claimRegisterReward", "claimLevelReward", "openChest" }, commands.Where(c => c.StartsWith("claim") || c == "openChest"));
            }
        }

        [Fact]
        public void AnInvitedFriendsSignUpGivesTheRewardInTheTopDialogsFriendsTab()
        {
            using (var game = ModelsGame.Start(_server, state => state["self"]["invites"]["sent"] = JsonNode.Parse("{\"fbFriend\": \"request1\"}")))
            {
                // The friend signs up on another device and links the Facebook id the invite went to.
                string friendId;
                _server.OpenSession(out friendId);
                var link = new System.Collections.Generic.Dictionary<string, string> { { "userId", friendId }, { "authKey", _server.Host.GetPlayer(friendId).AuthKey }, { "code", "FB" }, { "socialId", "fbFriend" } };
                using (var http = new System.Net.Http.HttpClient())
                {
                    http.PostAsync(_server.Host.BaseUrl + "/createLink", new System.Net.Http.FormUrlEncodedContent(link)).Result.EnsureSuccessStatusCode();
                }
                game.RunUntil(() => { game.Sync(); return game.Logic.Data.self.invites.users.ContainsKey(friendId); });

                TopDialog.Show(game.DataCenter, game.GuiManager);
                var top = game.GuiManager.TryGet<TopDialog>();
                GuiSteps.Click(top, "OnFriendsClicked");
                top.GoToInvites();
                var rewards = game.GuiManager.TryGet<InviteRewardsDialog>();
                Assert.Equal("1/10", GuiSteps.Get<UnityEngine.UI.Text>(rewards, "_counter").text);
                var real = game.DataCenter.PlayerModel.GetResource("real");
                GuiSteps.Get<UnityEngine.Transform>(rewards, "_scrollRoot").GetComponentsInChildren<InviteRewardItem>()[0].ClaimClicked();

                Assert.Equal(real + 10, game.DataCenter.PlayerModel.GetResource("real"));
                Assert.True(game.ServerTook("claimRegisterReward"));
            }
        }

        [Fact]
        public void TheFriendListTakesAFriendsLevelRewardChest()
        {
            SocialManager.Instance.Uninit();
            _server.Host.ShapeNewPlayer = state => state["self"]["invites"]["users"] = JsonNode.Parse("{\"friend\": 1}");
            try
            {
                using (var game = new StartedGame(_server))
                {
                    var main = game.GuiManager.TryGet<ScreenMain>();
                    main.OnTasksButtonClick();
                    GuiSteps.Get<InviteRewardsMediator>(main.TaskList, "_inviteRewards").ShowRewardsInfo();
                    var info = game.GuiManager.TryGet<InviteInfoDialog>();
                    GuiSteps.Get<FacebookButton>(info, "_button").onClick.Invoke();
                    info.FriendsClicked();
                    var list = game.GuiManager.TryGet<InviteListDialog>();
                    var friend = GuiSteps.Get<UnityEngine.Transform>(list, "_scrollContentRoot").GetComponentInChildren<InvitedFriendItem>();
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

        [Fact]
        public void FriendsPickedFromTheInviteScreenAreInvited()
        {
            SocialManager.Instance.Uninit();
            FB.Friends.AddRange(new[] { "fb1", "fb2" });
            try
            {
                using (var game = new StartedGame(_server))
                {
                    var main = game.GuiManager.TryGet<ScreenMain>();
                    main.OnTasksButtonClick();
                    GuiSteps.Get<InviteRewardsMediator>(main.TaskList, "_inviteRewards").ShowRewardsInfo();
                    var invite = GuiSteps.Get<FacebookButton>(game.GuiManager.TryGet<InviteInfoDialog>(), "_button");
                    invite.onClick.Invoke();
                    Assert.True(SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook));
                    invite.onClick.Invoke();
                    game.Sync();

                    var sent = (JsonObject)_server.Host.GetPlayer(game.Logic.Data.self.userId).State["self"]["invites"]["sent"];
                    Assert.Equal(new[] { "fb1", "fb2" }, sent.Select(friend => friend.Key));
                }
            }
            finally
            {
                FB.Friends.Clear();
                UnityEngine.PlayerPrefs.DeleteKey("invitedFriends");
                SocialManager.Instance.Logout(SocialPlatform.Facebook);
                SocialManager.Instance.Uninit();
            }
        }
    }
}
