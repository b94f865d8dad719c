/*
 * Closures that the squad's battle code hands to the shared timeout queue and to target searches.
 * Each one keeps what it needs in fields, and `_gthis` points at the owning `Squad`. Deploy and
 * drop callbacks build units, add them to `State.instance.attackers` (doubling the array when it
 * is full), and update the squad's `deployedCount` and `deployedDone` counters. They may also put
 * more `TimeoutEvent`s on `State.instance.timeout`, stamped with `nextTimeoutId`. The two
 * `getTargets` callbacks share one-element arrays and a four-slot nearest list, which they fill
 * object by object.
 */
namespace rambo.battle {
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Linq;
	using global::System.Text;
	using global::haxe.lang;
	using global::rambo.battle.entities;
	using global::rambo.battle.skills;
	
	
	/// <summary>
	/// Deploys one unit of the squad per call. `unitDef`, `unitLevel`, `unitLevelDef`, `deployPt`
	/// and `deployNext` are one-element arrays, so their `[0]` slots are shared with every other
	/// holder of the same arrays; the saved fields hold the regular unit that is used whenever the
	/// hero is not due.
	/// </summary>
	public class Squad_deploy_156__Fun : global::haxe.lang.Function {
		
		public Squad_deploy_156__Fun(global::rambo.battle.UnitLevelDef[] unitLevelDef, int[] unitLevel, global::rambo.battle.UnitDef[] unitDef, global::rambo.battle.UnitLevelDef savedUnitLevelDef, int savedUnitLevel, global::rambo.battle.UnitDef savedUnitDef, global::rambo.battle.Vec2 savedDeployPt, int heroPlace, global::rambo.battle.Vec2[] deployPt, global::haxe.lang.Function[] deployNext, int delay, global::rambo.battle.Vec2 borderPt, global::rambo.battle.Squad _gthis) : base(0, 0) {
			this.unitLevelDef = unitLevelDef;
			this.unitLevel = unitLevel;
			this.unitDef = unitDef;
			this.savedUnitLevelDef = savedUnitLevelDef;
			this.savedUnitLevel = savedUnitLevel;
			this.savedUnitDef = savedUnitDef;
			this.savedDeployPt = savedDeployPt;
			this.heroPlace = heroPlace;
			this.deployPt = deployPt;
			this.deployNext = deployNext;
			this.delay = delay;
			this.borderPt = borderPt;
			this._gthis = _gthis;
		}
		
		
		public global::rambo.battle.UnitLevelDef[] unitLevelDef;
		
		public int[] unitLevel;
		
		public global::rambo.battle.UnitDef[] unitDef;
		
		public global::rambo.battle.UnitLevelDef savedUnitLevelDef;
		
		public int savedUnitLevel;
		
		public global::rambo.battle.UnitDef savedUnitDef;
		
		public global::rambo.battle.Vec2 savedDeployPt;
		
		public int heroPlace;
		
		public global::rambo.battle.Vec2[] deployPt;
		
		public global::haxe.lang.Function[] deployNext;
		
		public int delay;
		
		public global::rambo.battle.Vec2 borderPt;
		
		public global::rambo.battle.Squad _gthis;
		
