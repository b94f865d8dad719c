/*
 * Shows the offer for the Boat rewarded-video placement in one of three blocks: a watch block
 * listing the possible prizes, a received block listing rewards waiting to be taken, and a
 * not-available block. UpdateView picks the mode from the player's pending video rewards and the
 * available placement. It reruns on the ad availability, reward and ad-closed events, which are
 * subscribed in Start and removed in OnDestroy. _mode lets each mode setter build its content only
 * when the mode changes; a repeat call in the same mode only refreshes button and throbber state.
 */
using Elravan.Gui;
using Rambo.Gui.Controllers.Elements;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Ads;
using lanvetor.rambo.prizeReward;

namespace Rambo.Gui.Controllers
{
    public class VideoOfferDialog : GuiController
    {
        [SerializeField]
        private GameObject _watchBlock;
        [SerializeField]
        private GameObject _watchedBlock;
        [SerializeField]
        private GameObject _notAvailableBlock;
        [SerializeField]
        private Text _timeSpendText;
        [SerializeField]
        private Text _watchVideoText;
        [SerializeField]
        private GameObject _x3Prefab;
        [SerializeField]
        private Button _buttonTake;
        [SerializeField]
        private Button _buttonPlay;
        [SerializeField]
        private GameObject _takeButtonThrobber;
        [SerializeField]
        private GameObject _playButtonThrobber;
        [SerializeField]
        private GameObject _notAvailableThrobber;
        [SerializeField]
        private Text _notAvailableText;
        [SerializeField]
        private GameObject _prizePrefab;
        [SerializeField]
        private GameObject _orPrefab;
        [SerializeField]
        private Transform _rewardsContainer;
        [SerializeField]
        private Transform _rewardsTakenContainer;

        /// <summary>
        /// Holds the three blocks. SetActive with a predicate shows the block it matches and hides
        /// the others.
        /// </summary>
        private GameObjectsGroup _group;

        private enum Mode
        {
            None,
            WatchVideo,
            ReceiveReward,
            NotAvailable
        }

        /// <summary>
        /// Starts as None, so the first UpdateView always fully sets up whichever mode it picks.
        /// </summary>
        private Mode _mode;

        protected override void Start()
        {
            base.Start();

            _group = new GameObjectsGroup(new []{_watchBlock, _watchedBlock, _notAvailableBlock});

            AdsManager.Instance.OnAdAvailableEven += OnAdAvailble;
            AdsManager.Instance.OnRewardEven += OnRewardAd;
            AdsManager.Instance.OnAdClosedEvent += OnAdClosed;

            UpdateView();
        }

        protected void OnDestroy()
        {
            AdsManager.Instance.OnAdAvailableEven -= OnAdAvailble;
            AdsManager.Instance.OnRewardEven -= OnRewardAd;
            AdsManager.Instance.OnAdClosedEvent -= OnAdClosed;
        }

        void OnAdAvailble(string placementType, bool isAvailble)
        {
            // Only availability changes for the Boat placement trigger a refresh.
            if (placementType == AdsManager.AdPlacements.Boat.ToString())
            {
                UpdateView();
            }
        }

        private void OnRewardAd(string obj)
        {
            if (_logic.Data.self.videoOfferRewards != null)
            {
                UpdateView();
            }
        }

        private void OnAdClosed()
        {
            _buttonPlay.interactable = true;
            UpdateView();
        }

        public void UpdateView()
        {
            // Показываем окно резултаат, если есть награда от просмотра
            bool isVideoRewardPresent = _logic.Data.self.videoOfferRewards != null;

            // Rewards are preprocessed whenever a placement exists, even when pending rewards end
            // up deciding the mode.
            var contentOption = AdsManager.Instance.getAvailablePlacement(AdsManager.AdPlacements.Boat);
            bool isContentOptionAvailable = (contentOption != null);
            if(isContentOptionAvailable)
                AdsManager.Instance.TryPreprocessRewards(contentOption.id);

            // Pending rewards take priority over offering a new video.
            if (isVideoRewardPresent)
            {
                SetModeReciveReward();
            }
            else
            {
                if (!isContentOptionAvailable)
                {
                    SetModeNotAvaliable();
                }
                else
                {
                    SetModeWatch(contentOption);
                }
            }
        }

