/*
 * Medic unit that either damages or heals. Each new target decides which, and that choice sets the
 * projectile type on a visualizer wrapping all of the object's attack visualizers and turns Fire
 * animation requests into Healing.
 */
using UnityEngine;
using Rambo.Battle.Visualization;

namespace Rambo.Battle.View
{
  public class MedicView : UnitView
  {
    [SerializeField]
    private BattleProjectileType _damageProjectileType;

    [SerializeField]
    private BattleProjectileType _healingProjectileType;

    private bool _isDamaging;

    private MultitypeAttackVisualizer _multitypeAttackVisualizer;

    public override void SetTarget(Transform target)
    {
      if (target != null)
      {
        var view = target.GetComponent<UnitView>();
        // A target with no UnitView, or one that is not an attacker, is treated as an enemy and
        // damaged.
        SwitchEffect(view == null || !view.IsAttacker);
      }
      base.SetTarget(target);
    }

    protected override IAttackVisualizer AttackVisualizer
    {
      get
      {
        if (_multitypeAttackVisualizer == null)
        {
          // Built once, on first use, from every AttackVisualizer component on this object.
          _multitypeAttackVisualizer = new MultitypeAttackVisualizer(GetComponents<AttackVisualizer>());
        }

        return _multitypeAttackVisualizer;
      }
    }

    void SwitchEffect(bool isEnemy)
    {
      _isDamaging = isEnemy;
      ((MultitypeAttackVisualizer)AttackVisualizer).ProjectileType = !_isDamaging ? _healingProjectileType : _damageProjectileType;
    }

    public override void SwitchAnimation(AnimationType animationType, System.Action<AnimationType> onPlayed = null)
    {
      var type = animationType;
      if (type == AnimationType.Fire && !_isDamaging)
      {
        type = AnimationType.Healing;
      }
      base.SwitchAnimation(type, onPlayed);
    }
  }
}
