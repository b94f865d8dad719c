/*
 * Raycast callback for a laser shot. For the attacker index it receives, it finds the point on the
 * segment from the gun's current position to the beam end that lies nearest that attacker. It
 * damages the attacker when the squared gap is within damageRangeSq. Dead or inactive attackers
 * are skipped, and it returns false in every case.
 */
using global::System;
using haxe.root;


namespace rambo.battle.entities
{
	public class LaserGun_makeShot_23__Fun : global::haxe.lang.Function
	{
		public LaserGun_makeShot_23__Fun(global::rambo.battle.Vec2 hitPos, int damageRangeSq, int damage, global::rambo.battle.entities.LaserGun _gthis) : base(1, 0)
		{
			this.hitPos = hitPos;
			this.damageRangeSq = damageRangeSq;
			this.damage = damage;
			this._gthis = _gthis;
		}
		
		
		public override object __hx_invoke1_o(double ___fn_float1, object ___fn_dyn1)
		{
			// The index arrives either as a float or as a boxed value; an undefined boxed value
			// selects the float.
			int ___fn_dyn1_ = ((int) (( ( ___fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( (int) (( ___fn_float1 )) )) : (global::haxe.lang.Runtime.toInt(___fn_dyn1)) )) );
			global::rambo.battle.entities.Unit attacker = global::rambo.battle.State.instance.attackers[___fn_dyn1_];
			if (( ( attacker.health <= 0 ) || ( ((object) (attacker.state) ) == ((object) (global::rambo.battle.entities.UnitState.INACTIVE)) ) )) 
			{
				return false;
			}
			
			global::rambo.battle.Vec2 line0 = new global::rambo.battle.Vec2(this._gthis.posX, this._gthis.posY);
			int dx = ( line0.x - this.hitPos.x );
			int dy = ( line0.y - this.hitPos.y );
			// t projects the attacker onto the segment, measured from the beam end: t <= 0 clamps
			// to the end, and t >= len2 clamps to the gun. For gun (0,0), end (100,0) and attacker
			// (30,5): dx = -100, t = 7000 and len2 = 10000, so hit = (3000*100)/10000 = (30,0) and
			// the squared gap is 25.
			int t = ( ( dx * ( attacker.posX - this.hitPos.x ) ) + ( dy * ( attacker.posY - this.hitPos.y ) ) );
			global::rambo.battle.Vec2 hit;
			if (( t <= 0 )) 
			{
				hit = this.hitPos;
			}
			else 
			{
				int len2 = ( ( dx * dx ) + ( dy * dy ) );
				if (( len2 <= t )) 
				{
					hit = line0;
				}
				else 
				{
					hit = new global::rambo.battle.Vec2(( ( ( ( len2 - t ) * this.hitPos.x ) + ( t * line0.x ) ) / len2 ), ( ( ( ( len2 - t ) * this.hitPos.y ) + ( t * line0.y ) ) / len2 ));
				}
				
			}
			
			int dx1 = ( hit.x - attacker.posX );
			int dy1 = ( hit.y - attacker.posY );
			// The test is inclusive, so an attacker exactly at the squared range is damaged.
			if (( ( dx1 * dx1 ) + ( dy1 * dy1 ) <= this.damageRangeSq )) 
			{
				attacker.changeHealth(- (this.damage), default(object));
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Beam end point in map units, as computed by LaserGun.makeShot.
		/// </summary>
		public global::rambo.battle.Vec2 hitPos;
		
		public int damageRangeSq;
		
		public int damage;
		
		public global::rambo.battle.entities.LaserGun _gthis;
		
	}
}
