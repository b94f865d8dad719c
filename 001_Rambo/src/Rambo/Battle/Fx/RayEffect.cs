/*
 * Stretches a ray to the given length along its local z axis while keeping its x and y scale;
 * lengths of zero or below only log a warning and leave the scale unchanged.
 */
using UnityEngine;

namespace Rambo.Battle.Fx
{
    /// <summary>
    /// Entity "ray".
    /// </summary>
    public class RayEffect : MonoBehaviour
    {   
        [SerializeField] 
        Transform _ray;

        public void SetLength(float length)
        {
            if (length > 0)
            {
                if (_ray != null)
                {
                    _ray.localScale = new Vector3(_ray.localScale.x, _ray.localScale.y, length);
                }
            }
            else
            {
                Debug.LogWarning("Отрицательная длина ray, length = " + length);
            }
        }

    }
}
