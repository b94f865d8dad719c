/*
 * Per-unit callback for a Tank rocket's unit damage: each live, non-INACTIVE unit in the chosen
 * array whose centre lies within the squared range, inclusive, loses the rocket's damage.
 */
namespace rambo.battle.entities {
	public class Tank_launchRocket_38__Fun : haxe.lang.Function {
		public Tank_launchRocket_38__Fun(rambo.battle.entities.Unit[] units, int hitPos_y, int hitPos_x, int damageRangeSq1, int damage) : base(1, 1) {
			unchecked {
				this.units = units;
				this.hitPos_y = hitPos_y;
				this.hitPos_x = hitPos_x;
				this.damageRangeSq1 = damageRangeSq1;
				this.damage = damage;
			}
		}
		
		
		public rambo.battle.entities.Unit[] units;
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damageRangeSq1;
		
		public int damage;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				int unitIdx1 = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((int) (__fn_float1) )) : (haxe.lang.Runtime.toInt(__fn_dyn1)));
				// The index is into whichever array the caller chose, attackers or defenders, so
				// it must match the tree being queried.
				global::rambo.battle.entities.Unit u = this.units[unitIdx1];
				if (((u.health > 0) && ((object) (u.state) != (object) (global::rambo.battle.entities.UnitState.INACTIVE)))) {
					int dx = (u.posX - this.hitPos_x);
					int dy = (u.posY - this.hitPos_y);
					int dist = ((dx * dx) + (dy * dy));
					if ((dist <= this.damageRangeSq1)) {
						u.changeHealth(-this.damage, null);
					}
					
				}
				
				// Returns the squared range unchanged.
				return this.damageRangeSq1;
			}
		}
		
		
	}
}
