using System.Collections;
using UnityEngine;

namespace Rambo.Battle.Fx
{
    /// <summary>
    /// Shown where a squad lands; stays until the squads retreat (BattleStartRetreatEffect), then
    /// leaves after its retreat time.
    /// </summary>
    public class BattleDeployEffect : BattleEffect
    {
        [SerializeField]
        private float _retreatTime = 1.5f;

        public override void StartEffect()
        {
            base.StartEffect();
            gameObject.SetActive(true);
        }

        public override void StopEffect()
        {
            base.StopEffect();
            gameObject.SetActive(false);
        }

        public void StartRetreat()
        {
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(Retreat());
            }
        }

        private IEnumerator Retreat()
        {
            yield return new WaitForSeconds(_retreatTime);
            StopEffect();
        }
    }
}
