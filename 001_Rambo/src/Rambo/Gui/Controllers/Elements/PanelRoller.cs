/*
 * Animates a panel's height between a collapsed and an expanded size, each read from a callback at
 * click time. Init must run first; until then OnRollClicked does nothing. Each click stops any
 * running animation, fires Expanding or Collapsing, then either tweens the RectTransform's height
 * over _animationTime with the AnimatePanel coroutine or, at quality level 0, sets it at once. A
 * completion callback then fires Expanded or Collapsed and clears _coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    public class PanelRoller : MonoBehaviour
    {
        [SerializeField] private float _animationTime = 0.3f;
        [SerializeField] private RectTransform _rectTransform;

        /// <summary>
        /// Holds the running animation so the next click can stop it; it is null when no animation
        /// is running.
        /// </summary>
        private IEnumerator _coroutine;

        private Func<float> _collapsedHeightAccessor;
        private Func<float> _expandedHeightAccessor;
        private bool _inited;

        public event Action Expanding;
        public event Action Expanded;
        public event Action Collapsing;
        public event Action Collapsed;

        public bool IsExpanded { get; private set; }

        public void Init(Func<float> collapsedHeightAccessor, Func<float> expandedHeightAccessor)
        {
            _inited = true;

            _collapsedHeightAccessor = collapsedHeightAccessor;
            _expandedHeightAccessor = expandedHeightAccessor;
        }


        /// <summary>
        /// If an expansion is interrupted, IsExpanded is still false, so the next click expands
        /// again from the current height instead of collapsing.
        /// </summary>
        public void OnRollClicked()
        {
            if (!_inited)
            {
                return;
            }
            if (_coroutine != null)
            {
                // A stopped coroutine never runs its onFinish, so Expanded or Collapsed is not
                // raised for an interrupted roll.
                StopCoroutine(_coroutine);
                _coroutine = null;
            }

            Action onFinish;
            float toSize;
            if (!IsExpanded)
            {
                if (Expanding != null)
                {
                    Expanding();
                }

                toSize = _expandedHeightAccessor();

                onFinish = () =>
                {
                    IsExpanded = true;
                    if (Expanded != null)
                    {
                        Expanded();
                    }
                    _coroutine = null;
                };
            }
            else
            {
                // IsExpanded becomes false as soon as collapsing starts, while it only becomes
                // true when expanding finishes.
                IsExpanded = false;

                if (Collapsing != null)
                {
                    Collapsing();
                }

                toSize = _collapsedHeightAccessor();

                onFinish = () =>
                {
                    if (Collapsed != null)
                    {
                        Collapsed();
                    }
                    _coroutine = null;
                };
            }
            // At quality level 0 the tween is skipped: the final height is set and the callbacks
            // run in the same call.
            if (QualitySettings.GetQualityLevel() != 0)
            {
                _coroutine = AnimatePanel(_rectTransform, toSize, _animationTime, onFinish);
                StartCoroutine(_coroutine);
            }
            else
            {
                _rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, toSize);
                onFinish();
            }
        }

        /// <summary>
        /// Starts from the panel's current height, so a roll that interrupts another continues from
        /// where the first one stopped.
        /// </summary>
        private IEnumerator AnimatePanel(RectTransform panel, float toHeight, float animationTime, Action onFinish)
        {
            float startHeight = panel.sizeDelta.y;

            float timePass = 0;
            // Mathf.Lerp clamps t to [0,1], so the last frame, where timePass passes
            // animationTime, does not overshoot. For example, with 0.3 s and 0.1 s frames, the
            // height moves a third of the way each frame.
            while (timePass <= animationTime)
            {
                timePass += Time.deltaTime;
                panel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Lerp(startHeight, toHeight, (timePass / animationTime)));
                
                yield return null;
            }
            // Sets the exact target height so frame-step rounding leaves no gap before onFinish
            // runs.
            panel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, toHeight);

            onFinish();
        }

        private void OnDestroy()
        {
            Expanding = null;
            Expanded = null;
            Collapsing = null;
            Collapsed = null;
            _coroutine = null;
            _collapsedHeightAccessor = null;
            _expandedHeightAccessor = null;
        }
    }
}
