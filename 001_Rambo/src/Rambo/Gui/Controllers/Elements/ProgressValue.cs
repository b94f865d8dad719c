/*
 * Shows a plain value-and-capacity label, rewritten on every SetValue or SetCapacity, with helpers
 * to place it, read its size and set its icon. It has no animation; the format receives the value
 * as argument 0 and the capacity as argument 1.
 */
using UnityEngine;
using Rambo.Utils;


namespace Rambo.Gui.Controllers.Elements
{
    public class ProgressValue : ProgresBase
    {
        [SerializeField]
        RectTransform _rectTransform;

        public override void SetValue(long value, bool immediate = false)
        {
            base.SetValue(value, immediate);

            // Argument 0 is the current value with digit grouping; argument 1 is the capacity.
            _valueText.text = string.Format(_format, Formatter.SplitNumber(_currentValue), _capacity);
        }

        public override void SetCapacity(long value)
        {
            base.SetCapacity(value);

            _valueText.text = string.Format(_format, _currentValue, _capacity);
        }

        public void SetPos(Vector2 pos)
        {
            if (_rectTransform == null)
                return;

            _rectTransform.anchoredPosition = pos;
        }

        public Vector2 GetSize()
        {
            // Without a rect transform the size is zero, and SetPos does nothing.
            if (_rectTransform == null)
                return Vector2.zero;

            return _rectTransform.sizeDelta;
        }

        public void SetIcon(Sprite icon)
        {
            if (_valueImage == null)
                return;

            _valueImage.sprite = icon;
        }
    }
}
