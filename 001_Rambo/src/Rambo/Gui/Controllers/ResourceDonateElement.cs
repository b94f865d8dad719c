/*
 * Per-resource donation control that keeps a slider, a text input and labels in step. The slider
 * and the input both go through SetValue. SetValue clamps the value to the limit from SetLimits,
 * updates every view and raises OnValueChanged with the resource name and the value. SetEnabled
 * switches between the slider view and a text-only disabled view.
 */
using Rambo.Gui.Controllers.Elements;
using Rambo.Utils;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class ResourceDonateElement : MonoBehaviour
    {
        [SerializeField]
        Image _image;
        [SerializeField]
        Text _sliderValue;
        [SerializeField]
        Text _sliderMaxValue;
        [SerializeField]
        Text _delimiter;
        [SerializeField]
        InputField _inputValue;
        [SerializeField]
        DonateSlider _slider;
        
        string _resource;
        /// <summary>
        /// Holds -1 until the first SetValue.
        /// </summary>
        int _value = -1;
        int _maxValue;

        public event Action<string, int> OnValueChanged;
        
        public void Init(string resource, Sprite icon)
        {
            _resource = resource;
            _image.sprite = icon;
        }

        public void SetValue(int value)
        {
            // Only the upper bound is clamped: with a limit of 500, 800 becomes 500.
            if (value > _maxValue)
            {
                value = _maxValue;
            }
            _value = value;

            _slider.value = _value;

            // Zero or less shows an empty input field rather than 0.
            if (_value > 0)
            {
                _inputValue.text = _value.ToString();
            }
            else
            {
                _inputValue.text = string.Empty;
            }

            _sliderValue.text = Formatter.SplitNumber(_value);

            // Raised on every call, even when the value is unchanged.
            if (OnValueChanged != null)
            {
                OnValueChanged(_resource, _value);
            }
        }

        public void SetLimits(int maxValue)
        {
            // The current value is not re-clamped here; the next SetValue does that.
            _maxValue = maxValue;
            _slider.maxValue = _maxValue;
            _sliderMaxValue.text = Formatter.SplitNumber(_maxValue);
        }

        public void SetEnabled(bool enabled, string disableText)
        {
            _inputValue.interactable = enabled;
            _slider.interactable = enabled;

            if (enabled)
            {
                _slider.SetActive(true);
                _sliderValue.gameObject.SetActive(true);
                _sliderMaxValue.gameObject.SetActive(true);
                _delimiter.text = "/";
            }
            else
            {
                _slider.SetActive(false);
                _sliderValue.gameObject.SetActive(false);
                _sliderMaxValue.gameObject.SetActive(false);
                // The disabled view swaps the separator for the given text and clears the input,
                // but the stored value is kept.
                _delimiter.text = disableText;
                _inputValue.text = string.Empty;
            }
        }

        public bool IsEnabled
        {
            get { return _slider.interactable; }
        }

        public int GetValue()
        {
            return _value;
        }

        public void OnSliderValueChanged()
        {
            SetValue((int)_slider.value);
        }

        public void OnInputValueChanged()
        {
            int value = 0;
            // Unparsable text such as "abc" leaves the value at 0, which then clears the field.
            Int32.TryParse(_inputValue.text, out value);
            SetValue(value);
        }
    }
}
