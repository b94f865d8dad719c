/*
 * Shows a move indicator with four arrows around a grid that is coloured by placement validity.
 * SetSize lays out the pieces, and SetLocationMode shows or hides the grid and switches a shader's
 * maximum LOD. ShowAnimated only has an effect when called before Start, because Start reads the
 * flag once to decide whether to fade the arrows in.
 */
using System.Collections;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Fx
{
    public class MoveEffect : MonoBehaviour
    {
        /// <summary>
        /// Maximum LOD values given to _zTestShader in moving and other modes.
        /// </summary>
        private const int _zDepthAlwaysTopLOD = 100;
        private const int _zDepthNormalLOD = 200;
        // ReSharper disable InconsistentNaming
        [SerializeField] private Transform _leftArrow;
        [SerializeField] private Transform _rightArrow;
        [SerializeField] private Transform _forwardArrow;
        [SerializeField] private Transform _backArrow;
        [SerializeField] private Transform _grid;
        /// <summary>
        /// A shader asset; its maximumLOD is a property of the shader itself, so changes apply to
        /// every material that uses it.
        /// </summary>
        [SerializeField] private Shader _zTestShader;
        [SerializeField] private Renderer[] _arrowRenders;
        // ReSharper restore InconsistentNaming
        private bool _showAnimated = true;

        /// <summary>
        /// Размер серой плашки
        /// </summary>
        /// <param name="size"></param>
        public void SetSize(float size)
        {
            // Each arrow sits half the size away from the centre. For example, size 4 places the
            // arrows at ±2 and scales the grid to 4.
            _leftArrow.localPosition = Vector3.left*size/2;
            _rightArrow.localPosition = Vector3.right*size/2;
            _forwardArrow.localPosition = Vector3.forward*size/2;
            _backArrow.localPosition = Vector3.back*size/2;
            _grid.localScale = Vector3.one*size;
        }

        public void ShowAnimated(bool animate)
        {
            // At quality level 0 the fade-in is turned off whatever the caller asks.
            if (QualitySettings.GetQualityLevel() == 0)
            {
                _showAnimated = false;
            }
            else
            {
                _showAnimated = animate;
            }
        }

        public void SetLocationMode(LocationMode mode, bool isValidPos)
        {
            if (mode == LocationMode.Moving)
            {
                _grid.renderer.enabled = true;
                // Green marks a valid position and red an invalid one. Reading .material gives the
                // grid renderer its own material instance.
                _grid.renderer.material.SetColor("_Color", isValidPos ? Color.green : Color.red);
                _zTestShader.maximumLOD = _zDepthAlwaysTopLOD;
            }
            else
            {
                _grid.renderer.enabled = false;
                _zTestShader.maximumLOD = _zDepthNormalLOD;
            }
        }

        void Start()
        {
            if (_showAnimated)
            {
                StartCoroutine(AnimationEffect());
            }
        }

        IEnumerator AnimationEffect()
        {
            float timePass = 0;
            float progress = 0;
            const float animateTime = 0.25f;
            // The target colour comes from the first renderer's shared material, so the
            // per-renderer instances made below do not change it. The fade starts from the same
            // colour with zero alpha.
            var toColor = _arrowRenders[0].sharedMaterial.color;
            var fromColor = new Color(toColor.r, toColor.g, toColor.b, 0);
            // Progress is computed before the wait and time is added after it, so the first frame
            // shows alpha 0. The last pass has progress just above 1, and Color.Lerp clamps it,
            // which leaves the exact target colour. For example, at 30 frames per second the fade
            // takes about eight frames.
            while (progress <= 1)
            {
                progress = timePass/animateTime;
                for (int i = 0; i < _arrowRenders.Length; i++)
                {
                    _arrowRenders[i].material.color = Color.Lerp(fromColor, toColor, progress);
                }
                yield return null;
                timePass += Time.deltaTime;
            }
        }
    }
}
