/*
 * Shows a touch effect when started and hides it after a fixed two seconds, through a coroutine
 * that calls StopEffect; calling StopEffect earlier deactivates it at once.
 */
using UnityEngine;
using haxe.lang;
using haxe.root;
using System.Collections;

namespace Rambo.Battle.Fx
{
    // Эффекты, которые проигрываются при первом взаимодействии с юнитом
    class BattleTouchEffect : BattleEffect
    {
        const float _effectDuration = 2.0f;

        public override void StartEffect()
        {
            base.StartEffect();
            gameObject.SetActive(true);
            StartCoroutine(OnEffectOver(_effectDuration));
        }

        public override void StopEffect()
        {
            base.StopEffect();
            gameObject.SetActive(false);
        }

        IEnumerator OnEffectOver(float delay)
        {
            yield return new WaitForSeconds(delay);
            StopEffect();
        }
    }
}
