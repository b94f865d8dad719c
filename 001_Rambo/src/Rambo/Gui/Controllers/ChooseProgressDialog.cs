/*
 * Shows a modal dialog for choosing between two conflicting player progress records, one record at
 * a time. Init decides which record is recommended and which is the other, then renders the
 * recommended one. Switch swaps the shown record between those two, and each render refills the
 * labels, the button tint and the platform icon from the record's data. Select raises Selected
 * with the user id of the record on screen.
 */
using System;
using System.Collections.Generic;
using Elravan.Social;
using Rambo.Auth;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;
using Rambo.SharedLogic;
using Elravan.Locale;

namespace Rambo.Gui.Controllers
{
    public class ChooseProgressDialog : GuiController
    {
        [SerializeField]
        private Text _levelValueText;
        [SerializeField]
        private Text _ratingText;
        [SerializeField]
        private Text _realText;
        [SerializeField]
        private Text _notRecommendedText;
        [SerializeField]
        private Image _selectButtonImage;
        [SerializeField]
        private Text _selectButtonText;
        [SerializeField]
        private Image _socialIcon;
        [SerializeField]
        private Text _socialText;
        [SerializeField]
        private GameObject _ratingObject;
        [SerializeField]
        private GameObject _realObject;
        [SerializeField]
        private Text _newProgressText;
        [SerializeField]
        private SpritesMap _spriteMap;

        /// <summary>
        /// The record currently rendered. It is always either _recommended or _other, and Select
        /// reads it.
        /// </summary>
        private ConflictResolverPlayerData _current;
        private ConflictResolverPlayerData _recommended;
        private ConflictResolverPlayerData _other;

        /// <summary>
        /// Receives the shown record's AuthData.UserId, or null when that record has no AuthData.
        /// </summary>
        public event Action<string> Selected;

        private void Awake()
        {
            // Set in Awake so the dialog is modal before Init is called.
            IsModal = true;
        }

        public void Init(ConflictResolverPlayerData first, ConflictResolverPlayerData second)
        {
            // When both records have auth data, experience decides. Otherwise, the record with
            // auth data is recommended. If neither has auth data, second is recommended and first
            // becomes the other.
            if (first.AuthData != null && second.AuthData != null)
            {
                _recommended = ChooseRecommended(first, second);
                // Compared by reference, so when first is recommended the other is second, and
                // vice versa.
                _other = first != _recommended ? first : second;
            }
            else
            {
                _recommended = first.AuthData == null ? second : first;
                _other = first.AuthData == null ? first : second;
            }
            InitCommon();
            InitWithPlayerInfo(_recommended);
        }

        private ConflictResolverPlayerData ChooseRecommended(ConflictResolverPlayerData first, ConflictResolverPlayerData second)
        {
            // First wins only with info data and either no info data on second or strictly more
            // experience. For example, 500 against 300 picks first, while 300 against 300 picks
            // second. If first has no info data, second is returned even if it also has none.
            if (first.InfoData != null && (second.InfoData == null || first.InfoData.Experience > second.InfoData.Experience))
            {
                return first;
            }
            return second;
        }

        private void InitCommon()
        {
            var levelString = new List<int> { 0 };
            foreach (PlayerLevelDef level in _logic.Defs.playerLevelsTable)
            {
                levelString.Add(level.exp);
            }
        }

        private void InitWithPlayerInfo(ConflictResolverPlayerData data)
        {
            _current = data;
            // A record without info data is shown as new progress at level 1, with rating and
            // real-value blocks hidden.
            if (_current.InfoData == null)
            {
                _ratingObject.SetActive(false);
                _realObject.SetActive(false);
                _newProgressText.gameObject.SetActive(true);
                _levelValueText.text = "1";
            }
            else
            {
                _ratingObject.SetActive(true);
                _realObject.SetActive(true);
                _newProgressText.gameObject.SetActive(false);
                // GetLevel's result gets 1 added before display. For example, a result of 4 shows
                // as level 5.
                _levelValueText.text = (_logic.Queries.GetLevel(_current.InfoData.Experience) + 1).ToString();
                _ratingText.text = data.InfoData.Rating.ToString();
                _realText.text = data.InfoData.Real.ToString();
            }
            // Only the other record shows the not-recommended label and a white select button. The
            // recommended one gets the tinted color.
            _notRecommendedText.gameObject.SetActive(_current != _recommended);
            _selectButtonImage.color = _current != _recommended ? Color.white : new Color(0.843f, 1.0f, 0.0f);
            // The dictionary indexer throws KeyNotFoundException for any platform without an entry
            // in _platformData.
            _selectButtonText.text = _platformData[data.Platform].ButtonTextId.TryGet();
            _socialText.text = _platformData[data.Platform].TextId.TryGet();
            _socialText.color = _platformData[data.Platform].Color;
            // The sprite is looked up by the platform enum's name. SetNativeSize then resizes the
            // icon to that sprite.
            _socialIcon.sprite = _spriteMap.GetSprite(data.Platform.ToString());
            _socialIcon.SetNativeSize();
        }

        public void Select()
        {
            // With no subscribers, the click does nothing.
            if (Selected == null)
            {
                return;
            }
            string userId = null;
            if (_current != null && _current.AuthData != null)
                userId = _current.AuthData.UserId;
            Selected(userId);
        }

        public void Switch()
        {
            // Toggles between the two records. Two calls return the dialog to the record it
            // started from.
            InitWithPlayerInfo(_current == _recommended ? _other : _recommended);
        }

        public override bool OnAndroidBackButton()
        {
            return true;
        }

        /// <summary>
        /// Maps each supported platform to the localization keys for its label and button, plus the
        /// label color. None, GameCenter and Google share one color.
        /// </summary>
        private readonly Dictionary<SocialPlatform, SocialPlatformLabelData> _platformData = new Dictionary<SocialPlatform, SocialPlatformLabelData>
        {
            {
                SocialPlatform.None, new SocialPlatformLabelData
                {
                    TextId = "social_device",
                    ButtonTextId = "choose_progress_continue_with_device",
                    Color = new Color(0.3677156f, 0.2536869f, 0.4537061f)
                }
            },
            {
                SocialPlatform.Facebook, new SocialPlatformLabelData
                {
                    TextId = "social_facebook",
                    ButtonTextId = "choose_progress_continue_with_facebook",
                    Color = new Color(0.1923077f, 0.2231195f, 0.4433163f)
                }
            },
            {
                SocialPlatform.GameCenter, new SocialPlatformLabelData
                {
                    TextId = "social_game_center",
                    ButtonTextId = "choose_progress_continue_with_game_center",
                    Color = new Color(0.3677156f, 0.2536869f, 0.4537061f)
                }
            },
            {
                SocialPlatform.Google, new SocialPlatformLabelData
                {
                    TextId = "social_google",
                    ButtonTextId = "choose_progress_continue_with_google",
                    Color = new Color(0.3677156f, 0.2536869f, 0.4537061f)
                }
            },
        };

        private class SocialPlatformLabelData
		{
            public string TextId { get; set; }
            public string ButtonTextId { get; set; }
            public Color Color { get; set; }
        }
    }
}
