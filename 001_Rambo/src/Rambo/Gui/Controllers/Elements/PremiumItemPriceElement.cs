/*
 * Drives a premium price tag that shows either a fixed price text or a live countdown, restyled by
 * a named settings entry taken from an inspector list. Each of the three Init methods first
 * applies the settings for its id and hides the old-price label; InitSale then shows that label,
 * InitCommon writes static text, and InitTime starts a countdown. The countdown state is the
 * nullable start time _syncTime: SetSyncTime stops all running coroutines and, when a time is
 * given, starts a coroutine that rewrites the text every half second while _syncTime holds a
 * value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class PremiumItemPriceElement : MonoBehaviour
    {
        [SerializeField]
        RectTransform _textOffsetObj;

        [SerializeField]
        Image _slot;

        [SerializeField]
        Text _oldText;

        [SerializeField]
        Text _text;

        [SerializeField]
        Text _bottomText;

        [SerializeField]
        Settings[] _settings;


        /// <summary>
        /// Time.time at which the current countdown started, or null when the element shows static
        /// text; the coroutine checks it on every tick and stops rescheduling once it is null.
        /// </summary>
        float? _syncTime;

        /// <summary>
        /// The old-price label is switched on here; InitCommon and InitTime switch it off again,
        /// so reusing the element after a sale hides the old price.
        /// </summary>
        public void InitSale(string settingId, string text, string oldText, string bottomText = null)
        {
            InitCommon(settingId, text, bottomText);

            _oldText.gameObject.SetActive(true);
            _oldText.text = oldText;
        }

        public void InitCommon(string settingId, string text, string bottomText = null)
        {
            ApplySettings(settingId);

            if (_oldText != null)
                _oldText.gameObject.SetActive(false);

            _text.text = text;

            // Clearing the sync time stops any countdown left from an earlier InitTime, so it
            // cannot overwrite the static text on its next tick.
            SetSyncTime(null, 0);

            SetBottomText(bottomText);
        }

        public void InitTime(string settingId, long durationMs, string bottomText = null)
        {
            ApplySettings(settingId);

            if (_oldText != null)
                _oldText.gameObject.SetActive(false);

            // The remaining time is measured from now; _text is not written here, the coroutine's
            // first tick fills it.
            SetSyncTime(Time.time, durationMs);

            SetBottomText(bottomText);
        }

        void SetSyncTime(float? time, long duration)
        {
            _syncTime = time;

            // StopAllCoroutines stops every coroutine on this component, and the countdown chain
            // is the only one started here, so at most one countdown runs at a time.
            StopAllCoroutines();
            if (_syncTime.HasValue)
            {
                StartCoroutine(OnTimeUpdate(0f, duration));
            }
        }

        void SetBottomText(string bottomText)
        {
            if (_bottomText == null)
                return;

            // Null or empty text hides the bottom label instead of leaving an empty line visible.
            _bottomText.gameObject.SetActive(!string.IsNullOrEmpty(bottomText));
            
            _bottomText.text = bottomText;
        }

        /// <summary>
        /// Every entry whose id matches restyles the slot and text: its left and right paddings set
        /// the slot's horizontal offsets (the right one negated, so a padding of 10 gives
        /// offsetMax.x of -10), and TextOffset moves the left edge of the text, or of
        /// _textOffsetObj when assigned. If no entry matches, nothing is restyled but every entry's
        /// icon is hidden; if several match, the last one wins.
        /// </summary>
        void ApplySettings(string settingId)
        {
            foreach (var setting in _settings)
            {
                if (setting.Id == settingId)
                {
                    var rectTransform = (RectTransform)_slot.transform;
                    rectTransform.offsetMin = new Vector2(setting.SlotPaddingLeft, rectTransform.offsetMin.y);
                    rectTransform.offsetMax = new Vector2(-setting.SlotPaddingRight, rectTransform.offsetMax.y);
                    _slot.sprite = setting.SlotSprite;

                    var textRectTransform = (_textOffsetObj != null) ? _textOffsetObj : (RectTransform)_text.transform;
                    textRectTransform.offsetMin = new Vector2(setting.TextOffset, textRectTransform.offsetMin.y);
                    _text.color = setting.TextColor;
                    // The chosen size becomes both the font size and the best-fit maximum, so
                    // best-fit text cannot grow past it.
                    _text.resizeTextMaxSize = _text.fontSize = setting.TextSize;
                }

                if (setting.Icon != null)
                    setting.Icon.gameObject.SetActive(setting.Id == settingId);
            }
        }

        /// <summary>
        /// Each tick shows duration minus the milliseconds elapsed since _syncTime, e.g. duration
        /// 60000 with 12.5 s elapsed formats 47500, then starts a new coroutine for the next tick
        /// half a second later. The chain runs until _syncTime is null or SetSyncTime stops it.
        /// </summary>
        IEnumerator OnTimeUpdate(float delay, long duration)
        {
            yield return new WaitForSeconds(delay);

            if (_syncTime.HasValue)
            {
                _text.text = Rambo.Utils.Converter.MsToFormatedString(duration - (long)((Time.time - _syncTime.Value) * 1000), false, false);
                StartCoroutine(OnTimeUpdate(0.5f, duration));
            }
        }


        /// <summary>
        /// One inspector-configured style keyed by Id; defaults are an empty id and white text of
        /// size 20.
        /// </summary>
        [Serializable]
        class Settings
        {
            [SerializeField]
            string _id = string.Empty;

            [SerializeField]
            float _slotPaddingLeft;

            [SerializeField]
            float _slotPaddingRight;

            [SerializeField]
            float _textOffset;

            [SerializeField]
            Color _textColor = Color.white;

            [SerializeField]
            int _textSize = 20;

            [SerializeField]
            Sprite _slotSprite;

            [SerializeField]
            Image _icon;

            public string Id { get { return _id; } }
            public float SlotPaddingLeft { get { return _slotPaddingLeft; } }
            public float SlotPaddingRight { get { return _slotPaddingRight; } }
            public float TextOffset { get { return _textOffset; } }
            public Sprite SlotSprite { get { return _slotSprite; } }
            public Image Icon { get { return _icon; } }
            public Color TextColor { get { return _textColor; } }
            public int TextSize { get { return _textSize; } }
        }
    }
}
