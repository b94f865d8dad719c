/*
 * Animates a resource bar from its current progress to a new value/capacity ratio over
 * _fillDuration seconds, either by filling an image or by stretching its width from the starting
 * rectangle. Recalculate sets the start and target of the tween and clears _recalculated; Update
 * then redraws each frame until the drawn progress reaches the target. Start and Reset each draw
 * once directly.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Rambo.Utils;


namespace Rambo.Gui.Controllers.Elements
{
    public class ResourceProgresBar : ProgressBar
    {
        [SerializeField]
        bool _sliced;

        /// <summary>
        /// _startProgress and _startTime mark where and when the current tween began; _curProgress
        /// is the progress last drawn.
        /// </summary>
        float _startProgress = 0f;
        float _curProgress = 0f;
        float _startTime = 0f;

        /// <summary>
        /// Set once the drawn progress equals the target, which stops Update from redrawing until
        /// the next Recalculate or Reset.
        /// </summary>
        bool _recalculated = false;

        protected override void Recalculate(bool immediate)
        {
            // The tween restarts from the progress drawn now, so a value change mid-animation
            // continues from where the bar is.
            _startTime = Time.time;
            _startProgress = _curProgress;

            // With a capacity of zero or less, progress is forced to 0, with or without the
            // immediate flag.
            if (_capacity > float.Epsilon)
            {
                // e.g. value 30 with capacity 120 gives a target of 0.25.
                _progress = (float)_currentValue / (float)_capacity;
            }
            else
            {
                _progress = _startProgress = 0f;
            }

            if (immediate)
            {
                // Immediate mode makes start and target equal, so the next draw shows the target
                // at once.
                _startProgress = _progress;
            }

            _recalculated = false;
        }

        public void Start()
        {
            if (_sliced)
            {
                SlicedUpdate();
            }
            else
            {
                FilledUpdate();
            }
        }

        public void Update()
        {
            if (_recalculated)
            {
                return;
            }

            if (_sliced)
	        {
		        SlicedUpdate();
	        }
            else
            {
                FilledUpdate();
            }

            _recalculated = (Math.Abs(_curProgress - _progress) <= float.Epsilon);
        }

        public override void Reset()
        {
            base.Reset();
            // Reset draws zero progress straight away; Update then draws once more and stops.
            _progress = _startProgress = _startTime = 0;
            _recalculated = false;

            if (_sliced)
            {
                SlicedUpdate();
            }
            else
            {
                FilledUpdate();
            }
        }

        void FilledUpdate()
        {
            // Lerp clamps its factor, so after _fillDuration seconds the bar stays at the target;
            // e.g. from 0.2 to 0.6 over 1 s, 0.5 s in draws 0.4. The label shows capacity times
            // drawn progress, rounded, not the raw value.
            _curProgress = Mathf.Lerp(_startProgress, _progress, (Time.time - _startTime) / _fillDuration);

            SetText(string.Format(_format, Formatter.SplitNumber(Mathf.RoundToInt(_capacity * _curProgress)), Formatter.SplitNumber(_capacity)));
            _progressBar.fillAmount = _curProgress;
        }

        void SlicedUpdate()
        {
            _curProgress = Mathf.Lerp(_startProgress, _progress, (Time.time - _startTime) / _fillDuration);

            SetText(string.Format(
                _format,
                Formatter.SplitNumber(Mathf.RoundToInt(_capacity * _curProgress)),
                Formatter.SplitNumber(_capacity)));
            
            // Width scales the rectangle captured in Awake, so progress 0.5 gives half the
            // starting width at the starting height.
            var newWidth = _startRect.width * _curProgress;
            _progressBar.rectTransform.sizeDelta = new Vector2(newWidth, _startRect.height);
        }

        void SetText(string text)
        {
            if (_valueText == null)
                return;

            _valueText.text = text;
        }
    }
}
