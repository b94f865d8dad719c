/*
 * BVH query callback for a machine-gun shot. For the attacker index it receives, it checks whether
 * the attacker is alive, active and within damageRangeSq of the landing point. If so it stores
 * that attacker in unitHit[0] and returns -1; otherwise it returns damageRangeSq unchanged.
 */
using global::System;
using haxe.root;


namespace rambo.battle.entities
{
	public class MachineGun_makeShot_20__Fun : global::haxe.lang.Function
	{
		public MachineGun_makeShot_20__Fun(global::rambo.battle.entities.Unit[] unitHit, int hitPos_y, int hitPos_x, int damageRangeSq) : base(1, 1)
		{
			this.unitHit = unitHit;
			this.hitPos_y = hitPos_y;
			this.hitPos_x = hitPos_x;
			this.damageRangeSq = damageRangeSq;
		}
		
		
		public override double __hx_invoke1_f(double ___fn_float1, object ___fn_dyn1)
		{
			int ___fn_dyn1_ = ((int) (( ( ___fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( (int) (( ___fn_float1 )) )) : (global::haxe.lang.Runtime.toInt(___fn_dyn1)) )) );
			global::rambo.battle.entities.Unit attacker = global::rambo.battle.State.instance.attackers[___fn_dyn1_];
			// Dead or inactive attackers never count as hit.
			if (( ( attacker.health <= 0 ) || ( ((object) (attacker.state) ) == ((object) (global::rambo.battle.entities.UnitState.INACTIVE)) ) )) 
			{
				return ((double) (this.damageRangeSq) );
			}
			
			int dx = ( this.hitPos_x - attacker.posX );
			int dy = ( this.hitPos_y - attacker.posY );
			// The test is inclusive: a unit whose squared distance equals damageRangeSq is hit.
			if (( ( ( dx * dx ) + ( dy * dy ) ) <= this.damageRangeSq )) 
			{
				this.unitHit[0] = attacker;
				return -1;
			}
			
			return ((double) (this.damageRangeSq) );
		}
		
		
		public global::rambo.battle.entities.Unit[] unitHit;
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damageRangeSq;
		
	}
}
