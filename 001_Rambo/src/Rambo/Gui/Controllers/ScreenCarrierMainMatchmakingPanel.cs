/*
 * Shows the clan war matchmaking prompt in one of three states, chosen by Reset from the clan data
 * and the current time. An unexpired incoming invitation offers yes and no; the clan's own search
 * or an unexpired sent invitation offers only cancel; otherwise a start button is shown. Clicks
 * first check the local member's role, then run the stored action, which raises
 * StartMatchmakingClick or StopMatchmakingClick at most once until the next Reset. Reset reruns
 * whenever the clan reports a search or invitation change.
 */
using System;
using Elravan.Common;
using Rambo.Clan;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class ScreenCarrierMainMatchmakingPanel : MonoBehaviour, IDisposable
    {
        [SerializeField]
        private Text _label;

        [SerializeField]
        private Button _yesButton;

        [SerializeField]
        private Text _yesButtonLabel;

        [SerializeField]
        private Button _noButton;

        [SerializeField]
        private Text _noButtonLabel;

        /// <summary>
        /// Current button actions; null when the state has no such button or once the action has
        /// fired.
        /// </summary>
        private Action _yesAction;
        private Action _noAction;
        private ClanData _clan;
        /// <summary>
        /// Role of the local user, built from their member entry at Init; a click runs its action
        /// only when this role can manage war.
        /// </summary>
        private ClanMemberRole _role;
        private TimeProvider _timeProvider;
        private ClanDef_war _warDef;

        public event Action NotEnoughMembers;
        public event Action NotEnoughRole;
        public event Action StartMatchmakingClick;
        public event Action StopMatchmakingClick;

        /// <summary>
        /// Each handler is removed before it is added, so repeated Init keeps one subscription per
        /// clan event.
        /// </summary>
        public void Init(ClanData clan, TimeProvider timeProvider, String userId, ClanDef_war warDef)
        {
            _clan = clan;
            _timeProvider = timeProvider;
            _warDef = warDef;
            _clan.findingEnemyChanged -= OnFindingEnemyChanged;
            _clan.findingEnemyChanged += OnFindingEnemyChanged;
            _clan.warInvitationChanged -= OnClanWarInvitationChanged;
            _clan.warInvitationChanged += OnClanWarInvitationChanged;
            _clan.sentWarInvitationChanged -= OnClanWarInvitationChanged;
            _clan.sentWarInvitationChanged += OnClanWarInvitationChanged;

            // If the user is not in the member list, TryGetValue leaves member null and the role
            // is created from null.
            ClanMember member = null;
            _clan.members.TryGetValue(userId, out member);
            _role = ClanMemberRole.Create(member);
            Reset();
        }

        private void OnClanWarInvitationChanged(ClanWarInvitation a)
        {
            Reset();
        }

        private void OnFindingEnemyChanged(double? a)
        {
            Reset();
        }

        private void Reset()
        {
            // Clearing both actions first keeps a handler from the previous state from firing.
            _noAction = _yesAction = null;
            _label.text = Locale.TryGet("clan_war_title");
            var curTime = _timeProvider.GetTime();
            // The invitation's expiry is checked only when Reset runs; later expiry changes
            // nothing until the next Reset.
            if (_clan.warInvitation != null && curTime < _clan.warInvitation.expireTime)
            {
                _yesButton.gameObject.SetActive(true);
                _yesAction = () => { InvokeOnce(StartMatchmakingClick, ref _yesAction);};
                _yesButtonLabel.text = Locale.TryGet("yes_button");
                _noButton.gameObject.SetActive(true);
                _noAction = () => { InvokeOnce(StopMatchmakingClick, ref _noAction);};
                _noButtonLabel.text = Locale.TryGet("no_button");
            } else if ((_clan.findingEnemy.HasValue && curTime < _clan.findingEnemy.Value) ||    //я ищу войну
                (_clan.sentWarInvitation != null && curTime < _clan.sentWarInvitation.expireTime))  //кто-то принял приглашение от меня
            {
                _label.text = Locale.TryGet("clan_matchmaking_hint");
                _yesButton.gameObject.SetActive(false);
                _noButton.gameObject.SetActive(true);
                _noButtonLabel.text = Locale.TryGet("cancel_button"); ;
                _noAction = () => { InvokeOnce(StopMatchmakingClick, ref _noAction); };
            } else
            {
                _noButton.gameObject.SetActive(false);
                _yesButton.gameObject.SetActive(true);
                _yesButtonLabel.text = Locale.TryGet("start_button");
                // The member count is checked at click time; with too few members,
                // NotEnoughMembers is raised and the action is kept, so a later click can try
                // again.
                _yesAction = () =>
                {
                    if (_clan.members.Count >= _warDef.minMembersCount)
                    {
                        InvokeOnce(StartMatchmakingClick, ref _yesAction);
                    }
                    else if (NotEnoughMembers != null)
                    {
                        NotEnoughMembers();
                    }
                };
            }

            // Runs last, after visibility is set, because UpdateButton skips hidden buttons.
            UpdateButton(_yesButton.gameObject);
            UpdateButton(_noButton.gameObject);
        }

        /// <summary>
        /// An active button is desaturated when the clan is below the minimum member count or the
        /// user's role cannot manage war, and its effect is reset otherwise.
        /// </summary>
        private void UpdateButton(GameObject button)
        {
            if (!button.activeSelf)
                return;

            if (_clan.members.Count < _warDef.minMembersCount)
            {
                GuiEffect.Desaturate(button);
            } else if (_role.CanManageWar())
            {
                GuiEffect.Reset(button);
            } else
            {
                GuiEffect.Desaturate(button);
            }
        }

        /// <summary>
        /// Clearing the stored action through ref makes repeat clicks do nothing; two quick taps on
        /// start raise one StartMatchmakingClick.
        /// </summary>
        private void InvokeOnce(Action cb, ref Action link)
        {
            if (cb != null) cb();
            link = null;
        }

        /// <summary>
        /// The role check comes first, so a user without rights gets NotEnoughRole even when the
        /// member count is also too low.
        /// </summary>
        public void YesButtonClick()
        {
            if (!_role.CanManageWar())
            {
                if (NotEnoughRole != null)
                    NotEnoughRole();
                return;
            }

            if (_yesAction != null)
                _yesAction();
        }

        public void NoButtonClick()
        {
            if (!_role.CanManageWar())
            {
                if (NotEnoughRole != null)
                    NotEnoughRole();
                return;
            }
        
            if (_noAction != null)
                _noAction();
        }

        /// <summary>
        /// Clearing the events drops every subscriber, so the owner must subscribe again after the
        /// next Init; the null check covers Dispose before any Init.
        /// </summary>
        public void Dispose()
        {
            _yesAction = null;
            _noAction = null;
            NotEnoughRole = null;
            NotEnoughMembers = null;
            StartMatchmakingClick = null;
            StopMatchmakingClick = null;
            if (_clan != null)
            {
                _clan.findingEnemyChanged -= OnFindingEnemyChanged;
                _clan.warInvitationChanged -= OnClanWarInvitationChanged;
                _clan.sentWarInvitationChanged -= OnClanWarInvitationChanged;
            }
        }
    }

}
