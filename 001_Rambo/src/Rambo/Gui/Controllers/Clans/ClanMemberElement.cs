/*
 * Renders one clan member row in a carousel: name, league icon, level, rating, role, place and
 * place change, plus an optional action button and a tooltip of per-member actions. The setters
 * only store state and Init reads it, so they must run before Init; SetEnvironment must also come
 * before SetCanChangeRoles, which reads the stored user role. When roles can be changed, a
 * dropdown lists the allowed roles and a pick goes to the change callback with the member's user
 * id. Visit and remove are offered as tooltip buttons that close the tooltip and call back with
 * the map id or user id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Auth;
using Elravan.Locale;
using Rambo.Clan;
using Rambo.Clans.Data;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanMemberElement : MonoBehaviour, ICarouselItem<ClanMemberData>
    {
    #region Fields

        [SerializeField] private Text _name;
        [SerializeField] private Text _role;
        [SerializeField] private Text _level;
        [SerializeField] private Text _rating;
        [SerializeField] private Image _league;
        [SerializeField] private Text _place;
        [SerializeField] private GameObject _placeBlock;
        [SerializeField] private Image _placeImage;
        [SerializeField] private PlacementChangeItem _placeChange;
        [SerializeField] private GameObject _roleDropdownContainer;
        [SerializeField] private DropdownList _roleDropdown;
        [SerializeField] private ButtonHelpTooltip _tooltip;
        [SerializeField] private GameObject _buttonBlock;
        [SerializeField] private Button _button;
        [SerializeField] private Text _textButton;
        [SerializeField] private GameObject _ratingBlock;
        [SerializeField] private Image _back;

        [SerializeField] private Sprite _backNormal;
        [SerializeField] private Sprite _backSelected;

        [SerializeField] private Sprite[] _leagueIcons;
        [SerializeField] private Sprite[] _placeIcons;

        /// <summary>
        /// Roles shown in the dropdown, in dropdown order; OnRoleChanged maps a picked index back
        /// through this list, so it must match what was passed to the dropdown.
        /// </summary>
        private readonly List<ClanMemberRole> _clanRoles = new List<ClanMemberRole>();
        private Action _buttonAction;
        private ClanMemberRole _userRole;
        private ISharedLogic _logic;
        private GuiController _window;

        private bool _showPlaceChanging;
        private bool _canChangeRoles;
        private string _observerId;

        private Action<string, ClanMemberRole> _changeRoleCallback;
        private Action<string> _visitCallback;
        private Action<string> _removeCallback;

    #endregion

    #region Properties

        public RectTransform Rect { get { return transform as RectTransform; } }

        public ClanMemberData Data { get; private set; }

    #endregion

    #region Public

        public void SetEnvironment(string observerId, ClanMemberRole userRole)
        {
            _observerId = observerId;
            _userRole = userRole;
        }

        public void SetShowPlaceChanging(bool showPlaceChanging)
        {
            _showPlaceChanging = showPlaceChanging;
        }

        public void SetCanChangeRoles(ClanMemberRole memberRole, Action<string, ClanMemberRole> changeCallback)
        {
            _changeRoleCallback = changeCallback;

            // Computed once from the stored user role, so SetEnvironment has to be called first; a
            // later SetEnvironment does not recompute this flag.
            _canChangeRoles = _userRole.CanChangeRoleTo(memberRole);
        }

        public void SetCanVisit(Action<string> visitCallback)
        {
            _visitCallback = visitCallback;
        }

        public void SetCanRemove(Action<string> removeCallback)
        {
            _removeCallback = removeCallback;
        }

        /// <summary>
        /// Shows the button block; the stored action runs later through OnButton.
        /// </summary>
        public void SetButtonActive(string text, Action buttonAction)
        {
            _buttonBlock.SetActive(true);

            // The text is treated as a locale key.
            _textButton.text = Locale.TryGet(text);
            _buttonAction = buttonAction;
        }

        public void SetPlaceVisible(bool visible)
        {
            _placeBlock.SetActive(visible);
        }

        public void SetRatingVisible(bool visible)
        {
            _ratingBlock.SetActive(visible);
        }

        public void SetSelected(bool selected)
        {
            _back.sprite = selected ? _backSelected : _backNormal;
        }

        public void HideRoleDropdownList()
        {
            if (_roleDropdown != null && _roleDropdown.isActiveAndEnabled)
                _roleDropdown.TryHideDropdownList();
        }

    #endregion

    #region Init

        public void Init(ClanMemberData data, bool invertDropdown)
        {
            Data = data;

            _name.text = data.PlayerData.Name;

            // Guards the icon lookup; an unknown league logs an error and the image keeps whatever
            // sprite it had.
            if (data.PlayerData.League < _leagueIcons.Length)
                _league.sprite = _leagueIcons[data.PlayerData.League];
            else
                Debug.LogError("image not found for league: " + data.PlayerData.League);

            _league.SetNativeSize();

            // Level is stored zero-based, so a stored 0 is shown as "1".
            _level.text = (data.PlayerData.Level + 1).ToString();
            _rating.text = Formatter.SplitNumber((long) data.PlayerData.Rating);

            // Exactly one of the plain role label and the role dropdown is visible.
            _role.gameObject.SetActive(!_canChangeRoles);
            _roleDropdownContainer.SetActive(_canChangeRoles);

            if (_canChangeRoles)
            {
                // Removing the handler before adding it keeps a reused row from firing the
                // callback twice per pick after a second Init.
                _roleDropdown.Select -= OnRoleChanged;
                _roleDropdown.Select += OnRoleChanged;

                // Rebuilt on every Init because the row can be reused for another member.
                _clanRoles.Clear();
                
                var roles = ClanMemberRole.GetValues();
                // Stays -1 when the member's current role is not among the listed roles, and is
                // passed as the dropdown's selection.
                var index = -1;
                
                foreach (var clanMemberRole in roles)
                {
                    // Keeps only roles for which IsUpwards on the viewer's role is true, in
                    // GetValues order; if the second kept role equals the member's role, index
                    // becomes 1.
                    if(_userRole.IsUpwards(clanMemberRole))
                    {
                        _clanRoles.Add(clanMemberRole);
                        
                        if (clanMemberRole == data.Role)
                        {
                            index = _clanRoles.Count - 1;
                        }
                    }
                }

                _roleDropdown.Init(_clanRoles.Select(r => r.Localize()).ToList(), index, invertDropdown);
            }
            else
            {
                _role.text = data.Role.Localize();
                _role.color = data.Role.Color;
            }

            // Places past the last icon reuse the last one and negative places use the first; with
            // 3 icons, place 7 uses icon 2.
            _placeImage.sprite = _placeIcons[Mathf.Clamp(data.Place, 0, _placeIcons.Length - 1)];
            _placeImage.SetNativeSize();

            // Place is zero-based, so place 0 is shown as "1".
            _place.text = (data.Place + 1).ToString();

            if (_showPlaceChanging)
            {
                _placeChange.gameObject.SetActive(true);
                _placeChange.Init(data.PlayerData.TopPlacementChange, false, data.PlayerData.NewInTop);
            }
            else
            {
                _placeChange.gameObject.SetActive(false);
            }

            // Runs after Data is set because the buttons depend on the member's ids and the stored
            // callbacks.
            CreateButtons();

            // Highlights the row of the viewing user.
            SetSelected(Data.PlayerData.UserId == _observerId);
        }

        public void Init(ClanMemberData data)
        {
            Init(data, false);
        }

    #endregion

    #region ICarouselItem<ClanMemberData> Impl

        public void Clear()
        {
        }

        public void Destroy()
        {
        }

    #endregion

    #region Private

        /// <summary>
        /// The dropdown index refers to _clanRoles, built in Init.
        /// </summary>
        private void OnRoleChanged(int index)
        {
            if (_changeRoleCallback != null)
                _changeRoleCallback(Data.PlayerData.UserId, _clanRoles[index]);
        }

        private void CreateButtons()
        {
            // The viewer's own row gets no tooltip actions.
            if (_observerId == Data.PlayerData.UserId)
            {
                _tooltip.enabled = false;
                return;
            }

            var tooltipButtons = new List<ButtonCallbackEntry>();

            // Visiting needs both a callback and a map id to go to.
            if (_visitCallback != null && !string.IsNullOrEmpty(Data.PlayerData.MapId))
                tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("chat_button_visit"), OnVisit));

            if (_removeCallback != null)
                tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("clan_button_remove_member"), OnRemove));

            if (tooltipButtons.Count > 0)
            {
                _tooltip.enabled = true;

                // The tooltip content is built when the tooltip is created, using the member name
                // as header, no description, and the button list from this call.
                _tooltip.OnTooltipCreated += tooltip => tooltip.GetTooltipBehaviour<ClanMemberTooltip>().Init(Data.PlayerData.Name, null, tooltipButtons);
            }
            else
            {
                _tooltip.enabled = false;
            }
        }

        /// <summary>
        /// Dropping the callbacks here means nothing is held through them once Unity destroys the
        /// row.
        /// </summary>
        private void OnDestroy()
        {
            _changeRoleCallback = null;
            _visitCallback = null;
            _removeCallback = null;
        }

        private void OnVisit()
        {
            // The tooltip is closed before the callback runs.
            _tooltip.Close();

            if (_visitCallback != null)
                _visitCallback(Data.PlayerData.MapId);
        }

        private void OnRemove()
        {
            _tooltip.Close();

            if (_removeCallback != null)
                _removeCallback(Data.PlayerData.UserId);
        }

        /// <summary>
        /// Runs the action given to SetButtonActive, or does nothing if none was set.
        /// </summary>
        public void OnButton()
        {
            if (_buttonAction != null)
                _buttonAction();
        }

    #endregion
    }
}
