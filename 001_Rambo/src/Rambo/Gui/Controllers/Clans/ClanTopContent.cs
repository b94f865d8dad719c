/*
 * Shows a clan's members in a vertical carousel ranked by rating, and lets the viewer jump to a
 * member's map. Init stores the clan, works out the viewer's role from their own entry in the
 * member map, rebuilds the carousel and starts a rating task queue through the player info
 * manager. When that queue reports back, OnTopLoaded sorts and numbers the members and hands them
 * to the carousel, which calls Create for each row it builds. CleanUp stops any pending queue on
 * disable, on destroy or at the start of a new Init.
 */
using Elravan.Common;
using Rambo.Clan;
using Rambo.Clans.Data;
using Rambo.Gui.Carousel;
using Rambo.Social;
using lanvetor.rambo.clanData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanTopContent : MonoBehaviour, ICarouselFactory<ClanMemberData>
    {
        [SerializeField]
        private ClanMemberElement _clanMemberPrefab;

        [SerializeField]
        private CarouselVerticalScroller _scroller;

        private Carousel<ClanMemberData> _carousel;

        private ClanDataBase _clan;

        private PlayerInfoManager _playerInfoManager;

        private string _observerId;

        private GuiController _window;

        private TaskQueue<PlayerInfoManager.IRatingTask> _taskQueue;

        private ClanMemberRole _playerRole;

        public ClanTopContent()
        {
        }

        public ICarouselItem<ClanMemberData> Create()
        {
            // Each row goes under the scroller content and gets the viewer's id and role from
            // Init; the carousel that calls Create is only built in Init, so those values are set
            // first.
            ClanMemberElement clanMemberElement = this._clanMemberPrefab.gameObject.InstantiateInParent<ClanMemberElement>(this._scroller.Content, false);
            clanMemberElement.SetEnvironment(this._observerId, this._playerRole);
            clanMemberElement.SetShowPlaceChanging(true);
            clanMemberElement.SetCanVisit(new Action<string>(this.OnVisitMember));
            return clanMemberElement;
        }

        public void Init(ClanDataBase clan, PlayerInfoManager playerInfoManager, string observerId, GuiController window)
        {
            this.CleanUp();
            this._clan = clan;
            this._playerInfoManager = playerInfoManager;
            this._observerId = observerId;
            ClanMember observerMember;
            // When the viewer is not in this clan, TryGetValue leaves observerMember null and that
            // null is what ClanMemberRole.Create receives.
            this._clan.members.TryGetValue(this._observerId, out observerMember);
            this._playerRole = ClanMemberRole.Create(observerMember);
            this._window = window;
            this._scroller.Clear();
            this._carousel = new Carousel<ClanMemberData>(this._scroller, this, null);
            // The projection pairs each member's loaded game data with that member's own role; the
            // returned queue is kept so CleanUp can stop it.
            this._taskQueue = this._playerInfoManager.GetClanMemberTop<ClanMember, ClanMemberData>(this._clan.id, this._clan.members, false, (PlayerGameData data, ClanMember clanMember) => new ClanMemberData(data, ClanMemberRole.Create(clanMember)), new Action<List<ClanMemberData>>(this.OnTopLoaded));
        }

        private void OnDestroy()
        {
            this.CleanUp();
        }

        private void OnDisable()
        {
            this.CleanUp();
        }

        private void CleanUp()
        {
            if (this._taskQueue != null)
            {
                this._taskQueue.StopImmediately();
                this._taskQueue = null;
            }
        }

        private void OnTopLoaded(List<ClanMemberData> members)
        {
            // Negating CompareTo gives descending order, e.g. ratings 900, 1200, 1050 become 1200,
            // 1050, 900; List.Sort is not stable, so equal ratings may come out in any order.
            members.Sort((ClanMemberData m1, ClanMemberData m2) => -m1.PlayerData.Rating.CompareTo(m2.PlayerData.Rating));
            for (int i = 0; i < members.Count; i++)
            {
                // Places are zero-based positions after sorting, so the top-rated member gets
                // Place 0.
                members[i].Place = i;
            }
            this._carousel.Init(members);
        }

        private void OnVisitMember(string mapId)
        {
            this._window.Close();
            GameStateManager.MapVisitPreview(mapId);
        }
    }
}
