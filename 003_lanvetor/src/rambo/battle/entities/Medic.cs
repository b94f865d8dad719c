/*
 * Unit that heals units on its own side and otherwise fights like an ordinary unit. Both
 * refreshTarget and selectAttackerTarget try selectHealTarget first and fall back to Unit's choice
 * when it returns null. makeShotAtUnit sends a heal when the current target shares the medic's
 * side, meaning both squadIds are negative or both non-negative. It reports the shot and schedules
 * a timeout at arrival, and defers to Unit's attack otherwise. update calls enterApproach with no
 * entity once a friendly target is at full health.
 */
using System;
using global::System;
using haxe.root;


namespace rambo.battle.entities
{
	public class Medic : global::rambo.battle.entities.Unit
	{
		public Medic(global::haxe.lang.EmptyObject empty)  : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public Medic(global::rambo.battle.UnitDef def, int level, int posX, int posY, int squadId, int id, global::rambo.battle.UnitLevelDef levelDef)  : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::rambo.battle.entities.Medic.__hx_ctor_rambo_battle_entities_Medic(this, def, level, posX, posY, squadId, id, levelDef);
		}
		
		
		public static void __hx_ctor_rambo_battle_entities_Medic(global::rambo.battle.entities.Medic __hx_this, global::rambo.battle.UnitDef def, int level, int posX, int posY, int squadId, int id, global::rambo.battle.UnitLevelDef levelDef)
		{
			global::rambo.battle.entities.Unit.__hx_ctor_rambo_battle_entities_Unit(__hx_this, def, level, posX, posY, squadId, id, levelDef);
		}
		
		
		public override void update()
		{
			// Base update runs first, and the checks below see whatever state it leaves.
			base.update();
			if (this.retreating)
			{
				return ;
			}
			
			if (( ( ( ( this.target == default(global::rambo.battle.entities.Entity) ) || ( ((object) (this.state) ) == ((object) (global::rambo.battle.entities.UnitState.INACTIVE)) ) ) || ( ((object) (this.state) ) == ((object) (global::rambo.battle.entities.UnitState.IDLE)) ) ) || ( ((object) (this.state) ) == ((object) (global::rambo.battle.entities.UnitState.RETREATED)) ) )) 
			{
				return ;
			}
			
			global::rambo.battle.entities.Entity _g = this.target;
			global::rambo.battle.entities.Unit other = ( (( _g as global::rambo.battle.entities.Unit )) );
			// The nested ternary is true when both squadIds are negative or both are non-negative.
			// A friendly whose health is at or above its stats.health needs no heal, so the medic
			// calls enterApproach with no entity.
			if (( ( ( ( ( ( ( other != default(global::rambo.battle.entities.Unit) ) && ( ( ( ( ( other.squadId < 0 ) ) ? (true) : (false) ) ? (( ( ( ( this.squadId < 0 ) ) ? (true) : (false) ) )) : (( ( ( ! (( ( ( ( this.squadId < 0 ) ) ? (true) : (false) ) ))) ? (true) : (false) ) )) )) ) ) && ( other.health >= ( (global::rambo.battle.UnitStats) (other.stats) ).health ) ) && ( ((object) (this.state) ) != ((object) (global::rambo.battle.entities.UnitState.INACTIVE)) ) ) && ( ((object) (this.state) ) != ((object) (global::rambo.battle.entities.UnitState.IDLE)) ) ) && ( ((object) (this.state) ) != ((object) (global::rambo.battle.entities.UnitState.RETREATED)) ) )) 
			{
				this.enterApproach(default(global::rambo.battle.entities.Entity));
			}
			
		}
		
		
		/// <summary>
		/// When selectHealTarget returns a unit, it wins over any enemy; Unit's own targeting runs
		/// only on null.
		/// </summary>
		public override global::rambo.battle.entities.Entity refreshTarget()
		{
			global::rambo.battle.entities.Entity res = this.selectHealTarget();
			if (( res != default(global::rambo.battle.entities.Entity) )) 
			{
				return res;
			}
			
			return base.refreshTarget();
		}
		
		
		public virtual global::rambo.battle.entities.Entity selectHealTarget()
		{
			global::rambo.battle.entities.Medic self = this;
			// nextScan is reset on every call, even when no heal target is found.
			this.nextScan = ( global::rambo.battle.State.instance.time + ( (global::rambo.battle.UnitDef) (this._def) ).targetUpdatePeriod );
			// The target, its score (starting at -1) and the search radius sit in one-element
			// arrays, so the query callback can change them across calls.
			global::rambo.battle.entities.Unit[] target = new global::rambo.battle.entities.Unit[]{default(global::rambo.battle.entities.Unit)};
			int[] score = new int[]{-1};
			int[] aggroRangeSq = new int[]{( (global::rambo.battle.UnitDef) (this._def) ).aggroRangeSq};
			int rangeSq = ( (global::rambo.battle.UnitDef) (this._def) ).rangeMaxSq;
			// The query searches attackersBVH around the medic within aggroRangeSq; rangeSq is
			// passed to the callback by value.
			global::rambo.battle.State.instance.attackersBVH.query(this.posX, this.posY, aggroRangeSq[0], ((global::haxe.lang.Function) (new global::rambo.battle.entities.Medic_selectHealTarget_36__Fun(aggroRangeSq, score, target, rangeSq, self)) ));
			// Null when the callback stored nothing.
			return target[0];
		}
		
		
		public override global::rambo.battle.entities.Entity selectAttackerTarget()
		{
			global::rambo.battle.entities.Entity healTarget = this.selectHealTarget();
			if (( healTarget != default(global::rambo.battle.entities.Entity) )) 
			{
				return healTarget;
			}
			
			return base.selectAttackerTarget();
		}
		
		
		public override void makeShotAtUnit()
		{
			global::rambo.battle.entities.Medic self = this;
			global::rambo.battle.entities.Unit target = ( (( this.target as global::rambo.battle.entities.Unit )) );
			// Requires this.target to be a Unit. The heal path runs only when both squadIds are on
			// the same side of zero.
			if (( ( ( target.squadId < 0 ) ) ? (( ( this.squadId < 0 ) ) ) : (( ( ! (( this.squadId < 0 ))) ) ) )) 
			{
				int targetX = target.posX;
				int targetY = target.posY;
				int time = global::rambo.battle.State.instance.time;
				int dx = ( this.posX - targetX );
				int dy = ( this.posY - targetY );
				// Heal travel time comes from distance and projectileSpeed; for example, 120 units
				// at speed 240 gives 500.
				int time1 = ( ( ((int) (global::System.Math.Sqrt(((double) (( ( dx * dx ) + ( dy * dy ) )) ))) ) * 1000 ) / ( (global::rambo.battle.UnitDef) (this._def) ).projectileSpeed );
				int heal = ( (global::rambo.battle.UnitStats) (this.stats) ).heal;
				if (( global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler) )) 
				{
					// Reported as a shot at the target's position, not as a shot on the unit.
					global::rambo.battle.State.instance.eventHandler.UnitShotAt(this.id, new global::rambo.battle.Vec2f(( ((double) (targetX) )/ ((double) (8) ) ), ( ((double) (targetY) )/ ((double) (8) ) )), time1);
				}
				
				global::haxe.root.Array<object> events = new global::haxe.root.Array<object>(new object[]{});
				global::rambo.battle.State s = global::rambo.battle.State.instance;
				int r = s.nextTimeoutId++;
				if (( s.timeoutCount >= s.timeout.Length )) 
				{
					s.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(s.timeout);
				}
				
				int i = s.timeoutCount++;
				// The timeout captures the target's position and the heal amount taken now, not
				// the unit itself, along with an empty events array and the medic.
				s.timeout[i] = new global::rambo.battle.TimeoutEvent(( time + time1 ), ((global::haxe.lang.Function) (new global::rambo.battle.entities.Medic_makeShotAtUnit_93__Fun(targetY, targetX, heal, events, self)) ), r);
			}
			else 
			{
				// An enemy target gets the ordinary unit attack.
				base.makeShotAtUnit();
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1400943935:
				{
					return new global::haxe.lang.Closure(this, "makeShotAtUnit", 1400943935);
				}
				
				
				case 1950860162:
				{
					return new global::haxe.lang.Closure(this, "selectAttackerTarget", 1950860162);
				}
				
				
				case 2057703605:
				{
					return new global::haxe.lang.Closure(this, "selectHealTarget", 2057703605);
				}
				
				
				case 86480780:
				{
					return new global::haxe.lang.Closure(this, "refreshTarget", 86480780);
				}
				
				
				case 117802505:
				{
					return new global::haxe.lang.Closure(this, "update", 117802505);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// selectHealTarget is invoked directly, while the other four overridden methods go through
		/// Runtime.slowCallField.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 86480780:
				case 117802505:
				case 1400943935:
				case 1950860162:
				{
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 2057703605:
				{
					return this.selectHealTarget();
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
	}
}
