using haxe.lang;

using rambo.battle.entities;

using System;

namespace rambo.battle.entities {
	public class RocketLauncher : Turret {
		public    RocketLauncher(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				{
				}
				
			}
		}
		
		
		public    RocketLauncher(MapObjectDef def, ObjectState desc, int id) : base(haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				rambo.battle.entities.RocketLauncher.__hx_ctor_rambo_battle_entities_RocketLauncher(this, def, desc, id);
			}
		}
		
		
		public static   void __hx_ctor_rambo_battle_entities_RocketLauncher(rambo.battle.entities.RocketLauncher __hx_this, MapObjectDef def, ObjectState desc, int id) {
			unchecked {
				// shotsLeft is set to zero before the Turret constructor runs, so a new launcher
				// starts with no burst in progress.
				__hx_this.shotsLeft = 0;
				Turret.__hx_ctor_rambo_battle_entities_Turret(__hx_this, def, desc, id);
			}
		}
		
		
		public virtual   void launchRocket() {
			unchecked {
				rambo.battle.entities.RocketLauncher _gthis = this;
				int timeNow = State.instance.time;
				State instance = State.instance;
				int spread = ((MapObjectDef) (this._def) ).spread;
				// Scatter distance: seed * 4096 / 233280 lies between 0 and 4095, and its square
				// root is below 64, so range falls in [0, spread). Taking the root spreads hits
				// evenly over the disc's area rather than bunching them near the centre. Example:
				// spread 64 and a seed of 58320 give sqrt(1024) * 64 / 64 = 32.
				instance.seed = ((((instance.seed * 9301) + 49297) & 134217727) % 233280);
				int range = ((int) (((global::System.Math.Sqrt(((double) (((instance.seed * 4096) / 233280)) )) * spread) / 64.0)) );
				// A second draw picks the direction in whole degrees, from 0 to 359.
				instance.seed = ((((instance.seed * 9301) + 49297) & 134217727) % 233280);
				int angle = ((instance.seed * 360) / 233280);
				int index = (((angle % 360) + 360) % 360);
				// The table is read directly for 0 to 180; larger angles use the mirrored entry
				// with its sign flipped.
				int dirX = default(int);
				if ((index > 180)) {
					dirX = -(MathUtils.sinTable[360 - index]);
				}
				else {
					dirX = MathUtils.sinTable[index];
				}
				
				// Adding 90 degrees to the angle gives the table value for the other axis.
				int index3 = ((((angle + 90) % 360) + 360) % 360);
				int dirY = default(int);
				if ((index3 > 180)) {
					dirY = -(MathUtils.sinTable[360 - index3]);
				}
				else {
					dirY = MathUtils.sinTable[index3];
				}
				
				// The offset is range times the table value divided by 1048576, added to the
				// target's current position.
				int hitPos_x = ((int) ((this.target.posX + ((int) ((((((int) (range) ) * ((int) (dirX) ))) / 1048576)) ))) );
				int hitPos_y = ((int) ((this.target.posY + ((int) ((((((int) (range) ) * ((int) (dirY) ))) / 1048576)) ))) );
				int vecX = this.posX - hitPos_x;
				int vecY = this.posY - hitPos_y;
				// Flight time uses the distance from the launcher to the scattered point, not to
				// the target.
				int timeDelta = (((int) (global::System.Math.Sqrt(((double) (((vecX * vecX) + (vecY * vecY))) ))) ) * 1000) / ((MapObjectDef) (((MapObjectDef) (this._def) )) ).projectileSpeed;
				int damage = this.stats.damage;
				if (((State.instance.eventHandler != default(IEventHandler)))) {
					State.instance.eventHandler.ObjectShotAt(this.id, new Vec2f((((double) (( ( ((double) ( hitPos_x )) )  / ( (double) ( 8 ) )) )) ), (((double) (( ( ((double) ( hitPos_y )) )  / ( (double) ( 8 ) )) )) )), timeDelta);
				}
				
				State state = State.instance;
				int timeoutId = state.nextTimeoutId++;
				
				if ((state.timeoutCount >= state.timeout.Length)) {
					state.timeout = State.doubleVector_rambo_battle_TimeoutEvent(state.timeout);
				}
				
				int slot = state.timeoutCount++;
				
				state.timeout[slot] = new TimeoutEvent(timeNow + timeDelta, ((haxe.lang.Function) (new RocketLauncher_launchRocket_22__Fun(hitPos_y, hitPos_x, damage, _gthis)) ), timeoutId);
			}
		}
		
		
		public override   void makeShot() {
			unchecked {
				// A shotsLeft of zero starts a new burst with the burstLength of the launcher's
				// current level.
				if ((this.shotsLeft == 0)) {
					this.shotsLeft = ((MapObjectLevelDef) (((haxe.ds.IntMap) (((MapObjectDef) (this._def) ).levels) ).get(this.level)) ).burstLength;
					if (((State.instance.eventHandler != default(IEventHandler)))) {
						State.instance.eventHandler.ObjectFireStart(this.id);
					}
					
				}
				
				// Each call launches one rocket and counts it off.
				this.launchRocket();
				this.shotsLeft--;
				if ((this.shotsLeft <= 0)) {
					if (((State.instance.eventHandler != default(IEventHandler)))) {
						State.instance.eventHandler.ObjectFireEnd(this.id);
					}
					
					// After the last rocket, nextShot is pushed back by burstReload minus period:
					// burstReload 3000 and period 500 add 2500.
					this.nextShot += ((int) ((((this.stats.burstReload - this.stats.period)) )) );
				}
				
			}
		}
		
		
		public override   double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			unchecked {
				if ((hash == 1371720416)) {
					this.shotsLeft = ((int) (value) );
					return value;
				}
				else {
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
				#line default
			}
		}
		
		
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1371720416:
					{
						this.shotsLeft = ((int) (global::haxe.lang.Runtime.toInt(value)) );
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
		/// Hash-keyed access to shotsLeft, with launchRocket and makeShot exposed as closures.
		/// Other hashes go to the base class.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1371720416:
					{
						return this.shotsLeft;
					}
					
					
					case 243715559:
					{
						return new haxe.lang.Closure(this, "launchRocket", hash);
					}
					
					
					case 1123076616:
					{
						return new haxe.lang.Closure(this, "makeShot", hash);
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
				if ((hash == 1371720416)) {
					return ((double) (this.shotsLeft) );
				}
				else {
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
				#line default
			}
		}
		
		
		/// <summary>
		/// launchRocket is called directly, and makeShot goes through Runtime.slowCallField.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			unchecked {
				switch (hash) {
					case 243715559:
					{
						this.launchRocket();
						break;
					}
					
					
					case 1123076616:
					{
						return haxe.lang.Runtime.slowCallField(this, field, dynargs);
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
				baseArr.push("shotsLeft");
				{
					base.__hx_getFields(baseArr);
				}
				
			}
		}
		
		
		public   int shotsLeft;
		
	}
}
