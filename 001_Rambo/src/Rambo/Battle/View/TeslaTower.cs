/*
 * Tesla tower that draws its shot as an arced lightning line; the line is enabled after the hit
 * delay and disabled after the level's duration, both given in milliseconds.
 */
using System.Collections;
using Assets.Rambo.Utils;
using UnityEngine;

namespace Rambo.Battle.View
{
  public class TeslaTower : DefenseMapItem
  {
    [SerializeField]
    private LineRenderer _lightning;

    [SerializeField]
    private int _interpolationPoints = 5;

    public override void MakeShot(Vector3 pos, BattleEffectDamageType type, int hitDelay)
    {
      if (_lightning != null)
      {

        var oldPosInLocalCoords = pos - _attackVisualizer.EffectPos;

        var distane = oldPosInLocalCoords.magnitude;

        oldPosInLocalCoords.Normalize();

        var middlePoint = _attackVisualizer.EffectPos + oldPosInLocalCoords * (distane / 2);
        // The arc's middle point is set to a height of 0.6 of the shot distance, for example 6 for
        // a 10-unit shot.
        middlePoint.y = distane * 0.6f;

        var abc = ParabolicUtils.GetParabolicAbc(_attackVisualizer.EffectPos, middlePoint, pos);

        _lightning.SetVertexCount(_interpolationPoints);

        for (int i = 0; i < _interpolationPoints; i++)
        {
          // Samples evenly along the straight line and lifts each sample onto the parabola; with 5
          // points and distance 10 the samples fall at 0, 2.5, 5, 7.5 and 10.
          var p = _attackVisualizer.EffectPos + oldPosInLocalCoords * i * distane / (_interpolationPoints - 1);
          var newPos = ParabolicUtils.GetParabolicPosByLength(p, abc);
          _lightning.SetPosition(i, newPos);
        }

        StartCoroutine(LightOn(hitDelay / 1000f));
      }

      base.MakeShot(pos, type, hitDelay);
    }

    IEnumerator LightOn(float delay)
    {
      yield return new WaitForSeconds(delay);
      _lightning.enabled = true;

      var msDuration = ((rambo.battle.MapObjectLevelDef)Definition.levels.@get(Level)).duration;
      StartCoroutine(LightOff(msDuration / 1000f));
    }

    IEnumerator LightOff(float delay)
    {
      yield return new WaitForSeconds(delay);
      _lightning.enabled = false;
    }
  }
}