		public override object __hx_invoke0_o() {
			{
				// Read before `deployedCount` is raised further down, so the hero takes the slot
				// whose index equals `heroPlace`.
				bool heroNeeded = this._gthis.deployedCount == this.heroPlace;
				if (heroNeeded) {
					this.unitDef[0] = ((global::rambo.battle.UnitDef) (((global::haxe.ds.StringMap) (((object) (global::rambo.battle.State.instance.defs.heroes)) )).@get(this._gthis.hero.def)) );
					this.unitLevel[0] = this._gthis.hero.level;
					this.unitLevelDef[0] = new global::rambo.battle.UnitLevelDef();
					this.unitLevelDef[0].health = this._gthis.squadStats.hero.health;
					this.unitLevelDef[0].damage = this._gthis.squadStats.hero.damage;
					// A self-deployed hero starts behind the border point, far enough back that at
					// its own speed it reaches the border in `delay` ms.
					if (this._gthis.selfdeployed) {
						global::rambo.battle.Vec2 deployOffset = new global::rambo.battle.Vec2(this._gthis.deployDir.x, this._gthis.deployDir.y);
						int tm = (this.unitDef[0].speed * this.delay) / 1000;
						deployOffset.x *= tm;
						deployOffset.y *= tm;
						global::rambo.battle.Vec2 dir = this._gthis.deployDir;
						// The offset is scaled by travel distance before it is divided by the
						// direction's length, so integer division loses little. For example, speed
						// 40 and delay 500 give tm 20; with `deployDir` (3,4), len is 5 and the
						// offset is (12,16).
						int len = ((int) (global::System.Math.Sqrt(((double) (( ( dir.x * dir.x ) + ( dir.y * dir.y ) )) ))) );
						deployOffset.x = ( deployOffset.x / len );
						deployOffset.y = ( deployOffset.y / len );
						this.deployPt[0] = new global::rambo.battle.Vec2(this.borderPt.x - deployOffset.x, this.borderPt.y - deployOffset.y);
					}
				}
				else {
					this.unitDef[0] = this.savedUnitDef;
					this.unitLevel[0] = this.savedUnitLevel;
					this.unitLevelDef[0] = this.savedUnitLevelDef;
					this.deployPt[0] = this.savedDeployPt;
				}
				// The unit type's `ctor` builds the unit, which gets the current `nextUnitId`; the
				// id is advanced only after the unit is stored.
				global::rambo.battle.entities.Unit result = ((global::rambo.battle.entities.Unit) (this.unitDef[0].ctor.__hx_invokeDynamic(new global::haxe.root.Array<object>(new object[]{this.unitDef[0], this.unitLevel[0], this.deployPt[0].x, this.deployPt[0].y, this._gthis.id, global::rambo.battle.State.instance.nextUnitId, this.unitLevelDef[0]}))) );
				if (( global::rambo.battle.State.instance.attackersCount >= global::rambo.battle.State.instance.attackers.Length )) {
					global::rambo.battle.State.instance.attackers = global::rambo.battle.State.doubleVector_rambo_battle_entities_Unit(global::rambo.battle.State.instance.attackers);
				}
				{
					global::rambo.battle.entities.Unit[] __temp_arr9 = global::rambo.battle.State.instance.attackers;
					int __temp_index10 = ( global::rambo.battle.State.instance.attackersCount++ );
					__temp_arr9[__temp_index10] = result;
					global::rambo.battle.State i = global::rambo.battle.State.instance;
					i.nextUnitId++;
				}
				// Self-deployed units walk to the border and get a follow-up timeout at `time +
				// delay`. Other units appear on the border at once and are counted in
				// `deployedDone` here.
				if (this._gthis.selfdeployed) {
					result.moveToSubgoal(this.borderPt.x, this.borderPt.y, this.delay, default(global::rambo.battle.entities.MapObject));
					global::rambo.battle.State expr_226 = global::rambo.battle.State.instance;
					int expr_228 = ( global::rambo.battle.State.instance.time + this.delay );
					int id = expr_226.nextTimeoutId++;
					if (( expr_226.timeoutCount >= expr_226.timeout.Length )) {
						expr_226.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(expr_226.timeout);
					}
					int tmind = expr_226.timeoutCount++;
					global::rambo.battle.TimeoutEvent v = new global::rambo.battle.TimeoutEvent(expr_228, ((global::haxe.lang.Function) (new global::rambo.battle.Squad_deploy_185__Fun(result, this.borderPt, this._gthis)) ), id);
					expr_226.timeout[tmind] = v;
				}
				else {
					result.deployAt(this.borderPt);
					// Without a flare the unit is sent to the border point; otherwise the flare
					// takes charge of it.
					if (( this._gthis.flare == null )) {
						result.orderTargetPos(((int) (this.borderPt.x) ), ((int) (this.borderPt.y) ), ((int) (1) ));
					}
					else {
						this._gthis.flare.addUnit(result);
					}
					global::rambo.battle.Squad i = this._gthis;
					i.deployedDone++;
					// The last unit to finish deploying drops the squad's reference to the flare.
					if (( ( this._gthis.deployedDone == this._gthis.totalCount ) && ( this._gthis.flare != null ) )) {
						this._gthis.flare.remRef();
						this._gthis.flare = null;
					}
				}
				{
					global::rambo.battle.Squad i = this._gthis;
					i.deployedCount++;
				}
				// `deployedCount` counts units started, including this one, so the next deploy is
				// scheduled only while some are left.
				if (( this._gthis.deployedCount < this._gthis.totalCount )) {
					global::rambo.battle.State expr_259 = global::rambo.battle.State.instance;
					// The next unit follows after the time this unit needs to cover `cellSize * 4`
					// at its speed. For example, cellSize 2 and speed 40 give 8000 / 40 = 200 ms.
					int expr_261 = ( global::rambo.battle.State.instance.time + ( ( this.unitDef[0].cellSize * 4 ) * 1000 ) / this.unitDef[0].speed );
					int id1 = expr_259.nextTimeoutId++;
					if (( expr_259.timeoutCount >= expr_259.timeout.Length )) {
						expr_259.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(expr_259.timeout);
					}
					expr_259.timeout[( expr_259.timeoutCount++ )] = new global::rambo.battle.TimeoutEvent(expr_261, this.deployNext[0], id1);
					// Holds the pending timeout's id; -1 means no further deploy is scheduled.
					this._gthis.deployTimer = id1;
				}
				else {
					this._gthis.deployTimer = -1;
				}
				if (heroNeeded) {
					if (( this._gthis.hero.skill != null )) {
						// Each skill effect is applied to the new hero with the power at the same
						// index in `hero.skill.powers`.
						global::rambo.battle.skills.SkillDef heroSkillDef = ((global::rambo.battle.skills.SkillDef) (((global::haxe.ds.StringMap) (((object) (global::rambo.battle.State.instance.defs.skills)) )).@get(this._gthis.hero.skill.def)) );
						{
							int _g = 0;
							int _g1 = heroSkillDef.effects.Length;
							while (( _g < _g1 )) {
								int i = _g++;
								heroSkillDef.effects[i].applySelf(result, global::haxe.lang.Runtime.toInt(this._gthis.hero.skill.powers.__get(i)));
							}
						}
					}
					this._gthis.heroTaken = true;
				}
				return result;
			}
		}
		
	}
	/// <summary>
	/// Runs when a dropped unit lands: it places the unit at the drop point and counts it in
	/// `deployedDone`.
	/// </summary>
	public class Squad_dropUnit_259__Fun : global::haxe.lang.Function {
		
