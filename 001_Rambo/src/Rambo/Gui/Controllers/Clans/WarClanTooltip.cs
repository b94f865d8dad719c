/*
 * A tooltip for a clan in a clan war. It shows localized level, member and rating labels, each
 * followed by a colon, next to the raw numbers. A click invokes the callback passed to Init, and
 * that reference is dropped when the object is destroyed.
 */
using System;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class WarClanTooltip : MonoBehaviour
    {
        [SerializeField] Text _levelLabel;
        [SerializeField] Text _level;
        [SerializeField] Text _membersLabel;
        [SerializeField] Text _members;
        [SerializeField] Text _ratingLabel;
        [SerializeField] Text _rating;

        Action _clickCallback;

        public void Init(int level, int members, int rating, Action clickCallback)
        {
            _levelLabel.text = Locale.TryGet("clan_level") + ":";
            _membersLabel.text = Locale.TryGet("clan_members") + ":";
            _ratingLabel.text = Locale.TryGet("clan_rating") + ":";

            _level.text = level.ToString();
            _members.text = members.ToString();
            _rating.text = rating.ToString();

            _clickCallback = clickCallback;
        }

        public void OnClicked()
        {
            // A click does nothing before Init has run or after OnDestroy has cleared the
            // callback.
            if (_clickCallback != null)
            {
                _clickCallback();
            }
        }

        void OnDestroy()
        {
            _clickCallback = null;
        }
    }
}
