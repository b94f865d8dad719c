using haxe.lang;

using rambo.battle.entities;

using System;

namespace rambo.battle.entities {
	public class Mortar : Turret {
		public    Mortar(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				{
				}
				
			}
		}
		
		
		public    Mortar(MapObjectDef def, ObjectState desc, int id) : base(haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				rambo.battle.entities.Mortar.__hx_ctor_rambo_battle_entities_Mortar(this, def, desc, id);
			}
		}
		
		
		public static   void __hx_ctor_rambo_battle_entities_Mortar(rambo.battle.entities.Mortar __hx_this, MapObjectDef def, ObjectState desc, int id) {
			unchecked {
				Turret.__hx_ctor_rambo_battle_entities_Turret(__hx_this, def, desc, id);
			}
		}
		
		
		public override   void makeShot() {
			unchecked {
				#line 76 "mod_Battle.hx"
				rambo.battle.entities.Mortar _gthis = this;
				#line 77 "mod_Battle.hx"
				int timeNow = State.instance.time;
				#line 78 "mod_Battle.hx"
				int hitPos_x = this.target.posX;
				#line 78 "mod_Battle.hx"
				int hitPos_y = this.target.posY;
				#line 79 "mod_Battle.hx"
				int vecX = this.posX - hitPos_x;
				int vecY = this.posY - hitPos_y;
				#line 80 "mod_Battle.hx"
				// The distance is truncated to an integer before scaling: an offset of (300, 400)
				// gives 500, and projectileSpeed 250 then gives 500 * 1000 / 250 = 2000.
				int timeDelta = (((int) (global::System.Math.Sqrt(((double) (((vecX * vecX) + (vecY * vecY))) ))) ) * 1000) / ((MapObjectDef) (((MapObjectDef) (this._def) )) ).projectileSpeed;
				#line 82 "mod_Battle.hx"
				// Damage is read now, so stat changes during the flight do not alter this shell.
				int damage = this.stats.damage;
				#line 83 "mod_Battle.hx"
				if (((State.instance.eventHandler != default(IEventHandler)))) {
					#line 85 "mod_Battle.hx"
					// Positions are divided by 8 before being passed to the handler.
					State.instance.eventHandler.ObjectShotAt(this.id, new Vec2f((((double) (( ( ((double) ( hitPos_x )) )  / ( (double) ( 8 ) )) )) ), (((double) (( ( ((double) ( hitPos_y )) )  / ( (double) ( 8 ) )) )) )), timeDelta);
				}
				
				State state = State.instance;
				int timeoutId = state.nextTimeoutId++;
				
				if ((state.timeoutCount >= state.timeout.Length)) {
					state.timeout = State.doubleVector_rambo_battle_TimeoutEvent(state.timeout);
				}
				
				int slot = state.timeoutCount++;
				
				state.timeout[slot] = new TimeoutEvent(timeNow + timeDelta, ((haxe.lang.Function) (new Mortar_makeShot_20__Fun(hitPos_y, hitPos_x, damage, _gthis)) ), timeoutId);
			}
		}
		
		
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				// Only the makeShot hash is handled here; any other hash goes to the base class.
				if ((hash == 1123076616)) {
					return new haxe.lang.Closure(this, "makeShot", hash);
				}
				else {
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
				#line default
			}
		}
		
	}
}
