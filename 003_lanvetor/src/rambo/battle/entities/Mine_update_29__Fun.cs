using rambo.battle.entities;


namespace rambo.battle.entities {
	public class Mine_update_29__Fun : haxe.lang.Function {
		public    Mine_update_29__Fun(int triggerRangeSq, Mine _gthis) : base(1, 1) {
			unchecked {
				this.triggerRangeSq = triggerRangeSq;
				this._gthis = _gthis;
			}
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				int index = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((int) (__fn_float1)) : ((int) (haxe.lang.Runtime.toInt(__fn_dyn1)));
				Unit other = State.instance.attackers[index];
				// Dead or inactive units never set the mine off, however close they are.
				if ((other.health <= 0) || (object.ReferenceEquals(other.state, UnitState.INACTIVE))) {
					return ((double) (this.triggerRangeSq) );
				}
				
				int vecX = _gthis.posX - other.posX;
				int vecY = _gthis.posY - other.posY;
				int distSq = (vecX * vecX) + (vecY * vecY);
				if (distSq <= this.triggerRangeSq) {
					return -1.0;
				}
				
				return ((double) (this.triggerRangeSq) );
			}
		}
		
		
		public  int triggerRangeSq;
		
		public  Mine _gthis;
		
	}
}
