/*
 * Base component for one ad network: subclasses decide availability and run the show, then call
 * the protected hooks, which this class turns into public events carrying the content being shown.
 * A show is Show, at most one reward, then OnClosed, which reports whether the reward happened and
 * clears the per-show state. Init must run before AddContentOption, since it creates the
 * dictionary.
 */
using System.Collections.Generic;
using Rambo.Gui;
using Rambo.Statistic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Ads
{
    public abstract class AdProvider : MonoBehaviour
    {
        protected AdContentOptionDef ShowingContent { get; private set; }
        public bool IsServiceAvailable { get; protected set; }
        /// <summary>
        /// Set by the first reward of a show and reset by Show and OnClosed, so one show pays out
        /// at most once.
        /// </summary>
        protected bool _isWatched;

        public Dictionary<string, AdContentOptionDef> ContentOptions { get; private set; }

        public virtual void AddContentOption(AdContentOptionDef placement)
        {
            // Indexer assignment, so a later option with the same id replaces the earlier one
            // instead of throwing.
            ContentOptions[placement.id] = placement;
        }

        #region AdAvailable

        public event System.Action<List<AdContentOptionDef>, bool> AdAvailableEvent;

        protected virtual void OnAdAvailable(List<AdContentOptionDef> availableAds, bool isAvailable)
        {
            if (AdAvailableEvent != null)
            {
                AdAvailableEvent(availableAds, isAvailable);
            }
        }

        public abstract bool IsAdAvailable(AdContentOptionDef adContent);

        #endregion

        #region Reward

        public event System.Action<AdContentOptionDef> RewardEvent;

        protected virtual void OnReward()
        {
            if (!_isWatched)
            {
                _isWatched = true;
                if (RewardEvent != null)
                {
                    RewardEvent(ShowingContent);
                }
            }
        }

        #endregion

        #region AdClosed

        public event System.Action<AdContentOptionDef, bool> AdClosedEvent;

        /// <summary>
        /// Listeners receive the content and watched flag before both are cleared, so these steps
        /// must stay in this order.
        /// </summary>
        protected virtual void OnClosed()
        {
            if (AdClosedEvent != null)
            {
                AdClosedEvent(ShowingContent, _isWatched);
            }
            ShowingContent = null;
            _isWatched = false;
        }

        #endregion

        public virtual void Init()
        {
            ContentOptions = new Dictionary<string, AdContentOptionDef>();
            IsServiceAvailable = false;
        }

        public virtual void Show(AdContentOptionDef adContent)
        {
            ShowingContent = adContent;
            _isWatched = false;
        }

        public void Claim(AdContentOptionDef adContent)
        {
            Debug.Log("reward was claimed");
        }

        protected virtual void OnDestroy()
        {
            AdAvailableEvent = null;
            RewardEvent = null;
            AdClosedEvent = null;
        }
    }
}
