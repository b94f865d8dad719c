/*
 * A dialog listing clan war members ranked by damage, with one tab for both clans and one for each
 * side. It also acts as the carousel factory that creates a row for each member. Each tab handler
 * stops any pending load and clears the scroller. It then builds a new carousel and asks
 * _playerInfoManager for member data, which comes back through OnTopLoaded for sorting and
 * ranking. _forceUpdate is true at first and cleared after each successful load, so only the first
 * load and the combined tab force a refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Social;
using Rambo.Clans.Data;
using Rambo.Gui.Carousel;
using Rambo.SharedLogic;
using Rambo.Social;
using lanvetor;
using lanvetor.rambo.clanData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class WarTopDialog : GuiController, ICarouselFactory<WarMemberData>
    {
        [SerializeField] DialogTabsManager _tabsManager;
        [SerializeField] WarMemberElement _warMemberPrefab;
        [SerializeField] CarouselVerticalScroller _scroller;

        Carousel<WarMemberData> _carousel;
        TaskQueue<PlayerInfoManager.IRatingTask> _taskQueue;
        ClanDataBase _ownClan;
        ClanDataBase _enemyClan;
        bool _forceUpdate = true;

        public void Init(ClanDataBase ownClan, ClanDataBase enemyClan)
        {
            _ownClan = ownClan;
            _enemyClan = enemyClan;
            _tabsManager.Init(0);
        }

        /// <summary>
        /// Each row receives the current user's id, so the row can hide the visit button on the
        /// user's own entry.
        /// </summary>
        public ICarouselItem<WarMemberData> Create()
        {
            var warMember = _warMemberPrefab.gameObject.InstantiateInParent<WarMemberElement>(_scroller.Content, false);
            warMember.SetEnvironment(_logic.Data.self.userId, OnVisitMember);

            return warMember;
        }

        [EventHandler]
        void OnCommonClicked()
        {
            // The combined tab always forces a refresh, whatever the earlier loads did.
            _forceUpdate = true;
            CleanUp();
            _scroller.Clear();
            _carousel = new Carousel<WarMemberData>(_scroller, this, null);


            // The lists are merged by member key, starting from the own clan. Enemy members are
            // added only when their key is new, so the own clan's entry wins when a key appears in
            // both.
            var members = new Dictionary<string, ClanWarMember>(_ownClan.war.members);
            foreach (var member in _enemyClan.war.members
               .Where(member => !members.ContainsKey(member.Key)))
            {
                members.Add(member.Key, member.Value);
            }


            Func<PlayerGameData, ClanWarMember, WarMemberData> warMemberFunction = CreateWarMemberData;
            _taskQueue = _playerInfoManager.GetClanMemberTop(_ownClan.id, members, _forceUpdate, warMemberFunction, OnTopLoaded);
        }

        [EventHandler]
        void OnOwnClanClicked()
        {
            CleanUp();
            _scroller.Clear();
            _carousel = new Carousel<WarMemberData>(_scroller, this, null);


            Func<PlayerGameData, ClanWarMember, WarMemberData> warMemberFunction = CreateWarMemberData;
            _taskQueue = _playerInfoManager.GetClanMemberTop(_ownClan.id, _ownClan.war.members, _forceUpdate, warMemberFunction, OnTopLoaded);
        }

        [EventHandler]
        void OnEnemyClanClicked()
        {
            CleanUp();
            _scroller.Clear();
            _carousel = new Carousel<WarMemberData>(_scroller, this, null);

            Func<PlayerGameData, ClanWarMember, WarMemberData> warMemberFunction = CreateWarMemberData;
            _taskQueue = _playerInfoManager.GetClanMemberTop(_enemyClan.id, _enemyClan.war.members, _forceUpdate, warMemberFunction, OnTopLoaded);
        }

        void OnDestroy()
        {
            CleanUp();
        }

        void OnDisable()
        {
            CleanUp();
        }

        /// <summary>
        /// The pending task queue is stopped and released. This runs before each new request and
        /// when the dialog is disabled or destroyed.
        /// </summary>
        void CleanUp()
        {
            if (_taskQueue != null)
            {
                _taskQueue.StopImmediately();
                _taskQueue = null;
            }
        }

        WarMemberData CreateWarMemberData(PlayerGameData data, ClanWarMember clanMember)
        {
            // Every member record uses the war stage of the logic's clan, whichever clan the
            // member belongs to.
            return new WarMemberData(data, clanMember, _logic.Clan.war.stage);
        }

        void OnTopLoaded(List<WarMemberData> members)
        {
            // Members are sorted by damage, highest first. For damages 50, 120 and 80 the order is
            // 120, 80, 50. List.Sort is unstable, so members with equal damage can come in any
            // order.
            members.Sort((m1, m2) =>
            {
                int diff = m2.Damage - m1.Damage;
                if (diff == 0)
                {
                    return 0;
                }

                return diff > 0 ? 1 : -1;
            });

            for (var i = 0; i < members.Count; i++)
            {
                // Places are zero-based. The row adds one when it displays the place.
                members[i].Place = i;
            }

            _carousel.Init(members);
            // Later tab switches reuse cached data unless the combined tab is opened again.
            _forceUpdate = false;
        }

        void OnVisitMember(string mapId)
        {
            // The dialog is closed before the preview of the member's map is opened.
            Close();
            GameStateManager.MapVisitPreview(mapId);
        }
    }
}
