/*
 * Smoke effect built on the timed effect: after the base timing setup, it sizes a bounds box from
 * the smoke action's range divided by 100, so a range of 250 gives a cube 2.5 units on each side.
 */
using UnityEngine;
using Rambo.Common;
using Rambo.Battle.View;
using haxe.lang;
using haxe.root;
using rambo.battle;

namespace Rambo.Battle.Fx
{
    public class BattleSmokeEffect : BattleTimeEffect
    {
        [SerializeField]
        private CustomBound _bounds;

        protected override string DefId { get { return "smoke"; } }

        public override void Init(State state, Array args)
        {
            base.Init (state, args);

			ActionDef actionDef = state.defs.actions.get( DefId ) as ActionDef;
			float radius = (float)actionDef.getRealRange() / 100f;
            _bounds.m_bounds.size = Vector3.one * radius;
        }
    }
}
