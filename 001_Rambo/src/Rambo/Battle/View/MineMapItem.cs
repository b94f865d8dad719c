/*
 * Mine that only plays a set-target sound when given a target.
 */
using UnityEngine;
using Elravan.Audio;

namespace Rambo.Battle.View
{
  public class MineMapItem : MapItem
  {
    public override void SetTarget(Transform target)
    {
      AudioData.Play(AudioLibrary.BattleSetTarget);
    }
  }
}
