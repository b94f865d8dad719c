/*
 * Plays legacy Animation clips for abstract animation types. PlayAnimation picks one configured
 * item of the type by weight, sets its wrap mode and speed, and optionally plays its sound. For a
 * clip that does not loop, it starts a coroutine that calls onPlayed after the clip's length.
 * _current marks what is playing and is what IsPlaying reports. _doneCoroutine holds the pending
 * end callback, so a new play or StopAnimation cancels it before it fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elravan.Audio;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Rambo.Battle.Visualization
{
    /// <summary>
    /// Animator of skinned models: each animation type maps to clips of the model's legacy Animation,
    /// one of them picked by weight; a clip may come with a sound, which can be muted.
    /// </summary>
    public class SkinMeshAnimator : AnimatorBase
    {
        [Serializable]
        public class SkinAnimationItem
        {
            public AnimationType AnimationType;
            public string Clip;
            /// <summary>
            /// Relative chance among items of the same AnimationType; Pick shows how it is used.
            /// </summary>
            public float Weight = 1f;
            public bool Loop = true;
            /// <summary>
            /// Sound name passed to AudioSystem; an empty or null value plays nothing.
            /// </summary>
            public string Sound;
        }

        [SerializeField]
        private Animation _animation;
        [SerializeField]
        private GameObject _renderer;
        [SerializeField]
        private List<SkinAnimationItem> _animations = new List<SkinAnimationItem>();

        private SkinAnimationItem _current;
        /// <summary>
        /// Mutes every play on top of the per-call muteSound flag; SetPreviewMode also sets it and
        /// nothing here clears it.
        /// </summary>
        private bool _muteSound;
        /// <summary>
        /// Kept so each newly started clip gets the speed last set, not just the clip playing at
        /// the time.
        /// </summary>
        private float _speed = 1f;
        private Coroutine _doneCoroutine;

        public override GameObject RendererGameObject
        {
            // Falls back to this component's own GameObject when no renderer object is assigned.
            get { return _renderer != null ? _renderer : gameObject; }
        }

        public override bool IsPlaying
        {
            get { return _current != null; }
        }

        /// <summary>
        /// Has no effect for this animator.
        /// </summary>
        public override void SwitchToLow(bool low)
        {
        }

        public override void SetAnimationSpeed(float speed)
        {
            _speed = speed;
            if (_current != null && _animation != null)
                _animation[_current.Clip].speed = speed;
        }

        public void SetMuteSound(bool mute)
        {
            _muteSound = mute;
        }

        public override bool HasAnimation(AnimationType animationType)
        {
            return _animations.Exists(item => item.AnimationType == animationType);
        }

        /// <summary>
        /// The AnimatorBase overload never uses a random start.
        /// </summary>
        public override string PlayAnimation(AnimationType animationType, Action<AnimationType> onPlayed = null, bool muteSound = false)
        {
            return PlayAnimation(animationType, onPlayed, false, muteSound);
        }

        /// <summary>
        /// Plays a clip of the type, chosen by weight; with useRandomStart it starts at a random point
        /// (so that many copies do not move in step). Without a clip of the type onPlayed runs at once.
        /// onPlayed runs when a clip that does not loop ends.
        /// </summary>
        public string PlayAnimation(AnimationType animationType, Action<AnimationType> onPlayed, bool useRandomStart, bool muteSound)
        {
            var item = Pick(animationType);
            // With no matching item or no Animation, nothing changes and a non-null onPlayed is
            // called synchronously.
            if (item == null || _animation == null)
            {
                if (onPlayed != null)
                    onPlayed(animationType);
                return null;
            }

            // Cancels the previous clip's end callback, so it cannot clear _current or call an
            // older onPlayed after the switch.
            StopDone();
            _current = item;
            var state = _animation[item.Clip];
            state.wrapMode = item.Loop ? WrapMode.Loop : WrapMode.Once;
            state.speed = _speed;
            // Stops every clip first so only the chosen one plays.
            _animation.Stop();
            _animation.Play(item.Clip);
            if (useRandomStart)
                state.normalizedTime = Random.Range(0f, 1f);

            if (!muteSound && !_muteSound && !string.IsNullOrEmpty(item.Sound))
                AudioSystem.Instance.PlaySound(item.Sound);

            if (!item.Loop)
                _doneCoroutine = StartCoroutine(Done(item, state.length / Mathf.Max(_speed, 0.01f), onPlayed));
            return item.Clip;
        }

        public override void StopAnimation()
        {
            StopDone();
            _current = null;
            if (_animation != null)
                _animation.Stop();
        }

        public override void SetPreviewMode()
        {
            _muteSound = true;
        }

        private SkinAnimationItem Pick(AnimationType animationType)
        {
            // Weights 1 and 3 give a total of 4. A roll of 2.5 fails 2.5 < 1, drops to 1.5, and
            // 1.5 < 3 picks the second item, a 3 in 4 chance.
            var items = _animations.FindAll(item => item.AnimationType == animationType);
            float total = 0;
            foreach (var item in items)
                total += item.Weight;
            float roll = Random.Range(0f, total);
            foreach (var item in items)
            {
                if (roll < item.Weight)
                    return item;
                roll -= item.Weight;
            }
            // Reached when every weight is zero, because a roll of 0 is never below 0. The last
            // item is then taken, and null is returned only when the type has no items.
            return items.Count > 0 ? items[items.Count - 1] : null;
        }

        private IEnumerator Done(SkinAnimationItem item, float delay, Action<AnimationType> onPlayed)
        {
            yield return new WaitForSeconds(delay);
            _doneCoroutine = null;
            // Leaves _current alone if it no longer refers to this item.
            if (_current == item)
                _current = null;
            if (onPlayed != null)
                onPlayed(item.AnimationType);
        }

        private void StopDone()
        {
            if (_doneCoroutine != null)
            {
                StopCoroutine(_doneCoroutine);
                _doneCoroutine = null;
            }
        }
    }
}
