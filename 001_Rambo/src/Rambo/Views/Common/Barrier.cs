/*
 * Drives a barrier's open and close animations. Open starts an automatic close after the given
 * delay in a coroutine; Close stops pending coroutines first, so an earlier scheduled close does
 * not replay after it.
 */
using System.Collections;
using Rambo.Battle.Visualization;
using UnityEngine;

namespace Rambo.Views.Common
{
    public class Barrier : MonoBehaviour
    {
        [SerializeField]
        private SkinMeshAnimator _animator;

        public void Close()
        {
            StopAllCoroutines();
            _animator.PlayAnimation(AnimationType.Close, null);
        }

        public void Open(float closeDelay)
        {
            _animator.PlayAnimation(AnimationType.Open, null);
            StartCoroutine(OnDelayOver(closeDelay));
        }

        private IEnumerator OnDelayOver(float delay)
        {
            yield return new WaitForSeconds(delay);
            _animator.PlayAnimation(AnimationType.Close, null);
        }
    }
}
