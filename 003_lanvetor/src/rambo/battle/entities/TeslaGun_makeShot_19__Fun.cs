/*
 * Impact of a TeslaGun shot. It collects live, active attackers strictly within damageRangeSq of
 * the hit point, then shocks each one and takes the gun's current damage off its health. If any
 * unit was hit, it queues a second TimeoutEvent stats.duration after now, which releases the shock
 * on the same list.
 */
using System;

namespace rambo.battle.entities {
	public class TeslaGun_makeShot_19__Fun : haxe.lang.Function {
		public TeslaGun_makeShot_19__Fun(int hitPos_y, int hitPos_x, global::rambo.battle.entities.TeslaGun _gthis) : base(0, 0) {
			unchecked {
				this.hitPos_y = hitPos_y;
				this.hitPos_x = hitPos_x;
				this._gthis = _gthis;
			}
		}
		
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public global::rambo.battle.entities.TeslaGun _gthis;
		
		public override object __hx_invoke0_o() {
			unchecked {
				int damageRangeSq = ((global::rambo.battle.MapObjectDef) (((object) (this._gthis._def) )) ).damageRangeSq;
				// Units are gathered first and damaged only after the query returns, so health
				// changes do not alter which units the query reports.
				global::haxe.root.Array units2 = new global::haxe.root.Array(new object[]{});
				global::rambo.battle.State.instance.attackersBVH.query(hitPos_x, hitPos_y, damageRangeSq, ((haxe.lang.Function) (new global::rambo.battle.entities.TeslaGun_makeShot_22__Fun(units2, hitPos_y, hitPos_x, damageRangeSq)) ));
				if ((units2.length > 0)) {
					{
						int i = 0;
						while (( i < units2.length )) {
							global::rambo.battle.entities.Unit unit = ((global::rambo.battle.entities.Unit) (units2.__get(i)) );
							++i;
							// Shock comes before damage, so a unit this hit kills is still marked
							// shocked; the release callback skips units with no health.
							unit.shock(null);
							unit.changeHealth(-this._gthis.stats.damage, null);
						}
						
					}
					
					global::rambo.battle.State gstate = global::rambo.battle.State.instance;
					// Release time is measured from impact, not from the shot.
					int tick = (global::rambo.battle.State.instance.time + this._gthis.stats.duration);
					int timeoutId = gstate.nextTimeoutId++;
					if ((gstate.timeoutCount >= gstate.timeout.Length)) {
						gstate.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(gstate.timeout);
					}
					
					int timeoutCount = gstate.timeoutCount++;
					// The same list object is handed over, so only units shocked by this hit are
					// released.
					global::rambo.battle.TimeoutEvent tmp = new global::rambo.battle.TimeoutEvent(tick, ((haxe.lang.Function) (new global::rambo.battle.entities.TeslaGun_makeShot_36__Fun(units2)) ), ((int) (( timeoutId )) ));
					gstate.timeout[timeoutCount] = tmp;
				}
				
				return null;
			}
		}
		
		
	}
}
