/*
 * Unit that fires scattered projectiles like the turret machine gun, but can aim at either side
 * and at buildings. makeShot draws a landing point from the shared seed and searches the opposing
 * unit list through its matching BVH. Units with a non-negative squadId that hit no unit fall back
 * to the building BVH. The result is reported as a shot on a unit, on a building or at a spot,
 * then MachineGunner_makeShot_64__Fun is scheduled at arrival time to apply damage or report the
 * miss. makeShotAtUnit reuses makeShot.
 */
using System;
using global::System;
using haxe.root;


namespace rambo.battle.entities
{
	public class MachineGunner : global::rambo.battle.entities.Unit
	{
		public MachineGunner(global::haxe.lang.EmptyObject empty)  : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public MachineGunner(global::rambo.battle.UnitDef def, int level, int posX, int posY, int squadId, int id, global::rambo.battle.UnitLevelDef levelDef)  : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::rambo.battle.entities.MachineGunner.__hx_ctor_rambo_battle_entities_MachineGunner(this, def, level, posX, posY, squadId, id, levelDef);
		}
		
		
		public static void __hx_ctor_rambo_battle_entities_MachineGunner(global::rambo.battle.entities.MachineGunner __hx_this, global::rambo.battle.UnitDef def, int level, int posX, int posY, int squadId, int id, global::rambo.battle.UnitLevelDef levelDef)
		{
			global::rambo.battle.entities.Unit.__hx_ctor_rambo_battle_entities_Unit(__hx_this, def, level, posX, posY, squadId, id, levelDef);
		}
		
		
		public override void makeShot()
		{
			global::rambo.battle.entities.MachineGunner self = this;
			int time = global::rambo.battle.State.instance.time;
			int dx = ( this.posX - this.target.posX );
			int dy = ( this.posY - this.target.posY );
			// The scatter radius scales with distance over rangeMin: spread 10, distance 150 and
			// rangeMin 50 give 30.
			int spread = ( ( ( (global::rambo.battle.UnitDef) (this._def) ).spread * ((int) (global::System.Math.Sqrt(((double) (( ( dx * dx ) + ( dy * dy ) )) ))) ) ) / ( (global::rambo.battle.UnitDef) (this._def) ).rangeMin );
			global::rambo.battle.State r = global::rambo.battle.State.instance;
			// Same generator as the turret gun, two steps per shot: the first sets the radius, the
			// second the angle. Units and turrets share State.seed, so the order of shots affects
			// all later draws.
			r.seed = ( ( ( ( r.seed * 9301 ) + 49297 ) & 134217727 ) % 233280 );
			int dist = ((int) (( ( global::System.Math.Sqrt(((double) (( ( r.seed * 4096 ) / 233280 )) )) * spread ) / 64.0 )) );
			r.seed = ( ( ( ( r.seed * 9301 ) + 49297 ) & 134217727 ) % 233280 );
			// The angle lies in 0..359. Angles above 180 mirror to 360 minus the angle with a
			// negated table value, and the second lookup at angle + 90 gives the y offset.
			int in30 = ( ( r.seed * 360 ) / 233280 );
			int in31 = in30;
			in31 = ( ( ( in31 % 360 ) + 360 )%360 );
			int in32 = 0;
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
			global::rambo.battle.Vec2 end = new global::rambo.battle.Vec2(( this.target.posX + ( ( dist * value ) / 1048576 ) ), ( this.target.posY + ( ( dist * value1 ) / 1048576 ) ));
			int dx1 = ( this.posX - end.x );
			int dy1 = ( this.posY - end.y );
			// Flight time grows with distance to the landing point; for example, 300 units at
			// projectileSpeed 600 gives 500.
			int time1 = ( ( ((int) (global::System.Math.Sqrt(((double) (( ( dx1 * dx1 ) + ( dy1 * dy1 ) )) ))) ) * 1000 ) / ( (global::rambo.battle.UnitDef) (this._def) ).projectileSpeed );
			int damage = ( (global::rambo.battle.UnitStats) (this.stats) ).damage;
			// The unit search uses damageRangeUnitSq, while the building search below uses
			// damageRangeSq.
			int damageRangeSq = ( (global::rambo.battle.UnitDef) (this._def) ).damageRangeUnitSq;
			global::rambo.battle.entities.Unit[] unitHit = new global::rambo.battle.entities.Unit[]{default(global::rambo.battle.entities.Unit)};
			global::rambo.battle.entities.Unit[] units;
			// A negative squadId searches the attackers and any other value the defenders. The
			// array and the BVH are chosen by the same test, so the indices the query passes match
			// the array given to the callback.
			if (( this.squadId < 0 )) 
			{
				units = global::rambo.battle.State.instance.attackers;
			}
			else 
			{
				units = global::rambo.battle.State.instance.defenders;
			}
			
			if (( this.squadId < 0 )) 
			{
				global::rambo.battle.State.instance.attackersBVH.query(end.x, end.y, damageRangeSq, ((global::haxe.lang.Function) (new global::rambo.battle.entities.MachineGunner_makeShot_23__Fun(units, unitHit, end.y, end.x, damageRangeSq)) ));
			}
			else 
			{
				global::rambo.battle.State.instance.defendersBVH.query(end.x, end.y, damageRangeSq, ((global::haxe.lang.Function) (new global::rambo.battle.entities.MachineGunner_makeShot_23__Fun(units, unitHit, end.y, end.x, damageRangeSq)) ));
			}
			
			global::rambo.battle.entities.Building[] objHit = new global::rambo.battle.entities.Building[]{default(global::rambo.battle.entities.Building)};
			// Buildings are tried only for a non-negative squadId and only when no unit was found,
			// so a unit hit always takes precedence.
			if (( this.squadId >= 0 )) 
			{
				if (( unitHit[0] == default(global::rambo.battle.entities.Unit) )) 
				{
					int damageRangeSq1 = ( (global::rambo.battle.UnitDef) (this._def) ).damageRangeSq;
					global::rambo.battle.State.instance.objBVH.query(end.x, end.y, damageRangeSq1, ((global::haxe.lang.Function) (new global::rambo.battle.entities.MachineGunner_makeShot_38__Fun(objHit, end.y, end.x, damageRangeSq1)) ));
				}
				
			}
			
			if (( unitHit[0] != default(global::rambo.battle.entities.Unit) )) 
			{
				if (( global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler) )) 
				{
					// The bool tells the handler whether the id belongs to a building: false here,
					// true below.
					global::rambo.battle.State.instance.eventHandler.UnitShotOn(this.id, unitHit[0].id, false, time1);
				}
				
			}
			else if (( objHit[0] != default(global::rambo.battle.entities.Building) )) 
			{
				if (( global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler) )) 
				{
					global::rambo.battle.State.instance.eventHandler.UnitShotOn(this.id, objHit[0].id, true, time1);
				}
				
			}
			else if (( global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler) )) 
			{
				global::rambo.battle.State.instance.eventHandler.UnitShotAt(this.id, new global::rambo.battle.Vec2f(( ((double) (end.x) )/ ((double) (8) ) ), ( ((double) (end.y) )/ ((double) (8) ) )), time1);
			}
			
			global::rambo.battle.State s = global::rambo.battle.State.instance;
			int r4 = s.nextTimeoutId++;
			// The timeout array is grown when it is full before the event is appended; r4 is its
			// id from the shared counter.
			if (( s.timeoutCount >= s.timeout.Length )) 
			{
				s.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(s.timeout);
			}
			
			int i = s.timeoutCount++;
			// The callback gets both boxes, so on arrival a recorded unit is damaged first,
			// otherwise a recorded building, otherwise a miss is reported.
			s.timeout[i] = new global::rambo.battle.TimeoutEvent(( time + time1 ), ((global::haxe.lang.Function) (new global::rambo.battle.entities.MachineGunner_makeShot_64__Fun(unitHit, objHit, end.y, end.x, damage, self)) ), r4);
		}
		
		
		/// <summary>
		/// Shooting at a unit takes the same scatter path as any other shot.
		/// </summary>
		public override void makeShotAtUnit()
		{
			this.makeShot();
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			// Name-hash lookup returns closures for the two overridden methods; other names go to
			// Unit.
			switch (hash)
			{
				case 1400943935:
				{
					return new global::haxe.lang.Closure(this, "makeShotAtUnit", 1400943935);
				}
				
				
				case 1123076616:
				{
					return new global::haxe.lang.Closure(this, "makeShot", 1123076616);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
	}
}
