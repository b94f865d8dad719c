/*
 * Turret that fires projectiles with random scatter at attacking units. makeShot picks a landing
 * point around the target using the shared State seed and looks for a live attacker within
 * damageRangeSq of that point. It tells the event handler whether the shot is on a unit or at a
 * spot, then schedules a TimeoutEvent for the arrival time. The hit unit is chosen now and stored
 * in a one-element array that MachineGun_makeShot_41__Fun reads when the timeout fires, so damage
 * or a miss is applied only after the flight time.
 */
using System;
using global::System;
using haxe.root;


namespace rambo.battle.entities
{
	public class MachineGun : global::rambo.battle.entities.Turret
	{
		public MachineGun(global::haxe.lang.EmptyObject empty)  : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public MachineGun(global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState desc, int id)  : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::rambo.battle.entities.MachineGun.__hx_ctor_rambo_battle_entities_MachineGun(this, def, desc, id);
		}
		
		
		public static void __hx_ctor_rambo_battle_entities_MachineGun(global::rambo.battle.entities.MachineGun __hx_this, global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState desc, int id)
		{
			global::rambo.battle.entities.Turret.__hx_ctor_rambo_battle_entities_Turret(__hx_this, def, desc, id);
		}
		
		
		public override void makeShot()
		{
			global::rambo.battle.entities.MachineGun self = this;
			int time = global::rambo.battle.State.instance.time;
			int dx = ( this.posX - this.target.posX );
			int dy = ( this.posY - this.target.posY );
			// Scatter grows linearly with distance: the full spread at rangeMax and half of it at
			// half the range. For spread 16, distance 200 and rangeMax 400, the radius is 8.
			int spread = ( ( ( (global::rambo.battle.MapObjectDef) (this._def) ).spread * ((int) (global::System.Math.Sqrt(((double) (( ( dx * dx ) + ( dy * dy ) )) ))) ) ) / ( (global::rambo.battle.MapObjectDef) (this._def) ).rangeMax );
			global::rambo.battle.State r = global::rambo.battle.State.instance;
			// Advances the shared seed. The mask keeps the value non-negative before the modulo,
			// so the seed stays in 0..233279. Each shot consumes two steps, so the order of shots
			// changes every later random value.
			r.seed = ( ( ( ( r.seed * 9301 ) + 49297 ) & 134217727 ) % 233280 );
			// seed*4096/233280 lies in 0..4095, so its square root lies in 0..64 and dist runs
			// from 0 to spread. For example, seed 58320 gives 1024, root 32, and dist of spread/2.
			int dist = ((int) (( ( global::System.Math.Sqrt(((double) (( ( r.seed * 4096 ) / 233280 )) )) * spread ) / 64.0 )) );
			r.seed = ( ( ( ( r.seed * 9301 ) + 49297 ) & 134217727 ) % 233280 );
			// The second draw gives an angle in 0..359.
			int in30 = ( ( r.seed * 360 ) / 233280 );
			int in31 = in30;
			in31 = ( ( ( in31 % 360 ) + 360 )%360 );
			int in32 = 0;
			// The table is read only for 0..180; larger angles use 360 minus the angle, with the
			// sign flipped.
			if (( in31 > 180 )) 
			{
				in31 = ( 360 - in31 );
				in32 = - (global::rambo.battle.MathUtils.sinTable[in31]);
			}
			else 
			{
				in32 = global::rambo.battle.MathUtils.sinTable[in31];
			}
			
			int value = in32;
			// The same lookup shifted by 90 gives the other axis component.
			int in33 = ( in30 + 90 );
			in33 = ( ( ( in33 % 360 ) + 360 )%360 );
			int in34 = 0;
			if (( in33 > 180 )) 
			{
				in33 = ( 360 - in33 );
				in34 = - (global::rambo.battle.MathUtils.sinTable[in33]);
			}
			else 
			{
				in34 = global::rambo.battle.MathUtils.sinTable[in33];
			}
			
			int value1 = in34;
			// The offset is added to the target's position, so the shot lands within dist of the
			// target, not of the gun.
			global::rambo.battle.Vec2 end = new global::rambo.battle.Vec2(( this.target.posX + ( ( dist * value ) / 1048576 ) ), ( this.target.posY + ( ( dist * value1 ) / 1048576 ) ));
			int dx1 = ( this.posX - end.x );
			int dy1 = ( this.posY - end.y );
			// Flight time grows with the distance to the landing point: 400 units at
			// projectileSpeed 800 gives 500 time units, added to the current time for the timeout.
			int time1 = ( ( ((int) (global::System.Math.Sqrt(((double) (( ( dx1 * dx1 ) + ( dy1 * dy1 ) )) ))) ) * 1000 ) / ( (global::rambo.battle.MapObjectDef) (this._def) ).projectileSpeed );
			int damage = ( (global::rambo.battle.MapObjectStats) (this.stats) ).damage;
			int damageRangeSq = ( (global::rambo.battle.MapObjectDef) (this._def) ).damageRangeSq;
			// One-element array so the query callback can store the hit unit and the later timeout
			// callback can read it.
			global::rambo.battle.entities.Unit[] unitHit = new global::rambo.battle.entities.Unit[]{default(global::rambo.battle.entities.Unit)};
			global::rambo.battle.State.instance.attackersBVH.query(end.x, end.y, damageRangeSq, ((global::haxe.lang.Function) (new global::rambo.battle.entities.MachineGun_makeShot_20__Fun(unitHit, end.y, end.x, damageRangeSq)) ));
			if (( unitHit[0] != default(global::rambo.battle.entities.Unit) )) 
			{
				if (( global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler) )) 
				{
					global::rambo.battle.State.instance.eventHandler.ObjectShotOn(this.id, unitHit[0].id, time1);
				}
				
			}
			else if (( global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler) )) 
			{
				global::rambo.battle.State.instance.eventHandler.ObjectShotAt(this.id, new global::rambo.battle.Vec2f(( ((double) (end.x) )/ ((double) (8) ) ), ( ((double) (end.y) )/ ((double) (8) ) )), time1);
			}
			
			global::rambo.battle.State s = global::rambo.battle.State.instance;
			// Timeout ids come from a shared counter. The array is grown when it is full before
			// the new event is appended at timeoutCount.
			int r4 = s.nextTimeoutId++;
			if (( s.timeoutCount >= s.timeout.Length )) 
			{
				s.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(s.timeout);
			}
			
			int i = s.timeoutCount++;
			s.timeout[i] = new global::rambo.battle.TimeoutEvent(( time + time1 ), ((global::haxe.lang.Function) (new global::rambo.battle.entities.MachineGun_makeShot_41__Fun(unitHit, end.y, end.x, damage, self)) ), r4);
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			{
				int __temp_stmt1272 = default(int);
				int __temp_hash1305 = hash;
				if (( __temp_hash1305 == 1123076616 )) 
				{
					__temp_stmt1272 = 1123076616;
				}
				else 
				{
					__temp_stmt1272 = -1;
				}
				
				if (( __temp_stmt1272 != -1 )) 
				{
					return new global::haxe.lang.Closure(this, "makeShot", 1123076616);
				}
				
			}
			
			return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
		}
		
	}
}