		public Squad_dropUnit_259__Fun(global::rambo.battle.entities.Unit newUnit, global::rambo.battle.Vec2 deployPt, global::rambo.battle.Squad _gthis) : base(0, 0) {
			this.newUnit = newUnit;
			this.deployPt = deployPt;
			this._gthis = _gthis;
		}
		
		
		public global::rambo.battle.entities.Unit newUnit;
		
		public global::rambo.battle.Vec2 deployPt;
		
		public global::rambo.battle.Squad _gthis;
		
		public override object __hx_invoke0_o() {
			this.newUnit.deployAt(this.deployPt);
			global::rambo.battle.Squad expr_454 = this._gthis;
			expr_454.deployedDone++;
			// During a retreat the landed unit is killed at once by removing all its health. After
			// the battle has ended it is left without orders.
			if (global::rambo.battle.State.instance.retreat) {
				this.newUnit.changeHealth(( -1 * this.newUnit.health ), default(global::rambo.battle.entities.Unit));
			}
			else if ( ! (global::rambo.battle.State.instance.atEndBattle()) ) {
				if (( this._gthis.flare == null )) {
					this.newUnit.orderTargetPos(((int) (this.deployPt.x) ), ((int) (this.deployPt.y) ), ((int) (1) ));
				}
				else {
					this._gthis.flare.addUnit(this.newUnit);
				}
			}
			// Checked on every landing, retreat included, so the flare is still released once the
			// whole squad is down.
			if (( ( this._gthis.deployedDone == this._gthis.totalCount ) && ( this._gthis.flare != null ) )) {
				this._gthis.flare.remRef();
				this._gthis.flare = null;
			}
			return default(object);
		}
		
	}
	/// <summary>
	/// One delayed drop of a regular squad unit. It passes a null level def, so `dropUnit` works
	/// from the squad's own `unitsDef` and `unitsLevel`.
	/// </summary>
	public class Squad_drop_293__Fun : global::haxe.lang.Function {
		
		public Squad_drop_293__Fun(int spread, int posY, int posX, int duration, global::rambo.battle.Squad _gthis) : base(0, 0) {
			this.spread = spread;
			this.posY = posY;
			this.posX = posX;
			this.duration = duration;
			this._gthis = _gthis;
		}
		
		
		public int spread;
		
		public int posY;
		
		public int posX;
		
		public int duration;
		
		public global::rambo.battle.Squad _gthis;
		
		public override object __hx_invoke0_o() {
			{
				this._gthis.dropUnit(this.posX, this.posY, this.spread, this.duration, this._gthis.unitsDef, this._gthis.unitsLevel, default(global::rambo.battle.UnitLevelDef));
				return default(object);
			}
		}
		
	}
	/// <summary>
	/// Starts a drop. A living hero is dropped at once, and each of the `unitsCount` regular units
	/// gets its own timeout at a random moment within `period`.
	/// </summary>
	public class Squad_drop_283__Fun : global::haxe.lang.Function {
		
