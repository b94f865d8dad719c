/*
 * Routes rewarded video ads from game placements to the enabled ad providers. Init builds
 * providers from the ad definitions, groups content options by placement sorted by priority, and
 * starts cooldown timers. Placement queries and shows then pick the first option whose provider
 * has an ad and whose offer the shared logic allows. Provider events come back through
 * OnAdAvailable, OnReward and OnAdClosed, which apply rewards, restart cooldowns and re-raise
 * per-placement events. Args given to a placement show are kept until its reward is applied, and a
 * random prize index is kept in player prefs until a surprise reward is claimed.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using Rambo.Statistic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using Timer = Elravan.Common.Timer;

namespace Rambo.Ads
{
    public class AdsManager
    {
        /// <summary>
        /// Created lazily on first access; Init must still be called before other members, since
        /// every dictionary and dependency starts out null.
        /// </summary>
        private static AdsManager _instance;

        public static AdsManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AdsManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Raised with a placement name and whether that placement can show an ad; false is raised
        /// only once no option of the placement is available.
        /// </summary>
        public event System.Action<string, bool> OnAdAvailableEven;
        public event System.Action<string> OnRewardEven;
        public event System.Action OnAdClosedEvent;

        public enum AdProviderType
        {
            MediaBrix,
            TestAd,
            Fyber
        }

        /// <summary>
        /// Names must match the placementType strings in the definitions, because those strings are
        /// compared with ToString and parsed back with Enum.Parse.
        /// </summary>
        public enum AdPlacements
        {
            WinWithCasualty,
            WinNoCasualty, 
            LoseWithCasualty, 
            LoseNoCasualty,
            Boat,
        }

        public enum RewardType
        {
            reinforce,
            resources,
            surprise
        }

        /// <summary>
        /// Options of one placement, sorted by ascending priority at the end of Init so the first
        /// eligible entry wins.
        /// </summary>
        private class Placement
        {
            public string Name = string.Empty;
            public List<AdContentOptionDef> options = new List<AdContentOptionDef>();
        }

        private Dictionary<string, AdProvider> _providers;
        private Dictionary<string, Placement> _plamcents;
        private Dictionary<string, AdContentOptionDef> _adContentOptions;
        private Dictionary<string, Timer> _timers;
        private DataCenter _dataCenter;
        private ISharedLogic _sharedLogic;
        private GuiManager _guiManager;

        /// <summary>
        /// Arguments of the latest placement show, handed to the shared logic when that show pays
        /// out a reward.
        /// </summary>
        private Dictionary<string, int> _lastAdArgs;

        public void Init(ISharedLogic sharedLogic, DataCenter dataCenter, GuiManager guiManager)
        {
            _sharedLogic = sharedLogic;
            _dataCenter = dataCenter;
            _guiManager = guiManager;

            _providers = new Dictionary<string, AdProvider>();
            _plamcents = new Dictionary<string, Placement>();
            _adContentOptions = new Dictionary<string, AdContentOptionDef>();
            _timers = new Dictionary<string, Timer>();

            foreach (var provider in _dataCenter.Defs.ads.providers)
            {
                // Only providers whose definition flag is true are created; options naming any
                // other provider stay in their placement but never pass the provider check.
                if (provider.Value)
                {
                    AdProvider p = CreateProvider(provider.Key);
                    p.AdAvailableEvent += OnAdAvailable;
                    p.AdClosedEvent += OnAdClosed;
                    p.RewardEvent += OnReward;
                    _providers[provider.Key] = p;
                    // Provider Init creates its ContentOptions dictionary, so it has to run before
                    // the option loop below calls AddContentOption.
                    p.Init();
                }
            }

            foreach (var option in _dataCenter.Defs.ads.adContentOptions)
            {
                if (!_plamcents.ContainsKey(option.placementType))
                {
                    _plamcents[option.placementType] = new Placement();
                }

                _plamcents[option.placementType].options.Add(option);

                if (_providers.ContainsKey(option.adProvider))
                {
                    _providers[option.adProvider].AddContentOption(option);
                }

                _adContentOptions[option.id] = option;
                // Options still cooling down from an earlier view get a timer now, so their
                // availability is announced once the wait runs out.
                StartAdWaitTimer(option);
            }

            foreach (var plasement in _plamcents)
            {
                // The comparer subtracts priorities, so lower numbers sort first: priorities 3, 1,
                // 2 become 1, 2, 3.
                plasement.Value.options.Sort((x, y) => x.priority - y.priority);
            }
        }

        /// <summary>
        /// Builds a new game object carrying the provider component for a definition key and passes
        /// in the dependency that provider uses; the last case creates a plugin object before its
        /// manager.
        /// </summary>
        private AdProvider CreateProvider(string name)
        {
            switch (name)
            {
                case "testAd":
                    GameObject go1 = new GameObject("TestAdManager");
                    TestAdManager adProvider0 = go1.AddComponent<TestAdManager>();
                    adProvider0.GuiManager = _guiManager;
                    return adProvider0;

                case "mediaBrix":
                    GameObject go2 = new GameObject("MediaBrixManager");
                    MediaBrixManager adProvider1 = go2.AddComponent<MediaBrixManager>();
                    return adProvider1;

                case "fyber":
                    GameObject go3 = new GameObject("SponsorPayPlugin");
                    go3.AddComponent<SponsorPayPluginMonoBehaviour>();
                    GameObject go4 = new GameObject("FyberManager");
                    FyberManager adProvider = go4.AddComponent<FyberManager>();
                    adProvider.SharedLogic = _sharedLogic;
                    return adProvider;
            }
            return null;
        }

        public bool IsAdAvailable(AdPlacements placement)
        {
            return getAvailablePlacement(placement) != null;
        }

        /// <summary>
        /// Returns the highest-priority option whose provider is enabled and has an ad ready and
        /// whose offer the shared logic allows now; returns null during the tutorial, before Init
        /// supplies the data center, or when nothing qualifies.
        /// </summary>
        public AdContentOptionDef getAvailablePlacement(AdPlacements placement)
        {
            if (_dataCenter == null || _dataCenter.Tutorial == null || _dataCenter.Tutorial.IsTutorActive)
            {
                return null;
            }

            var key = placement.ToString();
            if (_plamcents.ContainsKey(key))
            {
                foreach (var option in _plamcents[key].options)
                {
                    if (_providers.ContainsKey(option.adProvider) &&
                        _providers[option.adProvider].IsAdAvailable(option) &&
                        _sharedLogic.Queries.IsVideoOfferAvailable(option.id, _sharedLogic.TimeProvider.GetTime()))
                    {
                        return option;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true while the option is still cooling down, starting a timer for it if none
        /// runs; options without a spawn time are never timed.
        /// </summary>
        private bool StartAdWaitTimer(AdContentOptionDef contentOption)
        {
            if (contentOption != null && contentOption.spawnTime != null)
            {
                var waitTimeLeft = _sharedLogic.Queries.VideoAdWaitTimeLeft(contentOption.id, _sharedLogic.TimeProvider.GetTime());
                if (waitTimeLeft > 0)
                {
                    // An existing timer is kept, so repeated calls during one cooldown do not
                    // restart it.
                    if (!_timers.ContainsKey(contentOption.id) || _timers[contentOption.id] == null)
                    {
                        // The wait is treated as milliseconds plus a two-second margin so the tick
                        // lands after it ends; 30000 ms left gives 30 + 2 = 32 seconds.
                        float time = (float)(waitTimeLeft / 1000 + 2);
                        _timers[contentOption.id] = Timer.Create(time, OnAdWaitTimerTick);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else return false;
        }

        /// <summary>
        /// Every timer shares this handler, so each tick rechecks all timed options; only those
        /// whose wait has reached zero are announced and removed.
        /// </summary>
        private void OnAdWaitTimerTick()
        {
            Debug.Log("OnAdWaitTimerTick");
            List<string> list = new List<string>();
            foreach (var timer in _timers)
            {
                if (_adContentOptions.ContainsKey(timer.Key))
                {
                    var option = _adContentOptions[timer.Key];
                    if (_sharedLogic.Queries.VideoAdWaitTimeLeft(option.id, _sharedLogic.TimeProvider.GetTime()) == 0)
                    {
                        list.Add(timer.Key);
                        if (OnAdAvailableEven != null)
                        {
                            // An expired cooldown alone is not enough: the provider must also have
                            // an ad loaded before the placement is reported available.
                            if (_providers.ContainsKey(option.adProvider) && _providers[option.adProvider].IsAdAvailable(option))
                            {
                                OnAdAvailableEven(option.placementType, true);
                            }
                        }
                    }
                }
            }

            // Timers are removed after the scan because removing dictionary entries while
            // enumerating it throws.
            foreach (var key in list)
            {
                Timer timer = _timers[key];
                Timer.DestroyTimer(ref timer);
                _timers.Remove(key);
            }
        }

        public bool IsAdProviderAvailable(string provider)
        {
            return _providers.ContainsKey(provider) && _providers[provider].IsServiceAvailable;
        }

        /// <summary>
        /// Shows the first option of the placement, in priority order, that passes the same
        /// provider and offer checks as getAvailablePlacement; does nothing when none qualifies.
        /// </summary>
        public void ShowVideoAd(AdPlacements placement, Dictionary<string, int> args = null)
        {
            if (_dataCenter.Tutorial.IsTutorActive)
            {
                return;
            }

            var key = placement.ToString();
            if (_plamcents.ContainsKey(key))
            {
                foreach (var option in _plamcents[key].options)
                {
                    if (_providers.ContainsKey(option.adProvider) && _providers[option.adProvider].IsAdAvailable(option) &&
                        _sharedLogic.Queries.IsVideoOfferAvailable(option.id, _sharedLogic.TimeProvider.GetTime()))
                    {
                        
                        // A null argument set becomes an empty dictionary, so the reward command
                        // always receives a map.
                        _lastAdArgs = args;
                        if (_lastAdArgs == null)
                        {
                            _lastAdArgs = new Dictionary<string, int>();
                        }
                        _sharedLogic.Commands.StartWatchVideo(option.id);
                        _providers[option.adProvider].Show(option);
                        {
                            // mellano event
                            var videoOfferWatchBeginEvent = MellanoStats.CreateEvent<VideoOfferWatchBeginEvent>();
                            videoOfferWatchBeginEvent.ContentId = option.id;
                            videoOfferWatchBeginEvent.AdProvider = option.adProvider;
                            videoOfferWatchBeginEvent.PlacementType = option.placementType; 
                            MellanoStats.SendEvent(videoOfferWatchBeginEvent);

                            TrackingSystem.Instance.StartWachingAd(option.id, option.placementType, option.adProvider);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Shows a given provider's content option directly, skipping the tutorial, priority and
        /// offer checks, the StartWatchVideo command and the tracking events; _lastAdArgs keeps
        /// whatever the last placement show stored.
        /// </summary>
        public void ShowVideoAd(String provider, String contentOption)
        {
            if (_providers.ContainsKey(provider) && _providers[provider].ContentOptions.ContainsKey(contentOption))
            {
                _providers[provider].Show(_providers[provider].ContentOptions[contentOption]);
            }
        }

        /// <summary>
        /// Handles a provider's availability change: each listed option the shared logic currently
        /// allows sends a stats event, and a true change is forwarded as is.
        /// </summary>
        private void OnAdAvailable(List<AdContentOptionDef> placements, bool available)
        {
            foreach (var contentOption in placements)
            {
                if (_sharedLogic.Queries.IsVideoOfferAvailable(contentOption.id, _sharedLogic.TimeProvider.GetTime()))
                {

                    // mellano event

                    var videoOfferAvailibleEvent = MellanoStats.CreateEvent<VideoOfferAvailibleEvent>();
                    videoOfferAvailibleEvent.ContentId = contentOption.id;
                    videoOfferAvailibleEvent.AdProvider = contentOption.adProvider;
                    videoOfferAvailibleEvent.PlacementType = contentOption.placementType;
                    MellanoStats.SendEvent(videoOfferAvailibleEvent);


                    if (OnAdAvailableEven != null)
                    {
                        if (available)
                        {
                            OnAdAvailableEven(contentOption.placementType, available);
                        }
                        else
                        {
                            // A false change is forwarded only if no other option of the placement
                            // is still available: if one provider loses its ad while another
                            // option is ready, listeners hear nothing. Enum.Parse throws when
                            // placementType is not an AdPlacements name.
                            AdPlacements placement = (AdPlacements) Enum.Parse(typeof (AdPlacements), contentOption.placementType);
                            if (IsAdAvailable(placement) == false)
                            {
                                OnAdAvailableEven(contentOption.placementType, available);;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the reward with the args stored by the placement show, notifies listeners, then
        /// sends the watch-end stats with revenue defaulting to zero when unset.
        /// </summary>
        private void OnReward(AdContentOptionDef adContentOption)
        {
            Debug.Log("On Ad Reward " + adContentOption.id + " reward type:" + adContentOption.rewardType);

            try
            {
                _sharedLogic.Commands.ReceiveAdReward(adContentOption.id, _lastAdArgs);
                if (OnRewardEven != null)
                {
                    OnRewardEven(adContentOption.id);
                }

                // mellano event

                var videoOfferWatchEndEvent = MellanoStats.CreateEvent<VideoOfferWatchEndEvent>();
                videoOfferWatchEndEvent.ContentId = adContentOption.id;
                videoOfferWatchEndEvent.AdProvider = adContentOption.adProvider;
                videoOfferWatchEndEvent.PlacementType = adContentOption.placementType;
                videoOfferWatchEndEvent.Revenue = adContentOption.revenue ?? 0;
                MellanoStats.SendEvent(videoOfferWatchEndEvent);

                TrackingSystem.Instance.AdWatched(adContentOption.id, adContentOption.placementType, adContentOption.adProvider, adContentOption.revenue ?? 0);
            }
            catch (Exception ex)
            {
                // If any step throws, the show is handled as closed without a reward, so closed
                // listeners still get a callback.
                OnAdClosed(adContentOption, false);
            }
        }

        /// <summary>
        /// Runs on each provider close and on a failed reward; for a watched ad it shows the
        /// optional reward text and restarts the cooldown, and the closed event is raised in every
        /// case.
        /// </summary>
        private void OnAdClosed(AdContentOptionDef adContentOption, bool isWatched)
        {
            Debug.Log("On Ad Closed");

            if (isWatched)
            {
                if (adContentOption.parameters.ContainsKey("reward_text"))
                {
                    // The localized text receives the reward count and resource as its arguments.
                    string wMsg = Elravan.Locale.Locale.TryGet(adContentOption.parameters["reward_text"], adContentOption.rewardCount, adContentOption.rewardResource);
                    _guiManager.ShowWarning(wMsg);
                }
                // If the new cooldown leaves no other option of the placement available, listeners
                // learn the placement is now unavailable.
                if (StartAdWaitTimer(adContentOption))
                {
                    AdPlacements placement = (AdPlacements)Enum.Parse(typeof (AdPlacements), adContentOption.placementType);
                    if (OnAdAvailableEven != null)
                    {
                        if (IsAdAvailable(placement) == false)
                        {
                             OnAdAvailableEven(adContentOption.placementType, false);;
                        }
                    }
                }
            }
            if (OnAdClosedEvent != null)
            {
                OnAdClosedEvent();
            }
        }

        public PrizePackDef GetPrizePack(string adContentId)
        {
            var prize = GetPrizePackName(adContentId);
            return _sharedLogic.Queries.GetPrizePack(prize);
        }

        /// <summary>
        /// The chosen index is saved in player prefs, so reopening the view shows the same prize
        /// until ResetRandomPrizeFromPack deletes it; -1 marks no saved choice.
        /// </summary>
        public PrizeDef GetRandomPrizeFromPack(int fromIndex, string adContentId)
        {
            var pack = GetPrizePack(adContentId);

            int rnd = PlayerPrefs.GetInt("RandomPrizeRewardInView", -1);
            if (rnd == -1)
            {
                // Random.Range with ints excludes its upper bound: fromIndex 1 with five prizes
                // gives an index from 1 to 4.
                rnd = UnityEngine.Random.Range(fromIndex, pack.prizes.Length);
                PlayerPrefs.SetInt("RandomPrizeRewardInView", rnd);
                PlayerPrefs.Save();
            }
            return pack.prizes[rnd];
        }

        /// <summary>
        /// Picks the pack by how many times this content was viewed, reading a missing count as
        /// zero; a count past the end is logged and clamped to the last pack, so count 5 with three
        /// packs selects index 2.
        /// </summary>
        private string GetPrizePackName(string adContentId)
        {
            int viewCount = _sharedLogic.Data.self.videoOffersViewCounts != null && _sharedLogic.Data.self.videoOffersViewCounts.ContainsKey(adContentId) ? _sharedLogic.Data.self.videoOffersViewCounts[adContentId] : 0;
            if (viewCount >= _sharedLogic.Defs.videoOfferPrizePacks.Length)
            {
                Debug.LogError("no such prize number " + viewCount);
                viewCount = _sharedLogic.Defs.videoOfferPrizePacks.Length - 1;
                if (viewCount < 0)
                {
                    viewCount = 0;
                }
            }

            var prize = _sharedLogic.Defs.videoOfferPrizePacks[viewCount];
            return prize;
        }

        /// <summary>
        /// Asks the shared logic to preprocess the pack this content would award next, unless that
        /// pack already has preprocessed prizes.
        /// </summary>
        public void TryPreprocessRewards(string adContentId)
        {
            var prizePack = GetPrizePackName(adContentId);
            if (_sharedLogic.Data.self.preprocessedPrizes == null || !_sharedLogic.Data.self.preprocessedPrizes.ContainsKey(prizePack))
            {
                _sharedLogic.Commands.PreprocessPrizePack(prizePack);
            }
        }

        /// <summary>
        /// Claims the pending reward recorded in player data: surprise rewards are granted here and
        /// the saved prize index cleared, then the cooldown restarts with the same availability
        /// notice as OnAdClosed before the provider is told.
        /// </summary>
        public void ClaimReward()
        {
            string adContentId = _sharedLogic.Data.self.videoOfferRewardAdContentId;
            AdContentOptionDef option;
            if (_adContentOptions.TryGetValue(adContentId, out option))
            {
                if (option.rewardType == RewardType.surprise.ToString())
                {
                    _sharedLogic.Commands.ReceiveVideoOfferReward(adContentId);
                    ResetRandomPrizeFromPack();
                }
                if (StartAdWaitTimer(option))
                {
                    AdPlacements placement = (AdPlacements)Enum.Parse(typeof (AdPlacements), option.placementType);
                    if (OnAdAvailableEven != null)
                    {
                        if (IsAdAvailable(placement) == false)
                        {
                            OnAdAvailableEven(option.placementType, false);
                        }
                    }
                }
                _providers[option.adProvider].Claim(option);
            }
        }

        public void ResetRandomPrizeFromPack()
        {
            PlayerPrefs.DeleteKey("RandomPrizeRewardInView");
            PlayerPrefs.Save();
        }
    }
}
