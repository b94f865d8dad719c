/*
 * Plays mesh flipbooks by swapping the MeshFilter's mesh every 1 / (frameRate * speed) seconds.
 * The public PlayAnimation picks among clips of the requested type, skipping a DontPlayTwice clip
 * that is already current, and takes either the first or a weighted random one. It then restarts
 * at frame -1 and runs Update at once, so frame 0 shows immediately. AnimationDone is raised each
 * time a clip runs past its last frame, and a non-looping clip then stops. Frames advance only
 * after SwitchToLow has chosen mesh lists.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Rambo.Battle.Visualization
{
    public class MeshAnimator : AnimatorBase
    {
        [SerializeField]
        private float _frameRate;

        [SerializeField]
        private List<AnimationItem> _animations;

        [SerializeField]
        private MeshFilter _renderer;

        private float _animSpeed = 1f;
        private int _curMesh;

        public AnimationItem _curAnimation;
        private float _secPerFrame;
        private float _nextSwitch;
        public override GameObject RendererGameObject
        {
            get { return _renderer.gameObject; }
        }
        public override bool IsPlaying
        {
            get { return _curAnimation != null; }
        }
        public string CurrentAnimationId
        {
            get { return _curAnimation == null ? null : _curAnimation.Id; }
        }
        public AnimationType CurrentAnimationType
        {
            get { return _curAnimation != null ? _curAnimation.AnimationType : AnimationType.None; }
        }
        private event Action _animationDone;
        public event Action AnimationDone
        {
            add { _animationDone += value; }
            remove { _animationDone -= value; }
        }

        public override void SwitchToLow(bool low)
        {
            foreach (var anim in _animations)
            {
                anim.SwitchToLow(low);
            }
        }

        public override bool HasAnimation(AnimationType animationType)
        {
            return _animations.Find(item => item.AnimationType == animationType) != null;
        }
        
        public void Start()
        {
            CalculateSecPerFrame();
            // A random delay of up to 0.3 s spreads the first frame switches across instances;
            // PlayAnimation resets the switch time anyway.
            _nextSwitch = Time.time + _secPerFrame + Random.Range(0, 0.3f);
        }

        private void Update()
        {
            if (_curAnimation == null || _curAnimation.Meshes == null || Time.time < _nextSwitch)
                return;

            _nextSwitch = Time.time + _secPerFrame;
            _curMesh++;

            // Past the last frame AnimationDone fires. A looping clip then wraps by subtracting
            // the frame count, so frame 3 of a 3-frame clip shows frame 0 again.
            if (_curMesh >= _curAnimation.Meshes.Count)
            {
                if (_animationDone != null)
                    _animationDone();

                if (!_curAnimation.Loop)
                {
                    _curAnimation = null;
                    return;
                }
            }

            while (_curMesh >= _curAnimation.Meshes.Count)
                _curMesh -= _curAnimation.Meshes.Count;

            _renderer.mesh = _curAnimation.Meshes[_curMesh];
        }

        public override void SetAnimationSpeed(float speed)
        {
            _animSpeed = speed;
            CalculateSecPerFrame();
        }

        /// <summary>
        /// At 20 fps and speed 2 a frame lasts 0.025 s. A frame rate or speed of 0 makes the
        /// interval infinite, so frames stop advancing.
        /// </summary>
        private void CalculateSecPerFrame()
        {
            _secPerFrame = 1f/(_frameRate*_animSpeed);
        }

        public override string PlayAnimation(AnimationType animationType, Action<AnimationType> onPlayed = null, bool muteSound = false)
        {
            return PlayAnimation(animationType, onPlayed, true, muteSound);
        }

        public string PlayAnimation(AnimationType animationType, Action<AnimationType> onPlayed, bool useRandom, bool muteSound)
        {
            var animations = new List<AnimationItem>();
            foreach (var animation in _animations)
            {
                if (animation.AnimationType == animationType)
                {
                    animations.Add(animation);
                }
            }

            var filteredAnimations = new List<AnimationItem>();
            foreach (var animation in animations)
            {
                if (animation.DontPlayTwice)
                {
                    if (_curAnimation == null || animation.Id != _curAnimation.Id)
                    {
                        filteredAnimations.Add(animation);
                    }
                }
                else
                {
                    filteredAnimations.Add(animation);
                }
            }

            // With no eligible clip, onPlayed is called at once and null is returned, so callers
            // are notified either way.
            if (filteredAnimations.Count == 0)
            {
                if (onPlayed != null)
                    onPlayed(animationType);

                return null;
            }

            if (!useRandom)
            {
                PlayAnimation(filteredAnimations[0], onPlayed);
                return filteredAnimations[0].Id;
            }

            // Weighted pick: each weight is subtracted from a random value in 0..total until one
            // weight covers the remainder. With weights 1 and 3 and a roll of 2.5, the first fails
            // and leaves 1.5, which the second covers. If none covers it, nothing plays and null
            // is returned without calling onPlayed.
            float totalWeight = 0f;
            foreach (var animation in filteredAnimations)
            {
                totalWeight += animation.Weight;
            }
            float random = Random.Range(0f, totalWeight);
            foreach (var animation in filteredAnimations)
            {
                if (animation.Weight >= random)
                {
                    PlayAnimation(animation, onPlayed);
                    return animation.Id;
                }
                else
                {
                    random -= animation.Weight;
                }
            }

            return null;
        }

        public override void StopAnimation()
        {
            _curAnimation = null;
        }

        /// <summary>
        /// onPlayed is scheduled once for the clip's length at the current speed, Meshes.Count *
        /// _secPerFrame, and a later SetAnimationSpeed does not move it. A non-null onPlayed needs
        /// the clip's Meshes to be set.
        /// </summary>
        private void PlayAnimation(AnimationItem animationItem, Action<AnimationType> onPlayed = null)
        {
            _curAnimation = animationItem;
            _curMesh = -1;
            _nextSwitch = Time.time;

            if (onPlayed != null)
            {
                var lenght = _curAnimation.Meshes.Count*_secPerFrame;
                Timer.Create(lenght, () => onPlayed(animationItem.AnimationType), false);
            }

            Update();
        }

        public override void SetPreviewMode()
        {
        }
    }
}
