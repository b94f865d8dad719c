/*
 * Base for the clan bank log panels. Init shows a loading spinner and builds the top-member
 * factory. A subclass then starts the rating request, and its callback OnDataLoaded stores the
 * ranked list, hides the spinner and initialises the tabs. OnTopTab fills a carousel with the
 * ranked entries that belong to current clan members, and each subclass supplies OnHistoryTab.
 * Both tab handlers call CleanUp first, so rows from the other tab are removed. The task queue is
 * stopped when the object is destroyed.
 */
using Elravan.Common;
using Rambo.Clans.Data;
using Rambo.Gui.Carousel;
using Rambo.SharedLogic;
using Rambo.Social;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.ClanBankDialog
{
    public abstract class ClanBankLogContent : MonoBehaviour
    {
        [SerializeField]
        ClanBankTopElement _topElementPrefab;
        [SerializeField]
        protected RectTransform _container;
        [SerializeField]
        GameObject _throbber;

        [SerializeField]
        protected CarouselScroller _scroller;

        [SerializeField]
        DialogTabsManager _tabsManager;
        protected ISharedLogic _logic;
        protected PlayerInfoManager _playerInfoManager;
        ClanBankTopMemberFactory _topCarouselFactory;
        /// <summary>
        /// Set by the subclass from the rating request and kept so OnDestroy can stop it.
        /// </summary>
        protected TaskQueue<PlayerInfoManager.IRatingTask> _taskQueue;
		private Carousel<ClanBankTopMemberData> _topCarousel;

        protected List<ClanBankTopMemberData> _topListData;

        public virtual void Init(ISharedLogic sharedLogic, DataCenter dataCenter, PlayerInfoManager playerInfoManager)
        {
            _logic = sharedLogic;
            _playerInfoManager = playerInfoManager;
            // Stays visible until OnDataLoaded hides it.
            _throbber.SetActive(true);

            _topCarouselFactory = new ClanBankTopMemberFactory(_topElementPrefab, _container);
        }
        void OnDestroy()
        {
            if (_taskQueue != null)
            {
                // Stops the pending rating request when the panel is destroyed; nulling the field
                // means a second call does nothing.
                _taskQueue.StopImmediately();
                _taskQueue = null;
            }
        }

        protected void OnDataLoaded(List<ClanBankTopMemberData> list)
        {
            _topListData = list;
            _throbber.SetActive(false);
            // Tabs are initialised only after the ranked list has been stored.
            _tabsManager.Init(0);
        }

        [EventHandler]
        protected void OnTopTab()
        {
            CleanUp();
            // Before the data arrives there is nothing to show, so the tab stays empty.
            if (_topListData == null)
                return;

			int curPlace = 0;
			List<ClanBankTopMemberData> clanMembers = new List<ClanBankTopMemberData>();
			foreach (ClanBankTopMemberData data in _topListData)
			{
				// Entries for users who are no longer clan members are skipped and take no place
				// number.
				if (_logic.Clan.members.ContainsKey(data.UserId) == false)
				{
					continue;
				}
				// Places count from 0 over members only: for entries A (member), B (not), C
				// (member), A gets 0 and C gets 1. They are rewritten on the shared data objects
				// each time the tab opens.
				data.Place = curPlace++;
				clanMembers.Add(data);
			}
			_topCarousel = new Carousel<ClanBankTopMemberData>(_scroller, _topCarouselFactory);
			_topCarousel.Init(clanMembers);
        }

		[EventHandler]
        protected abstract void OnHistoryTab();

		protected void CleanUp()
        {
            // Only active children are removed, so inactive objects under the container remain.
            _container.RemoveAllChildren(go => go.activeSelf);

            RectTransform rectTransform = _scroller.Content.transform as RectTransform;
            // Resets the scroll content to its origin so a new list doesn't open at the old scroll
            // offset.
            rectTransform.anchoredPosition = Vector2.zero;
        }
    }
}
