/*
 * Fills a clan detail panel with label and value pairs, the description and the logo. It also
 * shows either a go-to button or a fallback label, depending on whether a callback is given. Init
 * sets the localized labels and formats the values from the clan data and clan defs. For
 * right-to-left locales, Awake reverses the order of each pair.
 */
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Clans;
using UnityEngine.UI;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanInfoElement : MonoBehaviour
    {
        #region Inspector

        [SerializeField] private Text _levelLabel;

        [SerializeField] private Text _membersLabel;

        [SerializeField] private Text _ratingLabel;

        [SerializeField] private Text _warsLabel;

        [SerializeField] private Text _typeLabel;

        [SerializeField] private Text _levelRestrictionLabel;

        [SerializeField] private Text _ratingRestrictionLabel;

        [SerializeField] private Text _levelValue;

        [SerializeField] private Text _membersValue;

        [SerializeField] private Text _ratingValue;

        [SerializeField] private Text _warsValue;

        [SerializeField] private Text _typeValue;

        [SerializeField] private Text _levelRestrictionValue;

        [SerializeField] private Text _ratingRestrictionValue;

        [SerializeField] private Text _descriptionValue;

        [SerializeField] private ClanLogoRenderer _logoRenderer;

        [SerializeField] private Text _noCarrierLabel;

        [SerializeField] private Button _gotoButton;

        #endregion Inspector

        /// <summary>
        /// Maps the clan's open flag to the locale key for its type name.
        /// </summary>
        private readonly Dictionary<ClanType, string> _clanTypes = new Dictionary<ClanType, string>
        {
            {ClanType.Opened, "clan_type_opened"},
            {ClanType.Closed, "clan_type_closed"} 
        };

        private event Action _buttonCallback;

        public void Init(ClanDataBase clan, ClanDef def, Func<int, int> getLevelCallback)
        {
            _levelLabel.text = Locale.TryGet("clan_level");
            _membersLabel.text = Locale.TryGet("clan_members");
            _ratingLabel.text = Locale.TryGet("clan_rating");
            _warsLabel.text = Locale.TryGet("clan_wars");
            _typeLabel.text = Locale.TryGet("clan_type");
            _levelRestrictionLabel.text = Locale.TryGet("clan_level_restriction");
            _ratingRestrictionLabel.text = Locale.TryGet("clan_rating_restriction");

            // The callback turns experience into a zero-based level, which is shown one higher: a
            // result of 0 reads as 1.
            _levelValue.text = (getLevelCallback(clan.exp)+1).ToString();
            _ratingValue.text = Formatter.SplitNumber(clan.rating);
            _membersValue.text = clan.members.Count + "/" + def.maxMembers;
            _warsValue.text = clan.warsWon + "/" + clan.warsTotal;
            _typeValue.text = Locale.TryGet(_clanTypes[clan.open ? ClanType.Opened : ClanType.Closed]);
            // A limit of zero or below means no restriction and shows the undefined text. A
            // positive minLevel is shown plus one, like the clan level, so minLevel 4 reads 5;
            // minRating is shown as stored.
            _levelRestrictionValue.text = clan.minLevel <= 0 ? Locale.TryGet("clan_restriction_undefined") : (clan.minLevel+1).ToString();
            _ratingRestrictionValue.text = clan.minRating <= 0 ? Locale.TryGet("clan_restriction_undefined") : clan.minRating.ToString();
            _descriptionValue.text = clan.description;

            _logoRenderer.Init(new ClanLogo(clan.logo), def);
        }

        private void Awake()
        {
            // Left-to-right locales keep the prefab layout.
            if(!Locale.Current.RTL)
                return;
            RtlRevert(_levelLabel, _levelValue);
            RtlRevert(_membersLabel, _membersValue);
            RtlRevert(_ratingLabel, _ratingValue);
            RtlRevert(_warsLabel, _warsValue);
            RtlRevert(_typeLabel, _typeValue);
            RtlRevert(_levelRestrictionLabel, _levelRestrictionValue);
            RtlRevert(_ratingRestrictionLabel, _ratingRestrictionValue);
        }

        /// <summary>
        /// Moving the value to the first sibling puts it before its label in the parent's order,
        /// and the swapped alignments push the value left and the label right.
        /// </summary>
        private void RtlRevert(Text label, Text value)
        {
            value.transform.SetAsFirstSibling();
            value.alignment = TextAnchor.MiddleLeft;
            label.alignment = TextAnchor.MiddleRight;
        }

        public void SetButtonCallback(Action callback)
        {
            // A null callback hides the button and shows the no-carrier label; a non-null callback
            // does the reverse.
            _noCarrierLabel.gameObject.SetActive(callback == null);
            _gotoButton.gameObject.SetActive(callback != null);
            _buttonCallback = callback;
        }

        public void OnGotoClicked()
        {
            if (_buttonCallback != null)
                _buttonCallback();
        }

        private void OnDestroy()
        {
            // Dropping the callback releases whatever it captured once the panel is destroyed.
            _buttonCallback = null;
        }
    }
}
