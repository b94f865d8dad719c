/*
 * Window that lists clan members in a vertical carousel so the user can pick one; the chosen
 * member's user id is passed to the callback given to Init. Init asks the player info manager for
 * a task queue that loads member data. OnLoaded sorts the results, removes the current user and
 * fills the carousel, which calls Create for each element. Destroying the window stops a queue
 * that is still running.
 */
using Elravan.Common;
using Elravan.Locale;
using Rambo.Clan;
using Rambo.Clans.Data;
using Rambo.Gui.Controllers.Clans;
using Rambo.SharedLogic;
using Rambo.Social;
using lanvetor.rambo.clanData;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0649

namespace Rambo.Gui.Controllers
{
    public class SelectClanMemberWindow : GuiController, ICarouselFactory<ClanMemberData>
    {
        [SerializeField]
        private Text _title;

        [SerializeField]
        private GameObject _elementPrefab;

        [SerializeField]
        private Carousel.CarouselVerticalScroller _scroller;

        private Action<string> _onSelect;
        private TaskQueue<PlayerInfoManager.IRatingTask> _taskQueue;
        private Carousel<ClanMemberData> _carousel;
        private ClanDataBase _clan;

        public void Init(ClanDataBase clan, string title, Action<string> onSelect)
        {
            _clan = clan;
            _onSelect = onSelect;
            _title.text = Elravan.Locale.Locale.TryGet(title);

            _carousel = new Carousel<ClanMemberData>(_scroller, this);

            // The lambda pairs each loaded player's data with a role built from that member's clan
            // entry.
            _taskQueue = _playerInfoManager.GetClanMemberTop<ClanMember, ClanMemberData>(
                _clan.id,
                _clan.members,
                false,
                (data, clanMember) => new ClanMemberData(data, ClanMemberRole.Create(clanMember)),
                OnLoaded);
        }

        private void OnDestroy()
        {
            if (_taskQueue != null)
            {
                _taskQueue.StopImmediately();
                _taskQueue = null;
            }
        }

        private void OnLoaded(List<ClanMemberData> members)
        {
            // Negating the comparison puts the list in descending order by ClanMemberData's
            // CompareTo.
            members.Sort((m1, m2) => - m1.CompareTo(m2));

            foreach (var member in members)
            {
                if (member.PlayerData.UserId == _logic.Data.self.userId)
                {
                    members.Remove(member);
                    // Breaking right after Remove keeps the foreach from advancing over a modified
                    // list, which would throw.
                    break;
                }
            }

            _carousel.Init(members);
        }

        public ICarouselItem<ClanMemberData> Create()
        {
            var member = _elementPrefab.gameObject.InstantiateInParent<ClanMemberElement>(_scroller.Content);

            ClanMember role = null;

            // The role looked up here belongs to the current user, not to the listed member, and
            // it is passed to every element along with the current user's id.
            if (_clan != null)
            {
                _clan.members.TryGetValue(_logic.Data.self.userId, out role);
            }

            member.SetEnvironment(_logic.Data.self.userId, ClanMemberRole.Create(role));
            member.SetPlaceVisible(false);
            member.SetRatingVisible(false);
            member.SetCanVisit(OnVisitMember);
            // The lambda reads member.Data when it is clicked, so each button reports the user id
            // of its own element.
            member.SetButtonActive("clan_leave_control_button", () => { _onSelect(member.Data.PlayerData.UserId); });

            return member;
        }

        private void OnVisitMember(string mapId)
        {
            // All GUI is closed before switching to the map preview, so no window stays open over
            // it.
            _guiManager.CloseAll();
            GameStateManager.MapVisitPreview(mapId);
        }
    }
}
