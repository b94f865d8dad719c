/*
 * Scales an inner and an outer circle to show a minimum and maximum range, and hides itself with
 * an end animation before destroying its object. At quality level 0 the animator is switched off
 * in Awake, and PlayHideAnimationAndDestroy then destroys the object at once instead of playing
 * the animation. A missing inner or outer circle is skipped.
 */
using UnityEngine;

namespace Rambo.Fx
{
    public class CircleRange : MonoBehaviour
    {
        // ReSharper disable InconsistentNaming
        [SerializeField] GameObject internalCircle;
        [SerializeField] GameObject externalCircle;
        [SerializeField] GameObject rangeMesh;

        [SerializeField] Animator _animator;

        // ReSharper restore InconsistentNaming

        const float zero = 0.001f;

        /// <summary>
        /// Uses GetComponent here, while the hide animation below uses the serialized _animator
        /// field.
        /// </summary>
        void Awake()
        {
            if (QualitySettings.GetQualityLevel() == 0)
            {
                GetComponent<Animator>().enabled = false;
            }
        }

        /// <summary>
        /// Ranges are divided by 100 to get scales. For example, min 250 and max 600 give scales
        /// 2.5 and 6. A min of 0 is clamped to a scale of 0.001 and sets the mesh transparency
        /// factor to 1; any larger min sets it to 0.
        /// </summary>
        public void SetRange(int minRange, int maxRange)
        {
            float box = minRange/100.0f;
            float bor = maxRange/100.0f;

            if (box <= zero)
            {
                box = zero;
                SetTransparent(1.0f);
            }
            else
            {
                SetTransparent(0.0f);
            }

            if (internalCircle != null)
            {
                internalCircle.transform.localScale = Vector3.one*box;
            }

            if (externalCircle != null)
            {
                externalCircle.transform.localScale = Vector3.one*bor;
            }
        }

        /// <summary>
        /// Сделать прозрачным сетку радиуса
        /// </summary>
        /// <param name="transparency"></param>
        void SetTransparent(float transparency)
        {
            if (rangeMesh != null)
            {
                // Only a SkinnedMeshRenderer is handled. Reading .material gives this renderer its
                // own material instance, so other users of the shared material are unaffected.
                SkinnedMeshRenderer meshRenderer = rangeMesh.renderer as SkinnedMeshRenderer;
                if (meshRenderer != null)
                {
                    meshRenderer.material.SetFloat("_TransparentFactor", transparency);
                }
            }
        }

        public void PlayHideAnimationAndDestroy()
        {
            if (QualitySettings.GetQualityLevel() == 0)
            {
                GameObject.Destroy(gameObject);
            }
            else
            {
                _animator.Play("End");
                StartCoroutine(DestroyAfterPlay());
            }
        }

        /// <summary>
        /// Yields one frame before reading the state, so that the "End" clip requested by Play is
        /// current. The object is destroyed once layer 0 has reached normalized time 1 and is not
        /// in a transition.
        /// </summary>
        System.Collections.IEnumerator DestroyAfterPlay()
        {
            AnimatorStateInfo currentState;
            do
            {
                yield return null;
                currentState = _animator.GetCurrentAnimatorStateInfo(0);
            } while (currentState.normalizedTime < 1f || _animator.IsInTransition(0));

            GameObject.Destroy(gameObject);
        }
    }
}
