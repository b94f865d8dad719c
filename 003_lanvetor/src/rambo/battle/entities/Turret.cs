/*
 * Turret is a Building that scans for attacker units, locks onto one and fires on a fixed period.
 * update drives a small state machine. In idle it searches every targetSearchPeriod, picking
 * either the single lowest-cost unit or a random one among the near-best four. In attack it checks
 * the target each tick, fires every due shot and may retarget every targetUpdatePeriod. Each shot
 * queues a TimeoutEvent in State.instance whose callback deals damage when the projectile lands,
 * and all randomness comes from the seed shared through State.instance.
 */
using System;

namespace rambo.battle.entities {
	public class Turret : global::rambo.battle.entities.Building {
		/// <summary>
		/// Takes the EmptyObject marker only and runs no setup; TeslaGun's constructors pass it
		/// down before running their own initializer.
		/// </summary>
		public Turret(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
		}
		
		public Turret(rambo.battle.MapObjectDef def, rambo.battle.ObjectState desc, int id) : base(haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				global::rambo.battle.entities.Turret.__hx_ctor_rambo_battle_entities_Turret(this, def, desc, id);
			}
		}
		
		
		/// <summary>
		/// Shared initializer; TeslaGun's initializer calls it on its own instance.
		/// </summary>
		public static void __hx_ctor_rambo_battle_entities_Turret(global::rambo.battle.entities.Turret __hx_this, rambo.battle.MapObjectDef def, rambo.battle.ObjectState desc, int id) {
			unchecked {
				// nextScan is zeroed before Building's initializer runs and set again below once
				// the def is in hand.
				__hx_this.nextScan = 0;
				global::rambo.battle.entities.Building.__hx_ctor_rambo_battle_entities_Building(__hx_this, def, desc, id);
				__hx_this.state = global::rambo.battle.entities.TurretState.IDLE;
				// Any stateId other than "idle" sets forceIdle, and while it is set, update
				// returns before any idle or attack logic.
				__hx_this.forceIdle = ( ! (global::System.String.Equals(__hx_this.stateId, "idle")) );
				__hx_this.target = null;
				__hx_this.nextShot = 0;
				global::rambo.battle.State gstate = global::rambo.battle.State.instance;
				gstate.seed = (((( (gstate.seed * 9301) + 49297 ) & 134217727) % 233280));
				// The first scan happens a random fraction of targetSearchPeriod from now, so
				// turrets built on the same tick don't all search together. For example, seed
				// 116640 with a period of 1000 gives time + 500.
				__hx_this.nextScan = ( global::rambo.battle.State.instance.time + ((int) (( (gstate.seed * def.targetSearchPeriod) / 233280 )) ) );
			}
		}
		
		
		public override void update() {
			unchecked {
				// Dead or frozen turrets do nothing at all this step.
				if (((this.health <= 0) || (this.freezeCount > 0))) {
					return;
				}
				
				if ((this.forceIdle)) {
					return;
				}
				
				// Index 1 runs updateIdle, index 2 runs updateAttack, and every other index does
				// nothing.
				switch (((int) (( this.state.@index )) )) {
					case 0:
					{
						break;
					}
					
					
					case 1:
					{
						this.updateIdle();
						break;
					}
					
					
					case 2:
					{
						this.updateAttack();
						break;
					}
					
					
					default:
					{
						break;
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// The ObjectTarget(id, -1) event is sent only when a target was actually held, so repeated
		/// calls report one clear. nextScan is set to now so the next idle update searches at once
		/// instead of waiting a full period.
		/// </summary>
		public virtual void enterIdle() {
			unchecked {
				this.state = global::rambo.battle.entities.TurretState.IDLE;
				if (((this.target != null) && (global::rambo.battle.State.instance.eventHandler != null))) {
					global::rambo.battle.State.instance.eventHandler.ObjectTarget(this.id, -1);
				}
				
				this.target = null;
				this.nextScan = global::rambo.battle.State.instance.time;
			}
		}
		
		
		/// <summary>
		/// Returns the in-range attacker with the lowest cost, or null if none qualifies.
		/// </summary>
		public virtual rambo.battle.entities.Unit closestTarget() {
			unchecked {
				global::rambo.battle.entities.Turret _gthis = this;
				// One-element arrays let the query callback write its running best and its
				// shrinking range back to this method.
				global::rambo.battle.entities.Unit[] bestObj = new global::rambo.battle.entities.Unit[]{default(global::rambo.battle.entities.Unit)};
				// The search starts at the def's rangeMaxSq and only shrinks as better candidates
				// are found.
				int[] searchRangeSq = new int[]{((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).rangeMaxSq};
				int[] bestValSq = new int[]{searchRangeSq[0]};
				int minRangeSq = ((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).rangeMinSq;
				global::rambo.battle.State.instance.attackersBVH.query(this.posX, this.posY, searchRangeSq[0], ((haxe.lang.Function) (new global::rambo.battle.entities.Turret_closestTarget_67__Fun(searchRangeSq, minRangeSq, bestValSq, bestObj, _gthis)) ));
				return bestObj[0];
			}
		}
		
		
		/// <summary>
		/// Finds up to four lowest-cost attackers, keeps those within targetThreshold of the best,
		/// and returns one of them at random, or null if none qualifies. It advances the shared
		/// seed only when a candidate was found.
		/// </summary>
		public virtual rambo.battle.entities.Unit thresholdTarget() {
			unchecked {
				global::rambo.battle.entities.Turret _gthis = this;
				int minRangeSq = ((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).rangeMinSq;
				int[] found = new int[1];
				int[] searchRangeSq = new int[]{((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).rangeMaxSq};
				int bestCount = 4;
				global::rambo.battle.entities.Unit[] bestObj = new global::rambo.battle.entities.Unit[bestCount];
				int[] bestValSq = new int[bestCount];
				{
					int i = 0;
					// Sets every slot's cost to rangeMaxSq; the callback keeps the slots sorted by
					// ascending cost, with empty slots last.
					while (( i < bestCount )) {
						if ((bestObj[i] != null)) {
							bestObj[i] = null;
						}
						
						bestValSq[i] = searchRangeSq[0];
						++i;
					}
					
				}
				
				global::rambo.battle.State.instance.attackersBVH.query(this.posX, this.posY, searchRangeSq[0], ((haxe.lang.Function) (new global::rambo.battle.entities.Turret_thresholdTarget_101__Fun(searchRangeSq, minRangeSq, found, bestValSq, bestObj, _gthis)) ));
				// found counts accepted insertions, which can exceed the four slots, so it is
				// capped here.
				if ((bestCount < found[0])) {
					found[0] = bestCount;
				}
				
				if ((found[0] <= 0)) {
					return null;
				}
				
				// The threshold is built on the floored square root of the best cost. For example,
				// costs 100, 144, 400 and 900 with targetThreshold 5 give minDist 10 and
				// thresholdDist 15, so the squared cut is 225.
				int minDist = ((int) (( global::System.Math.Sqrt((((double) (bestValSq[0]) ))) )) );
				int thresholdDist = ((int) (( minDist + ((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).targetThreshold )) );
				int thresholdDistSq = (thresholdDist * thresholdDist);
				// Drops candidates from the worst end while their cost is above the cut; in the
				// example 900 and 400 go, leaving found = 2. When targetThreshold is at least 1,
				// as updateIdle and updateTarget require before calling, slot 0 always passes,
				// because its floored root plus the threshold squares to more than its cost, so
				// found never reaches 0.
				while (( bestValSq[(found[0] - 1)] > thresholdDistSq )) {
					int tmp = found[0];
					found[0] = (tmp - 1);
				}
				
				global::rambo.battle.State gstate8 = global::rambo.battle.State.instance;
				gstate8.seed = (((( (gstate8.seed * 9301) + 49297 ) & 134217727) % 233280));
				// Uniform pick among the remaining candidates; with found = 2 the index is 0 for
				// seeds below 116640 and 1 from there on.
				int idx = ((int) (( (gstate8.seed * found[0]) / 233280 )) );
				return bestObj[idx];
			}
		}
		
		
		/// <summary>
		/// Does nothing until nextScan is reached. It then schedules the next scan before
		/// searching, so a failed search waits a full targetSearchPeriod.
		/// </summary>
		public virtual void updateIdle() {
			unchecked {
				if ((this.nextScan > global::rambo.battle.State.instance.time)) {
					return;
				}
				
				this.nextScan = ( global::rambo.battle.State.instance.time + ((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).targetSearchPeriod );
				// A targetThreshold above 0 selects the randomized near-best search; otherwise the
				// single lowest-cost unit is taken.
				this.target = ((( ((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).targetThreshold > 0 )) ? (this.thresholdTarget()) : (this.closestTarget()));
				if ((this.target != null)) {
					if ((global::rambo.battle.State.instance.eventHandler != null)) {
						global::rambo.battle.State.instance.eventHandler.ObjectTarget(this.id, this.target.id);
					}
					
					this.enterAttack();
				}
				
			}
		}
		
		
		/// <summary>
		/// Switches to attack and schedules the first retarget check targetUpdatePeriod from now.
		/// </summary>
		public virtual void enterAttack() {
			unchecked {
				this.state = global::rambo.battle.entities.TurretState.ATTACK;
				this.nextScan = ( global::rambo.battle.State.instance.time + ((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).targetUpdatePeriod );
				int val = this.nextShot;
				int val1 = ( global::rambo.battle.State.instance.time + this.stats.shotDelay );
				// nextShot becomes the later of its pending value and now + shotDelay, so
				// re-acquiring a target never fires sooner than a shot already scheduled. For
				// example, pending 1200, now 1000 and shotDelay 100 keep 1200.
				this.nextShot = ((( val > val1 )) ? (val) : (val1));
			}
		}
		
		
		/// <summary>
		/// Drops back to idle as soon as the target fails validation, which also clears the target
		/// and reports the change.
		/// </summary>
		public virtual void updateAttack() {
			unchecked {
				if ( ! (this.validateTarget()) ) {
					this.enterIdle();
					return;
				}
				
				// Fires every shot that has come due since the last update, advancing nextShot by
				// stats.period each time. With nextShot 700, period 100 and time 1000 it fires
				// four shots and leaves nextShot at 1100; stats.period must be positive for the
				// loop to end.
				while (( global::rambo.battle.State.instance.time >= this.nextShot )) {
					object tmp = (this.nextShot);
					int tmp1 = this.stats.period;
					this.nextShot = ((int) (( ((int) (( tmp )) ) + tmp1 )) );
					this.makeShot();
					// Retargeting between shots happens only when targetUpdatePeriod is positive,
					// and updateTarget is itself throttled by nextScan.
					if ((((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).targetUpdatePeriod > 0)) {
						this.updateTarget();
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Replaces the target only when the search finds a unit different from the current one. An
		/// empty search keeps the current target, which updateAttack still validates on every tick.
		/// </summary>
		public virtual void updateTarget() {
			unchecked {
				if ((this.nextScan > global::rambo.battle.State.instance.time)) {
					return;
				}
				
				this.nextScan = ( global::rambo.battle.State.instance.time + ((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).targetUpdatePeriod );
				rambo.battle.entities.Unit newTarget = ((( ((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).targetThreshold > 0 )) ? (this.thresholdTarget()) : (this.closestTarget()));
				if (((newTarget != null) && ((object) (this.target) != (object) (newTarget)))) {
					this.target = newTarget;
					if ((global::rambo.battle.State.instance.eventHandler != null)) {
						global::rambo.battle.State.instance.eventHandler.ObjectTarget(this.id, this.target.id);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Expects a non-null target, which updateIdle sets before entering attack. The range
		/// bounds use the def's rangeMin and rangeMax on the floored distance, both inclusive,
		/// while the searches use the separate squared fields; any smoke on the target also
		/// invalidates it.
		/// </summary>
		public virtual bool validateTarget() {
			unchecked {
				if ((this.target.health <= 0)) {
					return false;
				}
				
				int dx = (this.posX - this.target.posX);
				int dy = (this.posY - this.target.posY);
				int dist = ((int) (( global::System.Math.Sqrt((((double) (((dx * dx) + (dy * dy))) ))) )) );
				if (( ( ( dist > ((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).rangeMax ) || ( dist < ((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).rangeMin ) ) )) {
					return false;
				}
				
				if ((this.target.smokeCount > 0)) {
					return false;
				}
				
				return true;
			}
		}
		
		
		/// <summary>
		/// Single-target shot: the target and damage are captured now, and the callback takes that
		/// damage off the captured unit when the TimeoutEvent comes due. Flight time is floored
		/// distance times 1000 over projectileSpeed, which must be non-zero.
		/// </summary>
		public virtual void makeShot() {
			unchecked {
				int currentTime = global::rambo.battle.State.instance.time;
				rambo.battle.entities.Unit t = this.target;
				int dx = (this.posX - t.posX);
				int dy = (this.posY - t.posY);
				int dist = (((int) (( ((int) (( global::System.Math.Sqrt((((double) (((dx * dx) + (dy * dy))) ))) )) )) )) * 1000);
				int flightTime = ((int) (( dist / ((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).projectileSpeed )) );
				int damage = this.stats.damage;
				if ((global::rambo.battle.State.instance.eventHandler != null)) {
					// ObjectShotOn reports the target's id rather than a point, unlike the
					// TeslaGun's ObjectShotAt.
					global::rambo.battle.State.instance.eventHandler.ObjectShotOn(this.id, t.id, ((int) (( flightTime )) ));
				}
				
				global::rambo.battle.State gstate = global::rambo.battle.State.instance;
				int timeoutId = gstate.nextTimeoutId++;
				if ((gstate.timeoutCount >= gstate.timeout.Length)) {
					gstate.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(gstate.timeout);
				}
				
				int timeoutCount = gstate.timeoutCount++;
				global::rambo.battle.TimeoutEvent tmp = new global::rambo.battle.TimeoutEvent(((int) (( currentTime + flightTime )) ), ((haxe.lang.Function) (new global::rambo.battle.entities.Turret_makeShot_211__Fun(t, damage)) ), ((int) (( timeoutId )) ));
				gstate.timeout[timeoutCount] = tmp;
			}
		}
		
		
		/// <summary>
		/// enterIdle runs first to clear and report the target, and then state is overwritten with
		/// INACTIVE, because enterIdle itself sets IDLE. Dead turrets are left unchanged.
		/// </summary>
		public override void deactivate() {
			unchecked {
				if ((this.health <= 0)) {
					return;
				}
				
				this.enterIdle();
				this.state = global::rambo.battle.entities.TurretState.INACTIVE;
			}
		}
		
		
		/// <summary>
		/// Drops the target after the base freeze. update skips the turret while freezeCount is
		/// above 0, and once it is back to 0 the turret resumes in idle with nextScan already due.
		/// </summary>
		public override void enterFreeze() {
			unchecked {
				base.enterFreeze();
				this.enterIdle();
			}
		}
		
		
		/// <summary>
		/// Numeric dynamic writes for nextScan and nextShot, truncating the double to int; any
		/// other field goes to Building's handler.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2015077392:
					{
						this.nextScan = ((int) (( value )) );
						return value;
					}
					
					
					case 2015329165:
					{
						this.nextShot = ((int) (( value )) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField_f(field, hash, value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic writes for the five Turret fields, converted with Runtime.toInt or toBool or
		/// cast directly; other names go to Building's handler.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2015077392:
					{
						this.nextScan = ((int) (( global::haxe.lang.Runtime.toInt(@value) )) );
						return @value;
					}
					
					
					case 1257789087:
					{
						this.forceIdle = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					}
					
					
					case 116192081:
					{
						this.target = ((rambo.battle.entities.Unit) (@value) );
						return @value;
					}
					
					
					case 2015329165:
					{
						this.nextShot = ((int) (( global::haxe.lang.Runtime.toInt(@value) )) );
						return @value;
					}
					
					
					case 67859985:
					{
						this.state = ((rambo.battle.entities.TurretState) (@value) );
						return @value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, @value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Method names return closures bound to this instance and field names return the current
		/// value; unknown hashes fall through to Building.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 106057103:
					{
						return new haxe.lang.Closure(this, "enterFreeze", 106057103);
					}
					
					
					case 1006722100:
					{
						return new haxe.lang.Closure(this, "deactivate", 1006722100);
					}
					
					
					case 1123076616:
					{
						return new haxe.lang.Closure(this, "makeShot", 1123076616);
					}
					
					
					case 1521798279:
					{
						return new haxe.lang.Closure(this, "validateTarget", 1521798279);
					}
					
					
					case 112237114:
					{
						return new haxe.lang.Closure(this, "updateTarget", 112237114);
					}
					
					
					case 1607705265:
					{
						return new haxe.lang.Closure(this, "updateAttack", 1607705265);
					}
					
					
					case 926793472:
					{
						return new haxe.lang.Closure(this, "enterAttack", 926793472);
					}
					
					
					case 2120782269:
					{
						return new haxe.lang.Closure(this, "updateIdle", 2120782269);
					}
					
					
					case 749714780:
					{
						return new haxe.lang.Closure(this, "thresholdTarget", 749714780);
					}
					
					
					case 1983515274:
					{
						return new haxe.lang.Closure(this, "closestTarget", 1983515274);
					}
					
					
					case 2015077392:
					{
						return this.nextScan;
					}
					
					
					case 1525394508:
					{
						return new haxe.lang.Closure(this, "enterIdle", 1525394508);
					}
					
					
					case 117802505:
					{
						return new haxe.lang.Closure(this, "update", 117802505);
					}
					
					
					case 1257789087:
					{
						return this.forceIdle;
					}
					
					
					case 116192081:
					{
						return this.target;
					}
					
					
					case 2015329165:
					{
						return this.nextShot;
					}
					
					
					case 67859985:
					{
						return this.state;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Numeric reads of the two int fields as doubles.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2015077392:
					{
						return ((double) (this.nextScan) );
					}
					
					
					case 2015329165:
					{
						return ((double) (this.nextShot) );
					}
					
					
					default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Most methods are called directly, returning their result or null; enterFreeze, update
		/// and deactivate go through Runtime.slowCallField instead.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, haxe.root.Array dynargs) {
			unchecked {
				switch (hash) {
					case 106057103:
					case 117802505:
					case 1006722100:
					{
						return haxe.lang.Runtime.slowCallField(this, field, dynargs);
					}
					
					
					case 1123076616:
					{
						this.makeShot();
						break;
					}
					
					
					case 1521798279:
					{
						return this.validateTarget();
					}
					
					
					case 112237114:
					{
						this.updateTarget();
						break;
					}
					
					
					case 1607705265:
					{
						this.updateAttack();
						break;
					}
					
					
					case 926793472:
					{
						this.enterAttack();
						break;
					}
					
					
					case 2120782269:
					{
						this.updateIdle();
						break;
					}
					
					
					case 749714780:
					{
						return this.thresholdTarget();
					}
					
					
					case 1983515274:
					{
						return this.closestTarget();
					}
					
					
					case 1525394508:
					{
						this.enterIdle();
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return null;
			}
		}
		
		
		/// <summary>
		/// Lists Turret's own field names before Building's.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			unchecked {
				baseArr.push("nextScan");
				baseArr.push("forceIdle");
				baseArr.push("target");
				baseArr.push("nextShot");
				baseArr.push("state");
				{
					base.__hx_getFields(baseArr);
				}
				
			}
		}
		
		
		/// <summary>
		/// Simulation time at or after which the next target search may run; both idle scans and
		/// attack retargeting use it.
		/// </summary>
		public int nextScan;
		
		/// <summary>
		/// When true, update returns before any idle or attack logic.
		/// </summary>
		public bool forceIdle;
		
		/// <summary>
		/// Null while idle; updateIdle and updateTarget set it, and enterIdle clears it.
		/// </summary>
		public rambo.battle.entities.Unit target;
		
		/// <summary>
		/// Time of the next shot. It advances by stats.period per shot, and enterAttack never pulls
		/// it earlier.
		/// </summary>
		public int nextShot;
		
		/// <summary>
		/// update chooses its branch by this state's index.
		/// </summary>
		public rambo.battle.entities.TurretState state;
	}
}
