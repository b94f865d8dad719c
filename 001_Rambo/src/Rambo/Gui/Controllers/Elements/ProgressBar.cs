/*
 * Base for animated bars. It remembers the bar image's starting rectangle in Awake and calls the
 * subclass's Recalculate only when a new value or capacity differs from the stored one.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Rambo.Gui.Controllers.Elements
{
    public abstract class ProgressBar : ProgresBase
    {
        [SerializeField]
        protected Image _progressBar;
        [SerializeField]
        protected float _fillDuration = 1.0f;

        protected float _progress;
        protected Rect _startRect;

        protected abstract void Recalculate(bool immediate);

        private void Awake()
        {
            if (_progressBar == null)
            	return;
            
            // _startRect keeps the bar's full size, which sliced bars scale by progress.
            var rectTransform = _progressBar.rectTransform;
            if (rectTransform != null)
                _startRect =  rectTransform.rect;;
        }

        public override void SetValue(long value, bool immediate = false)
        {
            // The comparison is made before the base call stores the value, since afterwards the
            // two would always match; setting the same value again does nothing.
            var needToRecalculate  = (value != _currentValue);

            base.SetValue(value, immediate);

            if (needToRecalculate)
                Recalculate(immediate);
        }

        public override void SetCapacity(long value)
        {
            var needToRecalculate  = (value != _capacity);

            base.SetCapacity(value);

            // A capacity change always recalculates with immediate set, so it is not animated.
            if (needToRecalculate)
                Recalculate(true);
        }
    }
}
