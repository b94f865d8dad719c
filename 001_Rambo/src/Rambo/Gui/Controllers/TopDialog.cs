/*
 * Runs the leaderboard dialog. Its tabs show a player rating list (world or regional top, or
 * friends), a tournament view and a clan rating list. The static entry points open it through
 * GuiManager and call Init with a tab index. Init subscribes to social login and friends-loaded
 * events, and Dispose removes those handlers and any pending top-list handlers. The
 * EventHandler-marked tab methods swap the visible content through ShowContent and reset the
 * shared widgets through SetupView. Global and regional tops are requested from
 * _playerInfoManager, and one-shot handlers drop results that arrive after the user has switched
 * away.
 */
using Rambo.Social;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Social;
using Elravan.Common;
using Rambo.Utils.GuiEffect;
using Rambo.SharedLogic;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.TopDialogElements;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Gui;

namespace Rambo.Gui.Controllers
{
    public class TopDialog : GuiController
    {
        [SerializeField]
        private FacebookButton _facebookButtonMain;
        [SerializeField]
        private Button _facebookButtonSmall;
        [SerializeField]
        private Button _socialButtonSmall;
        [SerializeField] 
        private RatingList _ratingBlock;

        [SerializeField]
        private DialogTabsManager _tabsManager;

        [SerializeField] 
        private Text _label;

        [SerializeField]
        private Text _facebookText;

        [SerializeField]
        private Text _inviteToGetRewardsText;

        [SerializeField]
        public Sprite _gameServiceIcon;
        [SerializeField]
        public Sprite _gameCenterIcon;

        [SerializeField]
        public TopButton _globalTop;

        [SerializeField]
        public TopButton _regionalTop;

        [SerializeField]
        private TopDialogTournament _tournament;

        [SerializeField]
        private GameObject _inviteFriendsBlock;

        [SerializeField]
        private ClansRatingList _clansRatingBlock;

        private SocialPlatform _curPlatform;

        /// <summary>
        /// Null when the top tab is not active; true for the regional list and false for the global
        /// one. The load handlers compare against it to throw away late results.
        /// </summary>
        private bool? _regionalTopSelected;

        /// <summary>
        /// Tab indices passed to Init. Init's default of 0 opens the first tab, and _clansTopIndex
        /// is the value ShowClansTop passes.
        /// </summary>
        private const int _topTabIndex = 1;
        private const int _friendsTabIndex = 2;
        private const int _clansTopIndex = 3;

        /// <summary>
        /// The three switchable content roots. ShowContent activates exactly one of them.
        /// </summary>
        private GameObject[] _contents;

        public static void Show(DataCenter dataCenter, GuiManager guiManager)
        {
            // The dialog opens only when CheckTournamentEnd calls back, so the tournament state is
            // up to date before the dialog reads it.
            dataCenter.Tournament.CheckTournamentEnd(() =>
            {
                var dialog = guiManager.Show<TopDialog>(DisplayMode.PortalLayer, true);
                dialog.Init();
            });
        }

        public static void TryShowTournamentDialogAtStart(DataCenter dataCenter, GuiManager guiManager)
        {
            // Never shown while a tutorial is active.
            if (dataCenter.Tutorial != null && dataCenter.Tutorial.IsTutorActive)
                return;

            dataCenter.Tournament.CheckTournamentEnd(() =>
            {
                // Opens on tab 0, and only when the refreshed tournament state is Ended.
                if (dataCenter.Tournament.State == TournamentModel.TournamentState.Ended)
                {
                    var dialog = guiManager.Show<TopDialog>(DisplayMode.PortalLayer, true);
                    dialog.Init(0);
                }
            });

        }

        public static void ShowClansTop(GuiManager guiManager)
        {
            var dialog = guiManager.Show<TopDialog>(DisplayMode.PortalLayer, true);
            dialog.Init(_clansTopIndex);
        }

        private void Init(int tabToShow = 0)
        {
            // Built first so that _contents is ready before any tab handler calls ShowContent.
            _contents = new[] { _ratingBlock.gameObject, _tournament.gameObject, _clansRatingBlock.gameObject };

            _tournament.Init(_dataCenter, _logic, _guiManager, _playerInfoManager);

            _curPlatform = SocialManager.CurSocialPlatform();

            // The Google Play Game Services icon is used on that platform; every other platform
            // gets the Game Center icon.
            _socialButtonSmall.image.sprite = _curPlatform == SocialPlatform.GooglePlayGameServices ? _gameServiceIcon : _gameCenterIcon;

            _facebookButtonMain.InitInvite(_logic, new Social.SocialButtonClickHandlers.FacebookInviteHandler(_logic, _guiManager, null));

            // Both login and logout go to the same refresh handler. Dispose removes it again.
            SocialManager.Instance.LoggedIn += OnLoginStateChanged;
            SocialManager.Instance.LoggedOut += OnLoginStateChanged;

            _playerInfoManager.FriendsLoaded += OnFriendsLoaded;

            _inviteToGetRewardsText.text = Locale.TryGet("top_invite_to_get_rewards", Locale.TryGet("application_name"));

            string playerRegion = _logic.Data.self.player.region;
            // The region value "ZZ" is shown as "N/A" on the regional button.
            if (playerRegion == "ZZ")
                playerRegion = "N/A";

            _regionalTop.SetText(Locale.TryGet("top_regional_button", playerRegion));

            InitSocialButtons();

            // Run last, after the widgets and subscriptions it may rely on are ready.
            _tabsManager.Init(tabToShow);
        }

