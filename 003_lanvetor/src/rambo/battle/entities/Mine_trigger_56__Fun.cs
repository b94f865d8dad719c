using rambo.battle.entities;


namespace rambo.battle.entities {
	public class Mine_trigger_56__Fun : haxe.lang.Function {
		public    Mine_trigger_56__Fun(int explodeRangeSq, Mine _gthis) : base(1, 1) {
			unchecked {
				this.explodeRangeSq = explodeRangeSq;
				this._gthis = _gthis;
			}
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				int index = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((int) (__fn_float1)) : ((int) (haxe.lang.Runtime.toInt(__fn_dyn1)));
				Unit other = State.instance.attackers[index];
				if ((other.health <= 0) || (object.ReferenceEquals(other.state, UnitState.INACTIVE))) {
					return ((double) (this.explodeRangeSq) );
				}
				
				int vecX = _gthis.posX - other.posX;
				int vecY = _gthis.posY - other.posY;
				int distSq = (vecX * vecX) + (vecY * vecY);
				// The comparison is strict, so a unit exactly at the edge is untouched, unlike the
				// <= checks in the mortar and rocket callbacks.
				if (distSq < this.explodeRangeSq) {
					// Integer division rounds the loss down: damage 200 with mineArmour 25 gives
					// 200 * 75 / 100 = 150.
					other.changeHealth(-((_gthis.stats.damage * (100 - other.stats.mineArmour)) / 100), default(Unit));
				}
				
				return ((double) (this.explodeRangeSq) );
			}
		}
		
		
		public  int explodeRangeSq;
		
		public  Mine _gthis;
		
	}
}
