using rambo.battle.entities;


namespace rambo.battle.entities {
	public class Mortar_makeShot_22__Fun : haxe.lang.Function {
		public    Mortar_makeShot_22__Fun(int hitPos_y, int hitPos_x, int damageRangeSq, int damage) : base(1, 1) {
			unchecked {
				this.hitPos_y = hitPos_y;
				this.hitPos_x = hitPos_x;
				this.damageRangeSq = damageRangeSq;
				this.damage = damage;
			}
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				int index = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((int) (__fn_float1)) : ((int) (haxe.lang.Runtime.toInt(__fn_dyn1)));
				Unit other = State.instance.attackers[index];
				// Dead or inactive units are left alone, and every call returns damageRangeSq
				// whatever happened to the unit.
				if ((other.health <= 0) || (object.ReferenceEquals(other.state, UnitState.INACTIVE))) {
					return ((double) (this.damageRangeSq) );
				}
				
				int vecX = hitPos_x - other.posX;
				int vecY = hitPos_y - other.posY;
				// Distances are compared squared, so no square root is taken for each unit.
				int distSq = (vecX * vecX) + (vecY * vecY);
				if (distSq <= this.damageRangeSq) {
					other.changeHealth(-(this.damage), default(Unit));
				}
				
				return ((double) (this.damageRangeSq) );
			}
		}
		
		
		public  int hitPos_y;
		
		public  int hitPos_x;
		
		public  int damageRangeSq;
		
		public  int damage;
		
	}
}
