using rambo.battle.entities;

using System;

namespace rambo.battle.entities {
	public class Medic_makeShotAtUnit_93__Fun : haxe.lang.Function {
		public    Medic_makeShotAtUnit_93__Fun(int hitPos_y, int hitPos_x, int heal, haxe.root.Array affected, Medic _gthis) : base(0, 0) {
			unchecked {
				this.hitPos_y = hitPos_y;
				this.hitPos_x = hitPos_x;
				this.heal = heal;
				this.affected = affected;
				this._gthis = _gthis;
			}
		}
		
		
		public override   object __hx_invoke0_o() {
			unchecked {
				int healRangeSq = ((UnitDef) (_gthis._def) ).healRangeSq;
				State.instance.attackersBVH.query(hitPos_x, hitPos_y, healRangeSq, ((haxe.lang.Function) (new Medic_makeShotAtUnit_95__Fun(hitPos_y, hitPos_x, healRangeSq, heal, affected)) ));
				// Nothing is scheduled when no unit was healed, so heal(false) only follows a
				// pulse that reached at least one unit.
				if (((int) (this.affected.length) ) > 0) {
					int i = 0;
					while ((i < ((int) (this.affected.length) ))) {
						Unit otherUnit = ((Unit) (((object) (this.affected[i]) )) );
						++i;
						otherUnit.heal(((object) (true) ));
					}
					
					State state = State.instance;
					int time = State.instance.time + _gthis.stats.period;
					int timeoutId = state.nextTimeoutId++;
					
					// When the timeout array is full it is doubled before the new event is written
					// at index timeoutCount under the next timeout id.
					if ((state.timeoutCount >= state.timeout.Length)) {
						state.timeout = State.doubleVector_rambo_battle_TimeoutEvent(state.timeout);
					}
					
					int slot = state.timeoutCount++;
					
					state.timeout[slot] = new TimeoutEvent(time, ((haxe.lang.Function) (new Medic_makeShotAtUnit_109__Fun(affected)) ), timeoutId);
				}
				
				return default(object);
			}
		}
		
		
		public  int hitPos_y;
		
		public  int hitPos_x;
		
		public  int heal;
		
		public  haxe.root.Array affected;
		
		public  Medic _gthis;
		
	}
}
