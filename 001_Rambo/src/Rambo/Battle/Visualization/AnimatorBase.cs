/*
 * Abstract contract for unit animators: playing, stopping and querying clips by AnimationType,
 * playback speed, level-of-detail switching and preview mode. MeshAnimator below implements it by
 * swapping meshes.
 */
using System;
using UnityEngine;

namespace Rambo.Battle.Visualization
{
    public abstract class AnimatorBase : MonoBehaviour
    {
        public abstract GameObject RendererGameObject { get; }

        public abstract bool IsPlaying { get; }

        public abstract void SwitchToLow(bool low);

        public abstract void SetAnimationSpeed(float speed);

        public abstract string PlayAnimation(AnimationType animationType, Action<AnimationType> onPlayed = null, bool muteSound = false);

        public abstract void StopAnimation();

        public abstract bool HasAnimation(AnimationType animationType);

        public abstract void SetPreviewMode();
    }
}
