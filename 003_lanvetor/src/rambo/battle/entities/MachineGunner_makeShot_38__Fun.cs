/*
 * Query callback for buildings. It reads the map object at the given index and ignores anything
 * that is not a Building or has no health left. It records a building whose outer rectangle lies
 * within damageRangeSq of the landing point, returning -1 then and damageRangeSq otherwise.
 */
using global::System;
using haxe.root;


namespace rambo.battle.entities
{
	public class MachineGunner_makeShot_38__Fun : global::haxe.lang.Function
	{
		public MachineGunner_makeShot_38__Fun(global::rambo.battle.entities.Building[] objHit, int hitPos_y, int hitPos_x, int damageRangeSq) : base(1, 1)
		{
			this.objHit = objHit;
			this.hitPos_y = hitPos_y;
			this.hitPos_x = hitPos_x;
			this.damageRangeSq = damageRangeSq;
		}
		
		
		public override double __hx_invoke1_f(double ___fn_float1, object ___fn_dyn1)
		{
			int ___fn_dyn1_ = ((int) (( ( ___fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( (int) (( ___fn_float1 )) )) : (global::haxe.lang.Runtime.toInt(___fn_dyn1)) )) );
			global::rambo.battle.entities.MapObject t = global::rambo.battle.State.instance.objects[___fn_dyn1_];
			// as yields null for objects that are not buildings, and those are skipped like
			// destroyed ones.
			global::rambo.battle.entities.Building building = ( (( t as global::rambo.battle.entities.Building )) );
			if (( ( building == default(global::rambo.battle.entities.Building) ) || ( building.health <= 0 ) )) 
			{
				return ((double) (this.damageRangeSq) );
			}
			
			int px = this.hitPos_x;
			int py = this.hitPos_y;
			int minX = building.extMinX;
			int minY = building.extMinY;
			int maxX = building.extMaxX;
			int maxY = building.extMaxY;
			// Squared distance from the point to the rectangle extMin..extMax. Each axis adds its
			// gap only when the point lies outside, so a point inside gives 0. For bounds 10..30
			// on both axes and point (35,5), dist = 25 + 25 = 50.
			int dist = 0;
			if (( px < minX )) 
			{
				int d = ( minX - px );
				dist += ( d * d );
			}
			else if (( px > maxX )) 
			{
				int d = ( px - maxX );
				dist += ( d * d );
			}
			
			if (( py < minY )) 
			{
				int d = ( minY - py );
				dist += ( d * d );
			}
			else if (( py > maxY )) 
			{
				int d = ( py - maxY );
				dist += ( d * d );
			}
			
			if (( dist <= this.damageRangeSq )) 
			{
				// The building goes into the shared box read by the timeout callback.
				this.objHit[0] = building;
				return -1;
			}
			
			return ((double) (this.damageRangeSq) );
		}
		
		
		public global::rambo.battle.entities.Building[] objHit;
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damageRangeSq;
		
	}
}