        public override void Dispose()
        {
            base.Dispose();

            _clansRatingBlock.Dispose();
            _ratingBlock.Dispose ();
            _facebookButtonMain.Dispose();
            _tournament.Dispose();

            SocialManager.Instance.LoggedIn -= OnLoginStateChanged;
            SocialManager.Instance.LoggedOut -= OnLoginStateChanged;

            _playerInfoManager.FriendsLoaded -= OnFriendsLoaded;
            // Also removed here in case a top request is still pending when the dialog goes away.
            _playerInfoManager.GlobalTopLoaded -= OnGlobalTopLoaded;
            _playerInfoManager.RegionalTopLoaded -= OnRegionalTopLoaded;
        }

        public void OnHelpButton()
        {
            Debug.Log("Help!");
        }

        public void OnFacebookButton()
        {
            // Logs in to Facebook if needed; otherwise opens the Facebook friend invite.
            if (!SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
            {
                ConnectSocialPlatform(SocialPlatform.Facebook);
            }
            else
            {
                SocialManager.Instance.InviteFriends(SocialPlatform.Facebook);
            }
        }

        public void OnSocialButton()
        {
            var handler = new Social.SocialButtonClickHandlers.SimpleLoginHandler(_guiManager, _curPlatform);
            handler.Handle();
        }

        public void OnFacebookSmallButton()
        {
            var handler = new Social.SocialButtonClickHandlers.SimpleLoginHandler(_guiManager, SocialPlatform.Facebook);
            handler.Handle();
        }

        public void OnSocialSmallButton()
        {
            var handler = new Social.SocialButtonClickHandlers.SimpleLoginHandler(_guiManager, _curPlatform);
            handler.Handle();
        }

        public void OnTopSwitch(bool regional)
        {
            // Deselects the opposite button: the global one when switching to regional, and the
            // other way round.
            var button = regional ? _globalTop : _regionalTop;

            button.Selected = false;

            // The flag is set before the request goes out, so a late response for the other list
            // is ignored.
            _regionalTopSelected = regional;

            SetupView(true, true);

            if (regional)
            {
                // Removing the handler before adding it keeps exactly one subscription, however
                // often the switch is pressed. The handler also removes itself when it fires.
                _playerInfoManager.RegionalTopLoaded -= OnRegionalTopLoaded;
                _playerInfoManager.RegionalTopLoaded += OnRegionalTopLoaded;
                _playerInfoManager.GetRegionalTop();
            }
            else
            {
                _playerInfoManager.GlobalTopLoaded -= OnGlobalTopLoaded;
                _playerInfoManager.GlobalTopLoaded += OnGlobalTopLoaded;
                _playerInfoManager.GetGlobalTop();
            }
        }

        private void ConnectSocialPlatform(SocialPlatform platform)
        {
            if (!SocialManager.Instance.IsLoggedIn(platform))
            {
                SocialManager.Instance.Login(platform, true);
            }
        }

        private void InitSocialButtons()
        {
            // The small buttons are grayed while their platform is logged out and reset once it is
            // logged in.
            if (!SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
            {
                GuiEffect.GrayEffect(_facebookButtonSmall.gameObject);
            }
            else
            {
                GuiEffect.Reset(_facebookButtonSmall.gameObject);
            }

            if (!SocialManager.Instance.IsLoggedIn(_curPlatform))
            {
                GuiEffect.GrayEffect(_socialButtonSmall.gameObject);
            }
            else
            {
                 GuiEffect.Reset(_socialButtonSmall.gameObject);
            }
        }

        private void OnFriendsLoaded()
        {
            // Friend results are applied only while the friends tab is the selected one.
            if (_tabsManager.SelectedTab != _friendsTabIndex)
                return;

            InitFriendsTab();
        }

        private void OnLoginStateChanged(SocialPlatform platform)
        {
            InitSocialButtons();
            // Re-running the tabs at the current selection rebuilds the visible tab with the new
            // login state.
            _tabsManager.Init(_tabsManager.SelectedTab);
        }

        private void ShowContent(GameObject target)
        {
            foreach (var content in _contents)
            {
                content.SetActive(content == target);
            }
        }

        [EventHandler]
        void OnTournamentClicked()
        {
            // Leaving the top tab clears the flag, so any pending global or regional result is
            // discarded.
            _regionalTopSelected = null;

            // Runs before ShowContent, because SetupView turns the rating block back on and
            // ShowContent then hides it.
            SetupView(false, false);

            ShowContent(_tournament.gameObject);

            _tournament.Show();

            _label.text = Locale.TryGet("top_tournament_label");
        }

        [EventHandler]
        void OnTopClicked()
        {
            _globalTop.Selected = true;
            // Entering the top tab always starts on the global list.
            OnTopSwitch(false);

            ShowContent(_ratingBlock.gameObject);
            _label.text = Locale.TryGet(_regionalTopSelected == true ? "top_region_label" : "top_world_label");
        }
        
        [EventHandler]
        void OnFriendsClicked()
        {
            _regionalTopSelected = null;

            ShowContent(_ratingBlock.gameObject);
            InitFriendsTab();
            _label.text = Locale.TryGet("top_friends_label");
        }


        [EventHandler]
        void OnClansClicked()
        {
            _regionalTopSelected = null;

            SetupView(false, false);

            ShowContent(_clansRatingBlock.gameObject);
            _clansRatingBlock.Init(_logic.Data.self.clanId, _logic.Data.self.player.region,
                _logic.Defs.clan, top: null, showRatingChanges: true, dataCenter: _dataCenter, guiManager: _guiManager);

            _label.text = Locale.TryGet("top_clans_label");
        }

        private void InitFriendsTab()
        {
            bool isUserLoggedIn =
                SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook) ||
                SocialManager.Instance.IsLoggedIn(SocialPlatform.GooglePlayGameServices) ||
                SocialManager.Instance.IsLoggedIn(SocialPlatform.AppleGameCenter);

            SetupView(isUserLoggedIn, false);

            var friendsTop = _playerInfoManager.GetFriendsTop();
            // Connected but with no friend list yet: the rating block is swapped for the invite
            // block, and the Facebook prompt is hidden. OnFriendsLoaded runs this again when the
            // data arrives.
            if ((isUserLoggedIn) && (friendsTop == null))
            {
                _ratingBlock.gameObject.SetActive(false);
                _inviteFriendsBlock.SetActive(true);
                _facebookButtonMain.gameObject.SetActive(false);
                _facebookText.gameObject.SetActive(false);
            }
            else
            {
                // Also reached when not connected, in which case friendsTop may be null.
                _ratingBlock.InitRatingList(friendsTop, false);
            }
        }

        public void GoToInvites()
        {
            // This dialog closes first; when the invite dialog goes back, a new TopDialog opens on
            // the friends tab.
            Close();

            var inviteDialog = _guiManager.Show<InviteRewardsDialog>(DisplayMode.SemiPortalLayer, true);
            inviteDialog.Init();
            inviteDialog.OnBack += () =>
            {
                _guiManager.Show<TopDialog>(DisplayMode.PortalLayer, true).Init(_friendsTabIndex);
            };
        }

        /// <summary>
        /// Resets the shared widgets for a tab. The rating block is shown and the invite block
        /// hidden. The Facebook button and text appear only when connected and outside the top tab,
        /// and the global/regional toggles only on the top tab.
        /// </summary>
        private void SetupView(bool connected, bool topTab)
        {
            _ratingBlock.gameObject.SetActive(true);
            _inviteFriendsBlock.SetActive(false);
            _ratingBlock.Init(_logic, _guiManager, _dataCenter, _curPlatform);
            _ratingBlock.SetConnected(connected);
            _facebookButtonMain.gameObject.SetActive(connected && !topTab);
            _facebookText.gameObject.SetActive(connected && !topTab);
            _globalTop.gameObject.SetActive(topTab);
            _regionalTop.gameObject.SetActive(topTab);
            InitFacebookStatus();
        }

        public override void Close()
        {
            // The rating list's frame elements are disposed before the base Close runs.
            _ratingBlock.DisposeFrameElements();
            base.Close();
        }

        private void OnGlobalTopLoaded(System.Collections.Generic.List<PlayerGameData> globalTop)
        {
            // One-shot: the handler removes itself first, then discards the list if the top tab is
            // no longer selected or regional is chosen.
            _playerInfoManager.GlobalTopLoaded -= OnGlobalTopLoaded;

            if ((_tabsManager.SelectedTab != _topTabIndex) || (_regionalTopSelected == true) || (_ratingBlock == null))
            {
                return;
            }

            _ratingBlock.InitRatingList(globalTop, true);
        }

        private void OnRegionalTopLoaded(System.Collections.Generic.List<PlayerGameData> regionalTop)
        {
            _playerInfoManager.RegionalTopLoaded -= OnRegionalTopLoaded;

            // Same rule for the regional list, which is dropped when the global list is selected.
            // When the flag is null, the tab check is the only one that can stop it.
            if ((_tabsManager.SelectedTab != _topTabIndex) || (_regionalTopSelected == false) || (_ratingBlock == null))
            {
                return;
            }

            _ratingBlock.InitRatingList(regionalTop, true);
        }

        private void InitFacebookStatus()
        {
            // The Facebook prompt text asks the player to invite friends when logged in, and to
            // connect otherwise.
            _facebookText.text = Locale.TryGet(SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook) ? "invite_facebook_reason" : "connect_facebook_reason");
        }
    }
}