		public Squad_drop_283__Fun(int spread, int posY, int posX, int period, int duration, global::rambo.battle.Squad _gthis) : base(0, 0) {
			this.spread = spread;
			this.posY = posY;
			this.posX = posX;
			this.period = period;
			this.duration = duration;
			this._gthis = _gthis;
		}
		
		
		public int spread;
		
		public int posY;
		
		public int posX;
		
		public int period;
		
		public int duration;
		
		public global::rambo.battle.Squad _gthis;
		
		public override object __hx_invoke0_o() {
			{
				if (( ( this._gthis.hero != null ) && ( this._gthis.hero.health > 0 ) )) {
					// The hero's stats come from `squadStats.hero`, not from a level table.
					global::rambo.battle.UnitDef heroDef = ((global::rambo.battle.UnitDef) (((global::haxe.ds.StringMap) (((object) (global::rambo.battle.State.instance.defs.heroes)) )).@get(this._gthis.hero.def)) );
					global::rambo.battle.UnitLevelDef heroLevelDef = new global::rambo.battle.UnitLevelDef();
					heroLevelDef.health = this._gthis.squadStats.hero.health;
					heroLevelDef.damage = this._gthis.squadStats.hero.damage;
					this._gthis.dropUnit(this.posX, this.posY, this.spread, this.duration, heroDef, this._gthis.hero.level, heroLevelDef);
				}
				{
					int _g = 0;
					int _g1 = this._gthis.unitsCount;
					while (( _g < _g1 )) {
						_g++;
						global::rambo.battle.State expr_480 = global::rambo.battle.State.instance;
						global::rambo.battle.State expr_483 = global::rambo.battle.State.instance;
						// Linear congruential step on the shared simulation seed. The mask keeps
						// the value non-negative even if the product wraps, and `% 233280` brings
						// the seed back into 0..233279. Every draw advances the seed that all of
						// the battle uses, so the number and order of draws must stay the same for
						// runs to match.
						expr_483.seed = ( ( ( ( expr_483.seed * 9301 ) + 49297 ) & 134217727 ) % 233280 );
						// This scales the seed to a delay from 0 up to just under `period`. For
						// example, seed 116640 and period 1000 give 500 ms.
						int expr_493 = ( global::rambo.battle.State.instance.time + ( ( expr_483.seed * this.period ) / 233280 ) );
						int id = expr_480.nextTimeoutId++;
						if (( expr_480.timeoutCount >= expr_480.timeout.Length )) {
							expr_480.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(expr_480.timeout);
						}
						expr_480.timeout[( expr_480.timeoutCount++ )] = new global::rambo.battle.TimeoutEvent(expr_493, ((global::haxe.lang.Function) (new global::rambo.battle.Squad_drop_293__Fun(this.spread, this.posY, this.posX, this.duration, this._gthis)) ), id);
					}
				}
				return default(object);
			}
		}
		
	}
	/// <summary>
	/// Timeout callback that reports a retreated unit's id to the event handler, if one is set.
	/// </summary>
	public class Squad_unitRetreated_332__Fun : global::haxe.lang.Function {
		
		public Squad_unitRetreated_332__Fun(global::rambo.battle.entities.Unit unit) : base(0, 0) {
			this.unit = unit;
		}
		
		
		public global::rambo.battle.entities.Unit unit;
		
		public override object __hx_invoke0_o() {
			if (( global::rambo.battle.State.instance.eventHandler != null )) {
				global::rambo.battle.State.instance.eventHandler.UnitRetreat(this.unit.id);
			}
			return default(object);
		}
		
	}
	/// <summary>
	/// Called once per index in `State.instance.objects`, it keeps the four nearest living
	/// buildings to the squad leader. `closest` and `closestRangeSq` stay sorted by squared
	/// distance. The return value is the current cutoff, `worstClosestRangeSq[0]`.
	/// </summary>
	public class Squad_getTargets_385__Fun : global::haxe.lang.Function {
		
		public Squad_getTargets_385__Fun(int[] worstClosestRangeSq, int[] found, int[] closestRangeSq, global::rambo.battle.entities.Entity[] closest, global::rambo.battle.Squad _gthis) : base(1, 1) {
			this.worstClosestRangeSq = worstClosestRangeSq;
			this.found = found;
			this.closestRangeSq = closestRangeSq;
			this.closest = closest;
			this._gthis = _gthis;
		}
		
		
		public int[] worstClosestRangeSq;
		
		public int[] found;
		
		public int[] closestRangeSq;
		
		public global::rambo.battle.entities.Entity[] closest;
		
