/*
 * Laser turret shot that lands on the target's surface: it casts a ray from the attack
 * visualizer's effect position toward the target collider's bounds center and hands the hit point
 * to the base shot.
 */
using UnityEngine;

namespace Rambo.Battle.View
{
  public class LaserGun : DefenseMapItem
  {
    [SerializeField]
    private int _hitDelay = 50;

    [SerializeField]
    private BattleEffectDamageType _type = BattleEffectDamageType.Unit;

    public override void MakeShot(Vector3 pos, BattleEffectDamageType type, int hitDelay)
    {
      if (_targetCollider != null && _attackVisualizer != null)
      {
        var dir = (_targetCollider.bounds.center - _attackVisualizer.EffectPos).normalized;
        var ray = new Ray(_attackVisualizer.EffectPos, dir);
        RaycastHit hitInfo;
        if (_targetCollider.Raycast(ray, out hitInfo, Mathf.Infinity))
        {
          // Uses the serialized _type and _hitDelay, not the values passed in.
          base.MakeShot(hitInfo.point, _type, _hitDelay);
        }
      }
      else
      {
        Debug.LogWarning("Can't find target collider on BeginAttack for object : " + gameObject.name);
      }
    }
  }
}
