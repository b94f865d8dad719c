/*
 * Query callback that takes an index into the units array supplied by MachineGunner, which is
 * either the attackers or the defenders. It stores a live, active unit within damageRangeUnitSq of
 * the landing point in unitHit[0] and returns -1, and returns damageRangeUnitSq for every other
 * unit. The index must refer to that array, which is why the caller pairs each array with its own
 * BVH.
 */
using global::System;
using haxe.root;


namespace rambo.battle.entities
{
	public class MachineGunner_makeShot_23__Fun : global::haxe.lang.Function
	{
		public MachineGunner_makeShot_23__Fun(global::rambo.battle.entities.Unit[] units, global::rambo.battle.entities.Unit[] unitHit, int hitPos_y, int hitPos_x, int damageRangeUnitSq) : base(1, 1)
		{
			this.units = units;
			this.unitHit = unitHit;
			this.hitPos_y = hitPos_y;
			this.hitPos_x = hitPos_x;
			this.damageRangeUnitSq = damageRangeUnitSq;
		}
		
		
		public override double __hx_invoke1_f(double ___fn_float1, object ___fn_dyn1)
		{
			int ___fn_dyn1_ = ((int) (( ( ___fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( (int) (( ___fn_float1 )) )) : (global::haxe.lang.Runtime.toInt(___fn_dyn1)) )) );
			// Reads from the captured array rather than from State, so one class serves both
			// sides.
			global::rambo.battle.entities.Unit attacker = this.units[___fn_dyn1_];
			if (( ( attacker.health <= 0 ) || ( ((object) (attacker.state) ) == ((object) (global::rambo.battle.entities.UnitState.INACTIVE)) ) )) 
			{
				return ((double) (this.damageRangeUnitSq) );
			}
			
			int dx = ( this.hitPos_x - attacker.posX );
			int dy = ( this.hitPos_y - attacker.posY );
			// Inclusive test; the unit is kept in the shared box for the timeout callback to
			// damage.
			if (( ( ( dx * dx ) + ( dy * dy ) ) <= this.damageRangeUnitSq )) 
			{
				this.unitHit[0] = attacker;
				return -1;
			}
			
			return ((double) (this.damageRangeUnitSq) );
		}
		
		
		public global::rambo.battle.entities.Unit[] units;
		
		public global::rambo.battle.entities.Unit[] unitHit;
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damageRangeUnitSq;
		
	}
}
