using UnityEngine;

namespace Rambo.Views.Preview
{
    /// <summary>
    /// The flag on a headquarters: shows the image of the flag its owner chose on the flag's
    /// renderer.
    /// </summary>
    public class FlagRenderer : MonoBehaviour
    {
        [SerializeField]
        private Renderer _renderer;

        public void SetFlagImg(Sprite flag)
        {
            if (_renderer == null)
            {
                _renderer = GetComponent<Renderer>();
            }
            // The renderer's own material copy is changed, so other flags keep theirs.
            foreach (var material in _renderer.materials)
            {
                material.SetTexture("_MainTex", flag.texture);
            }
        }
    }
}
