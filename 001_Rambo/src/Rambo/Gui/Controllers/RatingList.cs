/*
 * Drives a leaderboard panel: it sets up social-platform and Facebook widgets and fills a
 * vertically scrolling carousel with ranked players. The class acts as the carousel's item
 * factory, so the carousel calls Create for each frame it needs. Each frame is set up with the
 * logic, GUI manager and rating-change flag captured here. Init must run first, because it
 * allocates _frames and stores the references that Create hands to every frame. SetConnected
 * switches between the connected and disconnected views.
 */
using System.Collections.Generic;
using Assets.Rambo.Gui.Controllers;
using Assets.Scripts.Rambo.Social;
using Elravan.Locale;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Social;
using Rambo.Social.SocialButtonClickHandlers;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class RatingList : MonoBehaviour, System.IDisposable, ICarouselFactory<TopPlayerGameData> {

        [SerializeField]
        private TopPlayerFrame _playerFramePrefab;

        [SerializeField]
        public RectTransform _connectedBlock;

        [SerializeField]
        public RectTransform _disconnectedBlock;

        [SerializeField]
        public RectTransform _friendsContent;

        [SerializeField]
        public Sprite _gameServiceIcon;

        [SerializeField]
        public Sprite _gameCenterIcon;

        [SerializeField]
        public FacebookButton _facebookButton;

        [SerializeField]
        public Button _socialButton;

        [SerializeField]
        public Image _socialButtonIcon;

        [SerializeField]
        public Text _disconnectedFacebookText;

        [SerializeField]
        public Text _disconnectedSocialText;

        [SerializeField]
        private CarouselVerticalScroller _scroller;

        private Elravan.Social.SocialPlatform _curPlatform;

        private Rambo.SharedLogic.ISharedLogic _sharedLogic;

        private Rambo.Gui.GuiManager _guiManager;

        /// <summary>
        /// Read by Create, so InitRatingList sets it before building the carousel.
        /// </summary>
        private bool _showRatingChanges;

        /// <summary>
        /// Every frame ever created, kept so DisposeFrameElements can dispose them all.
        /// </summary>
        private List<TopPlayerFrame> _frames;

        private Carousel<TopPlayerGameData> _carousel;

        /// <summary>
        /// Called by the carousel; instantiates a frame under the scroller content and records it
        /// in _frames.
        /// </summary>
        public ICarouselItem<TopPlayerGameData> Create()
        {
            var topPlayerFrame = _playerFramePrefab.gameObject.InstantiateInParent<TopPlayerFrame>(_scroller.Content);
            topPlayerFrame.InitEnvironment(_sharedLogic, _guiManager, _showRatingChanges);
            _frames.Add(topPlayerFrame);
            return topPlayerFrame;
        }

        public void Init(SharedLogic.ISharedLogic logic, GuiManager guiManager, DataCenter dataCenter, Elravan.Social.SocialPlatform platform)
        {
            _frames = new List<TopPlayerFrame>();
            _sharedLogic = logic;
            _guiManager = guiManager;
            _curPlatform = platform;

            // Google gets the game-service icon at its native size, and every other platform gets
            // the Game Center icon at its current size.
            _socialButtonIcon.sprite = _curPlatform == Elravan.Social.SocialPlatform.Google ? _gameServiceIcon : _gameCenterIcon;
            if (_curPlatform == Elravan.Social.SocialPlatform.Google) {
                _socialButtonIcon.SetNativeSize();
            }
            _facebookButton.InitInvite(logic, new FacebookInviteHandler(_sharedLogic, _guiManager));
            _disconnectedFacebookText.text = Locale.TryGet("connect_facebook_reason");
            _disconnectedSocialText.text = Locale.TryGet(_curPlatform == Elravan.Social.SocialPlatform.Google ? "connect_game_service_reason" : "connect_game_center_reason");

            _scroller.Clear();
        }

        /// <summary>
        /// Disposes only the Facebook button; frames are released separately through
        /// DisposeFrameElements.
        /// </summary>
        public void Dispose()
        {
            _facebookButton.Dispose();
        }

        public void DisposeFrameElements()
        {
            foreach (var frame in _frames) {
                frame.Dispose();
            }
        }

        /// <summary>
        /// A null list leaves the current contents untouched. Otherwise the scroller is cleared and
        /// a new carousel is built, with 1-based ranks following list order, so index 0 becomes
        /// rank 1.
        /// </summary>
        public void InitRatingList(List<PlayerGameData> ratingData, bool showRatingChanges)
        {
            if (ratingData == null)
                return;

            _scroller.Clear();

            var topUsersData = new List<TopPlayerGameData>();

            for (int i = 0; i < ratingData.Count; i++) {
                topUsersData.Add(new TopPlayerGameData(ratingData[i], i + 1));
            }

            _showRatingChanges = showRatingChanges;
            _carousel = new Carousel<TopPlayerGameData>(_scroller, this);
            _carousel.Init(topUsersData);
        }

        /// <summary>
        /// Exactly one of the two blocks is visible.
        /// </summary>
        public void SetConnected(bool connected)
        {
            _connectedBlock.gameObject.SetActive(connected);
            _disconnectedBlock.gameObject.SetActive(!connected);
        }
    }
}
