/*
 * A UI toggle that plays a click sound and gives a short squeeze-and-bounce scale animation when
 * pressed. A press shrinks the element from its resting scale to a smaller scale. A release grows
 * it to a larger scale and then returns it to rest, with the second step chained through the first
 * step's finish callback. Only one scale coroutine runs at a time, tracked in _scaleAnimation, and
 * starting a new one stops the old one. Each step also shifts anchoredPosition so the element
 * seems to scale about AnimationPivot rather than its own pivot.
 */
using Elravan.Audio;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Tutorial
{
    [ExecuteInEditMode]
    [AddComponentMenu("UI/SpecialToggle")]
    public class SpecialToggle : Toggle
    {
        public string ClickSound;
        /// <summary>
        /// Start forces this to false at the lowest quality level, whatever the inspector value is.
        /// </summary>
        public bool EnableAnimation = true;

        /// <summary>
        /// Normalized point the animation appears to scale about. When it equals the RectTransform
        /// pivot, GetCorrectPositionByScale adds no position offset.
        /// </summary>
        public Vector2 AnimationPivot = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// These three are multipliers on the resting scale. They are not absolute scales.
        /// </summary>
        protected Vector3 _settingMinAnimationScale = new Vector3(0.95f, 0.95f, 0.95f);
        protected Vector3 _settingNormalAnimationScale = new Vector3(1, 1, 1);
        protected Vector3 _settingMaxAnimationScale = new Vector3(1.05f, 1.05f, 1.05f);

        /// <summary>
        /// Zero means "not computed yet". The first animated press fills these from
        /// transform.localScale, and they are never recomputed after that.
        /// </summary>
        protected Vector3 _minAnimationScale = Vector3.zero;
        protected Vector3 _normalAnimationScale = Vector3.zero;
        protected Vector3 _maxAnimationScale = Vector3.zero;
        /// <summary>
        /// Set on an animated press and cleared only when the final release step finishes.
        /// ResetPressed checks it to decide whether a snap-back is needed.
        /// </summary>
        protected bool _pointerPressed;

        AudioLibrary _defaultClickSound = AudioLibrary.Sound_click;
        IEnumerator _scaleAnimation = null;

        protected override void Start()
        {
            base.Start();
            if (QualitySettings.GetQualityLevel() == 0)
            {
                EnableAnimation = false;
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Puts the element back at its resting scale and position if it was disabled partway
            // through a press or bounce, so it does not stay shrunk.
            ResetPressed();
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            // The toggle still changes state through base.OnPointerClick. Only the sound waits
            // until the audio bundles are loaded.
            if (!RamboAudioBundleLoader.Instance.HasLoadedBundles())
            {
                return;
            }
            if (string.IsNullOrEmpty(ClickSound))
            {
                AudioSystem.Instance.PlaySound(_defaultClickSound);
            }
            else
            {
                AudioSystem.Instance.PlaySound(ClickSound);
            }
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            if (!EnableAnimation || !interactable)
            {
                return;
            }

            _pointerPressed = true;
            // Example: localScale (2,2,1) gives normal (2,2,1), min (1.9,1.9,0.95) and max
            // (2.1,2.1,1.05).
            if (_normalAnimationScale == Vector3.zero)
            {
                _normalAnimationScale = _settingNormalAnimationScale;
                _normalAnimationScale.Scale(transform.localScale);

                _minAnimationScale = _settingMinAnimationScale;
                _minAnimationScale.Scale(_normalAnimationScale);

                _maxAnimationScale = _settingMaxAnimationScale;
                _maxAnimationScale.Scale(_normalAnimationScale);
            }

            // The shrink always starts from the resting scale, even if a release bounce is still
            // running, so a quick re-press restarts cleanly.
            StartScaleAnimation(_normalAnimationScale, _minAnimationScale, 0.05f);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            if (!EnableAnimation || !interactable)
            {
                return;
            }

            // Min to max, then max to normal, 0.05 s each. _pointerPressed clears only after both
            // steps.
            StartScaleAnimation(_minAnimationScale, _maxAnimationScale, 0.05f, () =>
            {
                StartScaleAnimation(_maxAnimationScale, _normalAnimationScale, 0.05f, () =>
                {
                    _pointerPressed = false;
                });
            });
        }

        private void StartScaleAnimation(Vector3 from, Vector3 to, float time, Action onFinish = null)
        {
            // Stopping first keeps two coroutines from writing localScale and anchoredPosition at
            // the same time.
            StopScaleAnimation();

            _scaleAnimation = ScaleAnimation(from, to, time, onFinish);
            StartCoroutine(_scaleAnimation);
        }

        private void StopScaleAnimation()
        {
            if (_scaleAnimation != null)
            {
                StopCoroutine(_scaleAnimation);
                _scaleAnimation = null;
            }
        }

        private IEnumerator ScaleAnimation(Vector3 scaleFrom, Vector3 scaleTo, float time, Action onFinish = null)
        {
            var rectTransform = (RectTransform)transform;
            float timePass = 0;
            float progress = 0;
            // Both target positions are measured against the scale and position at the moment the
            // coroutine starts. This keeps the offsets consistent even when a step begins partway
            // through another.
            var positionFrom = GetCorrectPositionByScale(rectTransform.localScale, scaleFrom);
            var positionTo = GetCorrectPositionByScale(rectTransform.localScale, scaleTo);

            // progress can exceed 1 on the last pass. Vector3.Lerp clamps t, so the final frame
            // lands exactly on scaleTo and positionTo.
            while (progress <= 1.0f)
            {
                progress = timePass / time;
                rectTransform.localScale = Vector3.Lerp(scaleFrom, scaleTo, progress);
                rectTransform.anchoredPosition = Vector2.Lerp(positionFrom, positionTo, progress);
                yield return null;
                timePass += Time.deltaTime;
            }
            // Cleared before onFinish runs. A chained StartScaleAnimation in the callback then
            // finds nothing to stop and does not stop this still-running coroutine.
            _scaleAnimation = null;
            if (onFinish != null)
            {
                onFinish();
            }
        }

        /// <summary>
        /// offset = (currentScale - scale) × sizeDelta × (AnimationPivot - pivot). Example: size
        /// (100,40), pivot (0,0), AnimationPivot (0.5,0.5), scale 1 to 0.95 gives offset (2.5,1),
        /// which keeps the centre fixed. The z component is dropped when converting to Vector2.
        /// </summary>
        private Vector2 GetCorrectPositionByScale(Vector3 currentScale, Vector3 scale)
        {
            var rectTransform = (RectTransform)transform;
            Vector2 deltaPosition = currentScale - scale;
            Vector2 size = rectTransform.sizeDelta;
            deltaPosition.Scale(size);
            deltaPosition.Scale(AnimationPivot - rectTransform.pivot);
            return rectTransform.anchoredPosition + deltaPosition;
        }

        private void ResetPressed()
        {
            // Nothing is done unless a press is in progress, because _normalAnimationScale may
            // still be zero.
            if (_pointerPressed)
            {
                var rectTransform = (RectTransform)transform;
                rectTransform.anchoredPosition = GetCorrectPositionByScale(rectTransform.localScale, _normalAnimationScale);
                rectTransform.localScale = _normalAnimationScale;
            }
        }
    }
}
