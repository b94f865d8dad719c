using rambo.battle.entities;

using System;

namespace rambo.battle.entities {
	public class Shotgunner_makeShot_53__Fun : haxe.lang.Function {
		public    Shotgunner_makeShot_53__Fun(Unit[] units, int damageDistSq, int damage, haxe.root.Array cone) : base(1, 1) {
			unchecked {
				this.units = units;
				this.damageDistSq = damageDistSq;
				this.damage = damage;
				this.cone = cone;
			}
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				int index = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((int) (__fn_float1)) : ((int) (haxe.lang.Runtime.toInt(__fn_dyn1)));
				Unit other = this.units[index];
				if ((other.health <= 0) || (object.ReferenceEquals(other.state, UnitState.INACTIVE))) {
					#line 157 "mod_Battle.hx"
					#line 157 "mod_Battle.hx"
					return ((double) (this.damageDistSq) );
				}
				
				// Only the unit's position point is tested, so a unit straddling the cone edge is
				// hit only if that point is inside.
				if (MathUtils.ptInPoly(other.posX, other.posY, ((haxe.root.Array) (this.cone) ))) {
					other.changeHealth(-(this.damage), default(Unit));
				}
				
				return ((double) (this.damageDistSq) );
			}
		}
		
		
		public  Unit[] units;
		
		public  int damageDistSq;
		
		public  int damage;
		
		public  haxe.root.Array cone;
		
	}
}
