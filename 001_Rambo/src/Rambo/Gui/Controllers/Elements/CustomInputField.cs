/*
 * Wraps a Unity InputField. Every edit is filtered and written back through Text, which raises
 * Changed only on a real change. The wrapper also dims the field when disabled, pulses the
 * placeholder color endlessly, and can blink the placeholder and input text toward a given color.
 * Awake must run before edits, since it installs OnChanged as the field's change listener.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    [RequireComponent(typeof (InputField))]
    public class CustomInputField : MonoBehaviour
    {
        public event Action<string> Changed;

        [SerializeField] private Color _placeholderColor1 = new Color(0.75686276F, 0.75686276F, 0.75686276F);
        [SerializeField] private Color _placeholderColor2 = Color.white;

        [SerializeField] private Image _back;
        [SerializeField] private InputField _field;
        [SerializeField] private Text _placeholder;

        private Regex _allowedCharsRegex;

        private string _text;

        private bool _enabled;

        /// <summary>
        /// Text color captured at the first blink and reused by later blinks as the color to return
        /// to.
        /// </summary>
        private Color? _initialColor;
        /// <summary>
        /// Current blink phase; null means no blink is running and ends the Blink loop.
        /// </summary>
        private int? _blinkCnt;
        private const float _blinkTime = 0.5F;

        private Coroutine _blinkCoroutine;

        public string Text
        {
            get { return _text; }
            set
            {
                // Compared before assigning, so setting the same text still refreshes the field
                // but raises no Changed.
                bool isChanged = _text != value;
                _text = value;
                _field.text = _text;
                if (isChanged && Changed != null)
                    Changed(_text);
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                _field.enabled = _enabled;
                if (_placeholder != null)
                    _placeholder.color = SetAlpha(_placeholder.color, !_enabled ? 0.5F : 1.0F);
                if (_back != null)
                    _back.color = SetAlpha(_back.color, !_enabled ? 0.5F : 1.0F);
            }
        }

        public string Placeholder
        {
            get { return _placeholder == null ? null : _placeholder.text; }
            set
            {
                if (_placeholder != null)
                    _placeholder.text = value;
            }
        }

        /// <summary>
        /// Blink placeholder's and input texts color.
        /// </summary>
        /// <param name="color">New text color.</param>
        public void Blink(Color color)
        {
            if (_blinkCoroutine != null)
            {
                // Stops a running blink first so two coroutines do not drive the same colors, then
                // starts one with two blinks.
                this.StopCoroutine(_blinkCoroutine);
            }
            _blinkCoroutine = this.StartCoroutine(Blink(color, 2));
        }

        private Color SetAlpha(Color c, float a)
        {
            return new Color(c.r, c.g, c.b, a);
        }

        private void Awake()
        {
            // A new event with OnChanged as its only listener replaces the field's existing change
            // event.
            InputField.OnChangeEvent evt = new InputField.OnChangeEvent();
            evt.AddListener(OnChanged);
            _field.onValueChange = evt;

            // Blink placeholder's text if it is not null.
            if (_placeholder != null && _placeholderColor1 != _placeholderColor2)
            {
                this.StartCoroutine(BlinkPlaceholder());
            }
        }

        public void SetAllowedChars(string pattern)
        {
            // Every match of the pattern is deleted in OnChanged, so the pattern must match the
            // characters to remove.
            _allowedCharsRegex = new Regex(pattern);
        }

        public void SetFocus()
        {
            _field.Select();
            _field.ActivateInputField();
        }

        private void OnChanged(string text)
        {
            string newText = CharsValidator.RemoveNonCharacters(_field.text);
            // CharsValidator filtering runs first, then the regex removes its matches; with no
            // regex only the first step applies.
            newText = _allowedCharsRegex == null ? newText : _allowedCharsRegex.Replace(newText, string.Empty);
            Text = newText;

            // fix caret position after text change
            InputField.LineType initialLineType = _field.lineType;
            _field.lineType = InputField.LineType.MultiLineSubmit;
            _field.textComponent.SetAllDirty();
            _field.lineType = initialLineType;
        }

        private IEnumerator Blink(Color color, int blinkCount)
        {
            // This check runs on the first MoveNext, when StartCoroutine begins the iterator, not
            // when Blink(color, count) is called.
            if (blinkCount <= 0)
            {
                throw new Exception("blinkCount must be greater than 0");
            }

            if (_initialColor == null)
            {
                _initialColor = _field.textComponent.color;
            }

            _blinkCnt = 0;
            float timePass = 0F;
            LerpColorData placeholderLerpData = new LerpColorData
                                                    {
                                                        Text = _placeholder, 
                                                        InitialColor = _placeholderColor1, 
                                                        ResultingColor = color
                                                    };
            LerpColorData textLerpData = new LerpColorData
                                             {
                                                 Text = _field.textComponent,
                                                 InitialColor = _initialColor.Value,
                                                 ResultingColor = color
                                             };
            // Each half-cycle lasts _blinkTime seconds and counts one phase; blinkCount 2 gives
            // four phases, about two seconds, after which the counter becomes null and the loop
            // stops.
            while (_blinkCnt != null)
            {
                timePass += Time.deltaTime;

                // blink placeholder
                LerpTextColor(placeholderLerpData, timePass);

                // blink text
                LerpTextColor(textLerpData, timePass);

                if (timePass > _blinkTime)
                {
                    timePass = 0F;
                    _blinkCnt++;
                    if (_blinkCnt >= blinkCount*2)
                    {
                        _blinkCnt = null;
                    }
                }

                yield return null;
            }
        }

        private void LerpTextColor(LerpColorData lerpData, float time)
        {
            Text text = lerpData.Text;
            if (text == null)
                return;
            // Even phases fade toward ResultingColor, from StartColor in phase 0 and from
            // InitialColor after that; odd phases fade back to InitialColor. Color.Lerp clamps
            // time / _blinkTime, so a frame past 0.5 seconds stays at the end color.
            text.color = _blinkCnt % 2 == 0 && _blinkCnt != null ? Color.Lerp(_blinkCnt == 0 ? lerpData.StartColor : lerpData.InitialColor, lerpData.ResultingColor, time / _blinkTime) : Color.Lerp(lerpData.ResultingColor, lerpData.InitialColor, time / _blinkTime);
        }

        private IEnumerator BlinkPlaceholder()
        {
            float timePass = 0; 
            while (true)
            {
                timePass += Time.deltaTime;
                // Ping-pongs between the two placeholder colors by swapping the ends every
                // _blinkTime; it stops only when Unity stops the coroutine, for example when the
                // object is deactivated.
                _placeholder.color = Color.Lerp(_placeholderColor1, _placeholderColor2, timePass/_blinkTime);

                if(timePass > _blinkTime)
                {
                    Color tmp = _placeholderColor1;
                    _placeholderColor1 = _placeholderColor2;
                    _placeholderColor2 = tmp;
                    timePass = 0;
                }

                yield return null;
            }
        }

        private class LerpColorData
        {
            public Text Text
            {
                get { return _text; }
                set
                {
                    _text = value;
                    // StartColor is the text's color at the moment Text is assigned, so the
                    // initializers in Blink capture the color just before blinking starts.
                    if (_text != null)
                        StartColor = _text.color;
                }
            }
            private Text _text;

            public Color InitialColor { get; set; }

            public Color ResultingColor { get; set; }

            public Color StartColor { get; private set; }
        }
    }
}