		public global::rambo.battle.Squad _gthis;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// The index arrives either as the float argument, when the dynamic one is
			// `Runtime.undefined`, or as the dynamic argument.
			int in_ = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( int) (__fn_float1) ) : ((int) (global::haxe.lang.Runtime.toInt(__fn_dyn1)) ) );
			global::rambo.battle.entities.MapObject curObj = global::rambo.battle.State.instance.objects[in_];
			global::rambo.battle.entities.Building b = ((object) (curObj) ) as global::rambo.battle.entities.Building;
			if (( ( b == null ) || ( b.health <= 0 ) )) {
				return ((double) (this.worstClosestRangeSq[0]) );
			}
			int dx = ( this._gthis.leader.posX - b.posX );
			int dy = ( this._gthis.leader.posY - b.posY );
			int rangeSq = ( ( dx * dx ) + ( dy * dy ) );
			int m4 = 3;
			// Anything at or beyond the fourth-best distance is ignored, so `found` counts only
			// insertions.
			if (( rangeSq >= this.worstClosestRangeSq[0] )) {
				return ((double) (this.worstClosestRangeSq[0]) );
			}
			this.found[0]++;
			// Insertion step that drops the old fourth entry. For example, [10,40,90,200] with 50
			// becomes [10,40,50,90], and the cutoff becomes 90.
			while (( ( m4 != 0 ) && ( rangeSq < this.closestRangeSq[( m4 - 1 )] ) )) {
				this.closestRangeSq[m4] = this.closestRangeSq[( m4 - 1 )];
				this.closest[m4] = this.closest[( m4 - 1 )];
				m4--;
			}
			this.closestRangeSq[m4] = rangeSq;
			this.closest[m4] = b;
			// The cutoff tightens only once `closestRangeSq[3]` holds a real candidate.
			this.worstClosestRangeSq[0] = this.closestRangeSq[3];
			return ((double) (this.worstClosestRangeSq[0]) );
		}
		
	}
	/// <summary>
	/// Same four-nearest search over `State.instance.defenders`, in which the squad leader is again
	/// the reference point.
	/// </summary>
	public class Squad_getTargets_409__Fun : global::haxe.lang.Function {
		
		public Squad_getTargets_409__Fun(int[] worstClosestRangeSq, int[] found, int[] closestRangeSq, global::rambo.battle.entities.Entity[] closest, global::rambo.battle.Squad _gthis) : base(1, 1) {
			this.worstClosestRangeSq = worstClosestRangeSq;
			this.found = found;
			this.closestRangeSq = closestRangeSq;
			this.closest = closest;
			this._gthis = _gthis;
		}
		
		
		public int[] worstClosestRangeSq;
		
		public int[] found;
		
		public int[] closestRangeSq;
		
		public global::rambo.battle.entities.Entity[] closest;
		
		public global::rambo.battle.Squad _gthis;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			int in_ = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( int) (__fn_float1) ) : ((int) (global::haxe.lang.Runtime.toInt(__fn_dyn1)) ) );
			global::rambo.battle.entities.Unit curObj = global::rambo.battle.State.instance.defenders[in_];
			global::rambo.battle.entities.Unit defender = curObj;
			{
				// Null, dead and `INACTIVE` defenders are skipped, and the cutoff is returned
				// unchanged.
				bool _g = ( defender == default(global::rambo.battle.entities.Unit) );
				if (( ! (_g) )) {
					_g = ( defender.health <= 0 );
				}
				if (( ! (_g) )) {
					_g = ( defender.state == global::rambo.battle.entities.UnitState.INACTIVE );
				}
				if (_g) {
					return ((double) (this.worstClosestRangeSq[0]) );
				}
			}
			int dx = ( this._gthis.leader.posX - defender.posX );
			int dy = ( this._gthis.leader.posY - defender.posY );
			int rangeSq = ( ( dx * dx ) + ( dy * dy ) );
			int m4 = 3;
			if (( rangeSq >= this.worstClosestRangeSq[0] )) {
				return ((double) (this.worstClosestRangeSq[0]) );
			}
			this.found[0]++;
			while (( ( m4 != 0 ) && ( rangeSq < this.closestRangeSq[( m4 - 1 )] ) )) {
				this.closestRangeSq[m4] = this.closestRangeSq[( m4 - 1 )];
				this.closest[m4] = this.closest[( m4 - 1 )];
				m4--;
			}
			this.closestRangeSq[m4] = rangeSq;
			this.closest[m4] = defender;
			this.worstClosestRangeSq[0] = this.closestRangeSq[3];
			return ((double) (this.worstClosestRangeSq[0]) );
		}
		
	}
}
