/*
 * Renders a shadow camera into a render texture at quality levels above 0 and publishes it to
 * every shader as global properties. Start creates the texture and sets the global texture and
 * colour once. LateUpdate sends the camera's matrix and size each frame. The texture is released
 * when the component is destroyed. At quality level 0 the object is simply deactivated.
 */
using UnityEngine;

namespace Rambo.Fx
{
    public class CustomShadowProjector : MonoBehaviour
    {
        // ReSharper disable InconsistentNaming
        [SerializeField] private Color _ShadowColor = Color.black;
        private float _size;
        private Matrix4x4 _mtx;
        private RenderTexture _shadowTexture;
        // ReSharper restore InconsistentNaming

        public void Start()
        {
            int lq = QualitySettings.GetQualityLevel();
            if (lq > 0)
            {
                // Quality level 1 gets a 512 texture with no depth buffer and a camera limited to
                // the "Active" and "Interactive" layers. Higher levels get 1024 with a 16-bit
                // depth buffer.
                int size = lq == 1 ? 512 : 1024;

                if (lq == 1)
                {
                    _shadowTexture = new RenderTexture(size, size, 0); // Create Depth Render_Texture
                    camera.cullingMask = LayerMask.GetMask("Active", "Interactive");
                }
                else
                {
                    _shadowTexture = new RenderTexture(size, size, 16); // Create Depth Render_Texture
                }

                _shadowTexture.Create();
                camera.targetTexture = _shadowTexture; // Render Camera to Render_Texture
                SetShadowColors();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        private void OnDestroy()
        {
            OnDestory();
        }

        /// <summary>
        /// Can also be called directly. The null check makes a second call harmless, because the
        /// texture is cleared after release.
        /// </summary>
        public void OnDestory()
        {
            if (_shadowTexture != null)
            {
                _shadowTexture.Release();
                GameObject.Destroy(_shadowTexture);
                _shadowTexture = null;
                // Unbinds the camera from the released texture.
                camera.targetTexture = null;
            }
        }

        public void LateUpdate()
        {
            SetShadowVectors();
        }

        private void SetShadowColors()
        {
            Shader.SetGlobalTexture("_ProjectorShadow", _shadowTexture);
            Shader.SetGlobalColor("_ProjectorShadowColor", _ShadowColor);
        }

        private void SetShadowVectors()
        {
            // The product maps clip space back to world space, so its inverse takes world
            // positions into the shadow camera's clip space. It is recomputed every frame because
            // the camera may move.
            _mtx = (camera.cameraToWorldMatrix*camera.projectionMatrix.inverse).inverse;
            _size = camera.orthographicSize;

            Shader.SetGlobalMatrix("_ProjectorMtx", _mtx);
            Shader.SetGlobalFloat("_ShadowProjSize", _size);
        }
    }
}
