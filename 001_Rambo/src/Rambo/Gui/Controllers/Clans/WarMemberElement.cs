/*
 * A carousel row for one clan war member. SetEnvironment stores the observing user's id and a
 * visit callback. It has to come before Init, because Init ends by deciding the row's tooltip
 * buttons from those values. Init shows the zero-based place as one-based, together with an icon,
 * level, damage and attack and defense counts.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Clans.Data;
using Rambo.Gui.Data;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class WarMemberElement : MonoBehaviour, ICarouselItem<WarMemberData>
    {
        [SerializeField] Text _name;
        [SerializeField] Text _level;
        [SerializeField] Text _place;
        [SerializeField] GameObject _placeBlock;
        [SerializeField] Image _placeImage;
        [SerializeField] PlacementChangeItem _placeChange;
        [SerializeField] Text _attacksAvailable;
        [SerializeField] Text _successDefenses;
        [SerializeField] Text _failedDefenses;
        [SerializeField] Text _damage;
        [SerializeField] ButtonHelpTooltip _tooltip;
        [SerializeField] Sprite[] _placeIcons;

        Action<string> _visitCallback;
        string _observerId;

        public RectTransform Rect
        {
            get { return transform as RectTransform; }
        }

        public WarMemberData Data
        {
            get; 
            private set;
        }

        public void SetEnvironment(string observerId, Action<string> visitCallback)
        {
            _observerId = observerId;
            _visitCallback = visitCallback;
        }

        public void Init(WarMemberData data)
        {
            Data = data;

            // The icon index is clamped into the array. With 3 icons, Place 5 uses index 2, and a
            // negative place uses index 0.
            _placeImage.sprite = _placeIcons[Mathf.Clamp(data.Place, 0, _placeIcons.Length - 1)];
            _placeImage.SetNativeSize();

            _name.text = data.PlayerData.Name;
            _level.text = Locale.TryGet("lvl_formatted", data.PlayerData.Level);
            _place.text = (data.Place + 1).ToString();
            _damage.text = Formatter.SplitNumber(data.Damage);
            // Counts are shown with an "x" prefix, so 3 attacks display as "x3".
            _attacksAvailable.text = "x" + data.AttacksAvailable;
            _successDefenses.text = "x" + data.SuccessDefenses;
            _failedDefenses.text = "x" + data.FailedDefenses;

            CreateButtons();
        }

        /// <summary>
        /// The tooltip is enabled only when the row belongs to someone other than the observer, a
        /// visit callback exists and the member has a non-empty map id. In every other case it is
        /// disabled.
        /// </summary>
        void CreateButtons()
        {
            if (_observerId != Data.PlayerData.UserId)
            {   
                var tooltipButtons = new List<ButtonCallbackEntry>();
                if (_visitCallback != null && !string.IsNullOrEmpty(Data.PlayerData.MapId))
                {
                    tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("chat_button_visit"), OnVisit));
                }

                if (tooltipButtons.Count > 0)
                {
                    // The handler sets up the tooltip with the member's name and the collected
                    // buttons when the tooltip is created, reading Data at that moment.
                    _tooltip.OnTooltipCreated += tooltip =>
                    {
                        tooltip.GetTooltipBehaviour<ClanMemberTooltip>().Init(Data.PlayerData.Name, null, tooltipButtons);
                    };

                    _tooltip.enabled = true;
                    return;
                }
            }

            _tooltip.enabled = false;
        }

        /// <summary>
        /// The tooltip is closed first, and then the member's map id goes to the visit callback.
        /// </summary>
        void OnVisit()
        {
            _tooltip.Close();

            if (_visitCallback != null)
            {
                _visitCallback(Data.PlayerData.MapId);
            }
        }

        void OnDestroy()
        {
            _visitCallback = null;
        }

        public void Clear()
        {
            
        }

        public void Destroy()
        {
        }
    }
}
