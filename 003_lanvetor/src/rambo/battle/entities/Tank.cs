/*
 * Tank is a Unit whose every shot is a rocket aimed at a random point near its target.
 * launchRocket draws two values from the seed shared through State.instance to pick a spread
 * radius and an angle. It then reports the shot to the event handler and queues a TimeoutEvent
 * that comes due when the rocket lands. The queued callback, Tank_launchRocket_20__Fun, deals area
 * damage at that fixed point, so the hit lands where the rocket was aimed even if the target has
 * since moved.
 */
using System;

namespace rambo.battle.entities {
	public class Tank : rambo.battle.entities.Unit {
		/// <summary>
		/// Takes the EmptyObject marker only and runs no setup; the other constructor performs the
		/// real initialization.
		/// </summary>
		public Tank(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
		}
		
		public Tank(rambo.battle.UnitDef def, int level, int posX, int posY, int squadId, int id, rambo.battle.UnitLevelDef levelDef) : base(haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				global::rambo.battle.entities.Tank.__hx_ctor_rambo_battle_entities_Tank(this, def, level, posX, posY, squadId, id, levelDef);
			}
		}
		
		
		/// <summary>
		/// Does no setup of its own and hands every argument to Unit's initializer.
		/// </summary>
		public static void __hx_ctor_rambo_battle_entities_Tank(global::rambo.battle.entities.Tank __hx_this, global::rambo.battle.UnitDef def, int level, int posX, int posY, int squadId, int id, global::rambo.battle.UnitLevelDef levelDef) {
			unchecked {
				global::rambo.battle.entities.Unit.__hx_ctor_rambo_battle_entities_Unit(__hx_this, def, level, posX, posY, squadId, id, levelDef);
			}
		}
		
		
		/// <summary>
		/// Each call advances the shared seed twice, so the order in which units fire changes every
		/// later random draw in the battle.
		/// </summary>
		public virtual void launchRocket() {
			unchecked {
				global::rambo.battle.entities.Tank __hx_this = this;
				int currentTime = global::rambo.battle.State.instance.time;
				int spread = ((global::rambo.battle.UnitDef) (((object) (this._def) )) ).spread;
				global::rambo.battle.State gs = global::rambo.battle.State.instance;
				// Linear congruential step that keeps the low 27 bits before the modulo, so the
				// result is always in 0..233279 and dividing it by 233280 gives a fraction in [0,
				// 1).
				gs.seed = (((( (gs.seed * 9301) + 49297 ) & 134217727) % 233280));
				// The radius is spread times the square root of a uniform fraction, which spreads
				// hits evenly over a disc. For example, seed 58320 gives 58320*4096/233280 = 1024,
				// sqrt 32, so rnd2 = spread/2; the result is always below spread.
				int rnd2 = ((int) (( ( global::System.Math.Sqrt(((double) (((gs.seed * 4096) / 233280)) )) * spread ) / 64.0 )) );
				gs.seed = (((( (gs.seed * 9301) + 49297 ) & 134217727) % 233280));
				// Angle in whole degrees, 0..359; seed 116640 gives 180.
				int angle = ((int) (( (gs.seed * 360) / 233280 )) );
				int x = angle;
				// Folds the angle into 0..180 for the table lookup using sin(360 - a) = -sin(a);
				// for example, 270 becomes 90 with the sign flipped.
				x = (((x % 360) + 360) % 360);
				int x1 = 0;
				if ((x > 180)) {
					x = (360 - x);
					x1 = -(global::rambo.battle.MathUtils.sinTable[x]);
				}
				else {
					x1 = global::rambo.battle.MathUtils.sinTable[x];
				}
				
				// The sine of angle + 90 is the cosine of angle, so the y component comes from the
				// same table.
				int angle1 = (angle + 90);
				angle1 = (((angle1 % 360) + 360) % 360);
				int x2 = 0;
				if ((angle1 > 180)) {
					angle1 = (360 - angle1);
					x2 = -(global::rambo.battle.MathUtils.sinTable[angle1]);
				}
				else {
					x2 = global::rambo.battle.MathUtils.sinTable[angle1];
				}
				
				// The offset is applied to the target's current position and fixed now; the
				// callback captures it.
				int hitPosX = (this.target.posX + (((int) (( ((int) (( ( rnd2 * x1 ) / 1048576 )) ) )) )));
				int hitPosY = (this.target.posY + (((int) (( ((int) (( ( rnd2 * x2 ) / 1048576 )) ) )) )));
				int dx = (this.posX - hitPosX);
				int dy = (this.posY - hitPosY);
				// Distance is floored to whole units before scaling by 1000. With dx 30 and dy 40
				// it is 50000, and with projectileSpeed 500 flightTime is 100; projectileSpeed
				// must be non-zero for the division.
				int dist = (((int) (( ((int) (( global::System.Math.Sqrt((((double) (((dx * dx) + (dy * dy))) ))) )) )) )) * 1000);
				int flightTime = ((int) (( dist / ((global::rambo.battle.UnitDef) (((object) (this._def) )) ).projectileSpeed )) );
				// Damage is read at launch, so later stat changes don't affect this rocket.
				int damage = this.stats.damage;
				if ((global::rambo.battle.State.instance.eventHandler != null)) {
					global::rambo.battle.State.instance.eventHandler.UnitShotAt(this.id, new global::rambo.battle.Vec2f(((object) ((hitPosX / 8.0)) ), ((object) ((hitPosY / 8.0)) )), ((int) (( flightTime )) ));
				}
				
				// Appends a TimeoutEvent: it takes a fresh id from nextTimeoutId, replaces the
				// array through State.doubleVector_rambo_battle_TimeoutEvent when it is full, and
				// then writes the event at the old count.
				global::rambo.battle.State gstate = global::rambo.battle.State.instance;
				int timeoutId = gstate.nextTimeoutId++;
				if ((gstate.timeoutCount >= gstate.timeout.Length)) {
					gstate.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(gstate.timeout);
				}
				
				int timeoutCount = gstate.timeoutCount++;
				global::rambo.battle.TimeoutEvent tmp = new global::rambo.battle.TimeoutEvent(((int) (( currentTime + flightTime )) ), ((haxe.lang.Function) (new global::rambo.battle.entities.Tank_launchRocket_20__Fun(hitPosY, hitPosX, damage, __hx_this)) ), ((int) (( timeoutId )) ));
				gstate.timeout[timeoutCount] = tmp;
			}
		}
		
		
		/// <summary>
		/// Every shot a Tank makes is a rocket.
		/// </summary>
		public override void makeShot() {
			unchecked {
				this.launchRocket();
			}
		}
		
		
		/// <summary>
		/// Routes through the virtual makeShot, so an override of makeShot also changes
		/// unit-targeted shots.
		/// </summary>
		public override void makeShotAtUnit() {
			unchecked {
				this.makeShot();
			}
		}
		
		
		/// <summary>
		/// The three method hashes return closures bound to this tank; anything else falls through
		/// to Unit's lookup.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1400943935:
					{
						return new haxe.lang.Closure(this, "makeShotAtUnit", 1400943935);
					}
					
					
					case 1123076616:
					{
						return new haxe.lang.Closure(this, "makeShot", 1123076616);
					}
					
					
					case 243715559:
					{
						return new haxe.lang.Closure(this, "launchRocket", 243715559);
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// launchRocket is called directly and yields null, while makeShot and makeShotAtUnit go
		/// through Runtime.slowCallField.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, haxe.root.Array dynargs) {
			unchecked {
				switch (hash) {
					case 1123076616:
					case 1400943935:
					{
						return haxe.lang.Runtime.slowCallField(this, field, dynargs);
					}
					
					
					case 243715559:
					{
						this.launchRocket();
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
		
		
	}
}
