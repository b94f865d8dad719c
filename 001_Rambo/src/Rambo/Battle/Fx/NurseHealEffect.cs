/*
 * Stretches a heal ray along its local x axis to the given length and scales the range object by
 * the inverse. A length of 4 sets the ray's x scale to 4 and the range scale to 0.25 on every
 * axis. Lengths of zero or below only log a warning.
 */
using UnityEngine;

namespace Rambo.Battle.Fx
{
    /// <summary>
    /// Entity "ray".
    /// </summary>
    public class NurseHealEffect : MonoBehaviour
    {
        [SerializeField]
        private Transform _healRay;
        [SerializeField]
        private Transform _healRange;

        public void SetLength(float length)
        {
            if (length > 0)
            {
                if (_healRay != null)
                {
                    _healRay.localScale = new Vector3(length, 1, 1);
                }
                if (_healRange != null)
                {
                    _healRange.localScale = Vector3.one / length;
                }
            }
            else
            {
                Debug.LogWarning("Отрицательная длина healRay, length = " + length);
            }
        }
    }
}
