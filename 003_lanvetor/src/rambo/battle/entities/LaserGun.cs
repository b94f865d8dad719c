/*
 * Turret whose shot is a straight beam rather than a projectile. makeShot stretches the direction
 * to the current target out to the definition's damageDist and reports the beam end to the event
 * handler with zero travel time. It then asks the attackers' BVH for a raycast along that segment.
 * The raycast callback in LaserGun_makeShot_23__Fun applies the damage itself, so attackers near
 * the segment are hit during this call and no TimeoutEvent is scheduled. __hx_getField exposes
 * makeShot as a closure for name-based lookups.
 */
using System;
using global::System;
using haxe.root;


namespace rambo.battle.entities
{
	public class LaserGun : global::rambo.battle.entities.Turret
	{
		public LaserGun(global::haxe.lang.EmptyObject empty)  : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public LaserGun(global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState desc, int id)  : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::rambo.battle.entities.LaserGun.__hx_ctor_rambo_battle_entities_LaserGun(this, def, desc, id);
		}
		
		
		/// <summary>
		/// Static constructor body; it only runs the Turret setup, so LaserGun adds no state of its
		/// own.
		/// </summary>
		public static void __hx_ctor_rambo_battle_entities_LaserGun(global::rambo.battle.entities.LaserGun __hx_this, global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState desc, int id)
		{
			global::rambo.battle.entities.Turret.__hx_ctor_rambo_battle_entities_Turret(__hx_this, def, desc, id);
		}
		
		
		public override void makeShot()
		{
			// The gun is handed to the raycast callback, which reads its position again when it
			// runs.
			global::rambo.battle.entities.LaserGun self = this;
			int posX = this.posX;
			int posY = this.posY;
			// The beam end comes from scaling the target offset to length damageDist. For gun
			// (0,0), target (30,40) and damageDist 100, dist is 50 and the offset becomes
			// (3000,4000)/50 = (60,80), so the beam ends past the target whenever damageDist
			// exceeds the distance.
			global::rambo.battle.Vec2 dir = new global::rambo.battle.Vec2(( this.target.posX - posX ), ( this.target.posY - posY ));
			int dist = ((int) (global::System.Math.Sqrt((((double) (( ( dir.x * dir.x ) + ( dir.y * dir.y ) )) )))) );
			int scale = ((int) (( (global::rambo.battle.MapObjectDef) (this._def) ).damageDist) );
			// Multiplying before dividing matters in integer math: dividing first would turn any
			// component smaller than dist into 0.
			dir.x *= scale;
			dir.y *= scale;
			dir.x = ( dir.x / dist );
			dir.y = ( dir.y / dist );
			global::rambo.battle.Vec2 end = new global::rambo.battle.Vec2(( dir.x + posX ), ( dir.y + posY ));
			int damage = ( (global::rambo.battle.MapObjectStats) (this.stats) ).damage;
			if (( global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler) )) 
			{
				// Map coordinates are eight times the event coordinates, hence the division by 8.
				// The travel time is 0 because the damage below is applied at once.
				global::rambo.battle.State.instance.eventHandler.ObjectShotAt(this.id, new global::rambo.battle.Vec2f(( ((double) (end.x) )/ ((double) (8) ) ), ( ((double) (end.y) )/ ((double) (8) ) )), 0);
			}
			
			int damageRangeSq = ( (global::rambo.battle.MapObjectDef) (this._def) ).damageRangeSq;
			// The raycast uses damageRange as its width, while the callback gets damageRangeSq,
			// the damage taken from stats now, and this gun, and applies damage to each attacker
			// it accepts.
			global::rambo.battle.State.instance.attackersBVH.raycast(posX, posY, end.x, end.y, ( (global::rambo.battle.MapObjectDef) (this._def) ).damageRange, ((global::haxe.lang.Function) (new global::rambo.battle.entities.LaserGun_makeShot_23__Fun(end, damageRangeSq, damage, self)) ));
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			{
				int __temp_stmt1243 = default(int);
				int __temp_hash1276 = hash;
				if (( __temp_hash1276 == 1123076616 )) 
				{
					__temp_stmt1243 = 1123076616;
				}
				else 
				{
					__temp_stmt1243 = -1;
				}
				
				if (( __temp_stmt1243 != -1 )) 
				{
					return new global::haxe.lang.Closure(this, "makeShot", 1123076616);
				}
				
			}
			
			return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
		}
		
	}
}
