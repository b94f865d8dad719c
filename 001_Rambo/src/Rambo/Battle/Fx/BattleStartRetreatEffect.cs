/*
 * Triggers the retreat of deploy effects. Init gathers every BattleDeployEffect under this
 * object's parent, including the parent itself. The first StartEffect calls StartRetreat on each
 * of them and then drops the list, so later starts do nothing until Init runs again.
 */
using UnityEngine;
using haxe.lang;
using haxe.root;
using rambo.battle;

namespace Rambo.Battle.Fx
{
    public class BattleStartRetreatEffect : BattleEffect
    {
        // Ссылки на эффекты, которые могут быть проиграны
        private BattleDeployEffect[] _effects;

        public override void Init(State state, Array args)
        {
            _effects = transform.parent.GetComponentsInChildren<BattleDeployEffect>();
        }

        public override void StartEffect()
        {
            base.StartEffect();
            if (_effects != null)
            {
                foreach (var effect in _effects)
                {
                    effect.StartRetreat();
                }
                _effects = null;
            }
        }
    }
}
