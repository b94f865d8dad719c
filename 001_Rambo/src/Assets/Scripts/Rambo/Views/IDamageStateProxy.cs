/*
 * Exposes read-only damage state: destroyed and damaged flags plus a health percentage.
 */
using UnityEngine;

namespace Assets.Scripts.Rambo.Views
{
    public interface IDamageStateProxy
    {
        bool IsDestroyed { get; }
        bool IsDamaged { get; }
        float HealthPercent { get; }
    }
}
