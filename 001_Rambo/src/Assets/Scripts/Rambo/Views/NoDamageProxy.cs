/*
 * Reports an item as never damaged or destroyed, with full health.
 */
using UnityEngine;

namespace Assets.Scripts.Rambo.Views
{
    public class NoDamageProxy : IDamageStateProxy
    {
        public bool IsDestroyed { get { return false; } }
        public bool IsDamaged { get { return false; } }
        public float HealthPercent { get { return 1.0f; } }
    }
}
