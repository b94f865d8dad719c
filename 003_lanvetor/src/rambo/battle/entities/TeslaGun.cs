/*
 * TeslaGun is a Turret whose shot shocks and damages every attacker near its target. makeShot aims
 * exactly at the target's current position with no spread, reports ObjectShotAt with that point,
 * and queues a TimeoutEvent for the flight time. The impact callback, TeslaGun_makeShot_19__Fun,
 * then applies the area effect, while targeting, validation and shot timing all come from Turret.
 */
using System;

namespace rambo.battle.entities {
	public class TeslaGun : global::rambo.battle.entities.Turret {
		public TeslaGun(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
		}
		
		public TeslaGun(rambo.battle.MapObjectDef def, rambo.battle.ObjectState desc, int id) : base(haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				global::rambo.battle.entities.TeslaGun.__hx_ctor_rambo_battle_entities_TeslaGun(this, def, desc, id);
			}
		}
		
		
		/// <summary>
		/// Adds no setup beyond Turret's initializer.
		/// </summary>
		public static void __hx_ctor_rambo_battle_entities_TeslaGun(global::rambo.battle.entities.TeslaGun __hx_this, rambo.battle.MapObjectDef def, rambo.battle.ObjectState desc, int id) {
			unchecked {
				global::rambo.battle.entities.Turret.__hx_ctor_rambo_battle_entities_Turret(__hx_this, def, desc, id);
			}
		}
		
		
		/// <summary>
		/// Replaces Turret's single-target shot. Unlike Turret it captures no damage value, so
		/// damage is read from stats when the hit lands.
		/// </summary>
		public override void makeShot() {
			unchecked {
				global::rambo.battle.entities.TeslaGun gunhit = this;
				int currentTime = global::rambo.battle.State.instance.time;
				rambo.battle.entities.Unit t = this.target;
				int hitPosX = ((int) (( t.posX )) );
				int hitPosY = ((int) (( t.posY )) );
				int dx = (this.posX - hitPosX);
				int dy = (this.posY - hitPosY);
				// Flight time is computed as in Turret: floored distance times 1000, divided by
				// projectileSpeed, which must be non-zero.
				int dist = (((int) (( ((int) (( global::System.Math.Sqrt((((double) (((dx * dx) + (dy * dy))) ))) )) )) )) * 1000);
				int flightTime = ((int) (( dist / ((global::rambo.battle.MapObjectDef) (((object) (this._def) )) ).projectileSpeed )) );
				if ((global::rambo.battle.State.instance.eventHandler != null)) {
					global::rambo.battle.State.instance.eventHandler.ObjectShotAt(this.id, new global::rambo.battle.Vec2f(((object) ((hitPosX / 8.0)) ), ((object) ((hitPosY / 8.0)) )), ((int) (( flightTime )) ));
				}
				
				global::rambo.battle.State gs = global::rambo.battle.State.instance;
				// Queues the impact event the same way Turret.makeShot does: a fresh id, the array
				// replaced when full, and the event written at the old count.
				int timeoutId = gs.nextTimeoutId++;
				if ((gs.timeoutCount >= gs.timeout.Length)) {
					gs.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(gs.timeout);
				}
				
				int timeoutCount = gs.timeoutCount++;
				global::rambo.battle.TimeoutEvent tmp = new global::rambo.battle.TimeoutEvent(((int) (( currentTime + flightTime )) ), ((haxe.lang.Function) (new global::rambo.battle.entities.TeslaGun_makeShot_19__Fun(hitPosY, hitPosX, gunhit)) ), ((int) (( timeoutId )) ));
				gs.timeout[timeoutCount] = tmp;
			}
		}
		
		
		/// <summary>
		/// Only makeShot is resolved here; every other name goes to Turret's lookup.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1123076616:
					{
						return new haxe.lang.Closure(this, "makeShot", 1123076616);
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
	}
}
