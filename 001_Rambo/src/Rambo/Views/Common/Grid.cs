/*
 * Placement grid that follows given bounds and feeds its material the placement center, range, map
 * mask and map size. SetBounds should run first, since SetCenterPoint reads the minimum it stores:
 * a 256 by 128 mask with minimum (-10, -5) gives _MapSize (256, 128, 118, 59).
 */
using UnityEngine;
using Rambo.Utils;

namespace Rambo.Views.Common
{
    [ExecuteInEditMode]
    public class Grid : MonoBehaviour
    {
        private Vector2 _min;
        
        [SerializeField]
        private float _range = 30;

        public void Show(bool show)
        {
            if (gameObject != null)
            {
                gameObject.SetActive(show);
            }
        }

        public void SetCenterPoint(Vector3 centerPoint, Texture tex)
        {
            renderer.material.SetVector("_PlacementCenter", new Vector4(centerPoint.x, centerPoint.y, centerPoint.z, _range));
            renderer.material.SetTexture("_MapMask", tex);
            renderer.material.SetVector("_MapSize", new Vector4(tex.width, tex.height, tex.width / 2+_min.x, tex.height/2+_min.y));
        }

        public void SetBounds(Bounds bounds)
        {
            _min = bounds.min.Vector3ToVector2();
            transform.localScale = bounds.size.Vector3ToVector2();
            transform.localPosition = bounds.center;
        }
    }
}
