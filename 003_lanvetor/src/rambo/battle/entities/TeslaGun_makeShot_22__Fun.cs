/*
 * Query callback for a TeslaGun hit. It adds each attacker that has health above 0, is not
 * INACTIVE and lies at a squared distance strictly below damageRangeSq to the shared list. Unlike
 * the Tank callbacks the bound is exclusive, so a unit exactly at the range edge is not hit.
 */
using System;

namespace rambo.battle.entities {
	public class TeslaGun_makeShot_22__Fun : haxe.lang.Function {
		public TeslaGun_makeShot_22__Fun(global::haxe.root.Array units, int hitPos_y, int hitPos_x, int damageRangeSq) : base(1, 1) {
			unchecked {
				this.units = units;
				this.hitPos_y = hitPos_y;
				this.hitPos_x = hitPos_x;
				this.damageRangeSq = damageRangeSq;
			}
		}
		
		
		public global::haxe.root.Array units;
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damageRangeSq;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				int unitIdx1 = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((int) (__fn_float1) )) : (haxe.lang.Runtime.toInt(__fn_dyn1)));
				// Indexes State.instance.attackers directly, so it only fits a query on
				// attackersBVH.
				global::rambo.battle.entities.Unit u = global::rambo.battle.State.instance.attackers[unitIdx1];
				if (((u.health > 0) && ((object) (u.state) != (object) (global::rambo.battle.entities.UnitState.INACTIVE)))) {
					int dx = (u.posX - this.hitPos_x);
					int dy = (u.posY - this.hitPos_y);
					int dist = ((dx * dx) + (dy * dy));
					if ((dist < this.damageRangeSq)) {
						this.units.push(u);
					}
					
				}
				
				// Returns the squared range unchanged.
				return this.damageRangeSq;
			}
		}
		
		
	}
}
