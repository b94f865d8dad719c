using rambo.battle.entities;

using System;

namespace rambo.battle.entities {
	public class Mine : Freezable {
		public    Mine(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				{
				}
				
			}
		}
		
		
		public    Mine(MapObjectDef def, ObjectState state, int id) : base(haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				rambo.battle.entities.Mine.__hx_ctor_rambo_battle_entities_Mine(this, def, state, id);
			}
		}
		
		
		/// <summary>
		/// Runs the Freezable setup first, then staggers the first scan. It advances the shared
		/// seed and scales it into an offset in [0, period): period 1000 and a new seed of 116640
		/// give 116640 * 1000 / 233280 = 500. Advancing State.instance.seed here shifts every later
		/// value drawn from it.
		/// </summary>
		public static   void __hx_ctor_rambo_battle_entities_Mine(rambo.battle.entities.Mine __hx_this, MapObjectDef def, ObjectState state, int id) {
			unchecked {
				Freezable.__hx_ctor_rambo_battle_entities_Freezable(__hx_this, def, state, id);
				__hx_this.triggered = false;
				State instance = State.instance;
				instance.seed = ((((instance.seed * 9301) + 49297) & 134217727) % 233280);
				__hx_this.nextScan = ((int) ((State.instance.time + ((int) ((((((int) (instance.seed) ) * ((int) (def.period) ))) / 233280)) ))) );
			}
		}
		
		
		/// <summary>
		/// Returns false once triggered, so an armed mine no longer reports itself freezable.
		/// </summary>
		public override   bool freezable() {
			unchecked {
				return !(this.triggered);
			}
		}
		
		
		public override   void update() {
			unchecked {
				#line 26 "mod_Battle.hx"
				rambo.battle.entities.Mine _gthis = this;
				#line 26 "mod_Battle.hx"
				// Skips the scan while triggered, frozen (freezeCount above zero) or before
				// nextScan. nextScan advances by period only when a scan actually happens.
				if (((((this.triggered || (this.freezeCount > 0))) || (this.nextScan > State.instance.time)))) {
					#line 26 "mod_Battle.hx"
					return;
				}
				
				#line 26 "mod_Battle.hx"
				this.nextScan += ((MapObjectDef) (((MapObjectDef) (this._def) )) ).period;
				#line 26 "mod_Battle.hx"
				int triggerRangeSq = ((MapObjectDef) (((MapObjectDef) (this._def) )) ).rangeMaxSq;
				#line 26 "mod_Battle.hx"
				// The callback returns -1.0 once a live active attacker is within rangeMaxSq and
				// otherwise hands back the range. The mine triggers only when the query's result
				// is not positive.
				if (((int) (State.instance.attackersBVH.query(this.posX, this.posY, triggerRangeSq, ((haxe.lang.Function) (new Mine_update_29__Fun(triggerRangeSq, _gthis)) ))) ) > 0) {
					#line 34 "mod_Battle.hx"
					return;
				}
				
				#line 37 "mod_Battle.hx"
				this.trigger();
			}
		}
		
		
		public virtual   void trigger() {
			unchecked {
				#line 40 "mod_Battle.hx"
				rambo.battle.entities.Mine _gthis = this;
				// This guard makes trigger idempotent: a second call, from update or through
				// __hx_invokeField, does nothing.
				if (this.triggered) {
					#line 41 "mod_Battle.hx"
					return;
				}
				
				#line 42 "mod_Battle.hx"
				this.triggered = true;
				if (((State.instance.eventHandler != default(IEventHandler)))) {
					State.instance.eventHandler.ObjectTarget(this.id, -1);
				}
				
				State state = State.instance;
				// The blast is queued shotDelay after now rather than happening at once. The
				// timeout array is doubled if full, and the event takes slot timeoutCount.
				int time = State.instance.time + ((MapObjectDef) (((MapObjectDef) (this._def) )) ).shotDelay;
				int timeoutId = state.nextTimeoutId++;
				
				if ((state.timeoutCount >= state.timeout.Length)) {
					state.timeout = State.doubleVector_rambo_battle_TimeoutEvent(state.timeout);
				}
				
				int slot = state.timeoutCount++;
				
				state.timeout[slot] = new TimeoutEvent(time, ((haxe.lang.Function) (new Mine_trigger_54__Fun(_gthis)) ), timeoutId);
			}
		}
		
		
		/// <summary>
		/// The hash handled here writes nextScan. Other hashes fall through to the base class.
		/// </summary>
		public override   double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2015077392:
					{
						this.nextScan = ((int) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField_f(field, hash, value, handleProperties);
					}
					
				}
				#line default
			}
		}
		
		
		/// <summary>
		/// Handles the hashes for nextScan and triggered, converting the boxed value with the
		/// runtime helpers. Other hashes go to the base class.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2015077392:
					{
						this.nextScan = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1548315543:
					{
						this.triggered = global::haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				#line default
			}
		}
		
		
		/// <summary>
		/// Method hashes return a new Closure bound to this mine, and field hashes return the
		/// current value.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 635393336:
					{
						return new haxe.lang.Closure(this, "trigger", hash);
					}
					
					
					case 1307911912:
					{
						return new haxe.lang.Closure(this, "freezable", hash);
					}
					
					
					case 117802505:
					{
						return new haxe.lang.Closure(this, "update", hash);
					}
					
					
					case 2015077392:
					{
						return this.nextScan;
					}
					
					
					case 1548315543:
					{
						return this.triggered;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				#line default
			}
		}
		
		
		public override   double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2015077392:
					{
						return ((double) (this.nextScan) );
					}
					
					
					default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}
					
				}
				#line default
			}
		}
		
		
		/// <summary>
		/// trigger is called directly and yields null. update and freezable go through
		/// Runtime.slowCallField.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			unchecked {
				switch (hash) {
					case 635393336:
					{
						this.trigger();
						break;
					}
					
					
					case 117802505:
					case 1307911912:
					{
						return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				#line default
				return default(object);
			}
		}
		
		
		public override   void __hx_getFields(global::haxe.root.Array baseArr) {
			unchecked {
				baseArr.push("nextScan");
				baseArr.push("triggered");
				{
					base.__hx_getFields(baseArr);
				}
				
			}
		}
		
		
		public   bool triggered;
		
		public   int nextScan;
		
	}
}