        /// <summary>
        /// On first entry only the throbber shows; a second call while still unavailable swaps it
        /// for the not-available text. For example, if Start finds no placement the throbber shows,
        /// and the next Boat availability event that still finds none shows the text.
        /// </summary>
        void SetModeNotAvaliable()
        {
            if (_mode == Mode.NotAvailable)
            {
                _notAvailableThrobber.SetActive(false);
                _notAvailableText.gameObject.SetActive(true);
                return;
            }

            _mode = Mode.NotAvailable;
            _timeSpendText.gameObject.SetActive(false);
            _notAvailableText.gameObject.SetActive(false);
            _notAvailableThrobber.SetActive(true);
            
            _group.SetActive(go => go == _notAvailableBlock);
        }
        
        /// <summary>
        /// Rebuilds the rewards list from the player's pending video rewards and re-enables the
        /// take button that OnTake disabled.
        /// </summary>
        void SetModeReciveReward()
        {
            if (_mode == Mode.ReceiveReward)
            {
                return;
            }
            _mode = Mode.ReceiveReward;

            _group.SetActive(go => go == _watchedBlock);
            _timeSpendText.gameObject.SetActive(true);
            _rewardsTakenContainer.RemoveAllChildren();

            foreach (var videoOfferRevard in _logic.Data.self.videoOfferRewards)
            {
                var rewardElement = _prizePrefab.InstantiateInParent<VideoOfferReward>(_rewardsTakenContainer);
                rewardElement.Init(videoOfferRevard, _logic);
            }

            _buttonTake.interactable = true;
            _takeButtonThrobber.SetActive(false);
        }
        
        void SetModeWatch(AdContentOptionDef adContentOption)
        {
            if (_mode == Mode.WatchVideo)
            {
                bool isReady = AdsManager.Instance.IsAdAvailable(AdsManager.AdPlacements.Boat);
                _buttonPlay.interactable = isReady;
                _playButtonThrobber.SetActive(!isReady);
                return;
            }

            // Set before the prize pack lookup, so later calls in this mode skip the row building
            // below and only refresh the play button.
            _mode = Mode.WatchVideo;

            _group.SetActive(go => go == _watchBlock);
            _timeSpendText.gameObject.SetActive(false);
            _rewardsContainer.RemoveAllChildren();

            var prizePack = adContentOption == null ? null : AdsManager.Instance.GetPrizePack(adContentOption.id);

            if (prizePack == null)
                return;

            // Rows depend on pack size. One prize shows the first prize. Two add an or-separator
            // and a random prize from the pack. Three or more also add a second separator and the
            // x3 image: prize, or, random, or, x3.
            if (prizePack.prizes.Length > 0)
            {
                var prizeReward = _prizePrefab.InstantiateInParent<VideoOfferReward>(_rewardsContainer);
                prizeReward.Init(prizePack.prizes[0].reward, _logic);
                if (prizePack.prizes.Length > 1)
                {
                    var prizeOrImage = _orPrefab.InstantiateInParent(_rewardsContainer);

                    var randomPrizeReward = _prizePrefab.InstantiateInParent<VideoOfferReward>(_rewardsContainer);
                    randomPrizeReward.Init(AdsManager.Instance.GetRandomPrizeFromPack(1, adContentOption.id).reward, _logic);
                }

                if (prizePack.prizes.Length > 2)
                {
                    var prizeOrImage = _orPrefab.InstantiateInParent(_rewardsContainer);
                    var prizeX3Image = _x3Prefab.InstantiateInParent(_rewardsContainer);
                }
            }

            bool isAdAvailable = AdsManager.Instance.IsAdAvailable(AdsManager.AdPlacements.Boat);
            _buttonPlay.interactable = isAdAvailable;
            _playButtonThrobber.SetActive(!isAdAvailable);
        }

        /// <summary>
        /// The button stays disabled until OnAdClosed re-enables it.
        /// </summary>
        public void OnPlay()
        {
            _buttonPlay.interactable = false;
            AdsManager.Instance.ShowVideoAd(AdsManager.AdPlacements.Boat);
        }

        /// <summary>
        /// Keeps the take button disabled until the reward mode is next entered from another mode,
        /// claims the reward, and refreshes so the view can move to another mode.
        /// </summary>
        public void OnTake()
        {
            _buttonTake.interactable = false;
            AdsManager.Instance.ClaimReward();
            _watchVideoText.text = Locale.TryGet("video_offer_watch_another_title");

            UpdateView();
        }
    }
}
