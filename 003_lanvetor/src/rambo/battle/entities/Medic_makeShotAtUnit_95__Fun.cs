using rambo.battle.entities;

using System;

namespace rambo.battle.entities {
	public class Medic_makeShotAtUnit_95__Fun : haxe.lang.Function {
		public    Medic_makeShotAtUnit_95__Fun(int hitPos_y, int hitPos_x, int healRangeSq, int heal, haxe.root.Array affected) : base(1, 1) {
			unchecked {
				this.hitPos_y = hitPos_y;
				this.hitPos_x = hitPos_x;
				this.healRangeSq = healRangeSq;
				this.heal = heal;
				this.affected = affected;
			}
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				int index = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((int) (__fn_float1)) : ((int) (haxe.lang.Runtime.toInt(__fn_dyn1)));
				Unit other = State.instance.attackers[index];
				Squad otherSquad = ((Squad) (State.instance.squads[other.squadId]) );
				// A unit already at or above stats.health is skipped, so it never lands in
				// affected.
				if ((other.health <= 0) || (object.ReferenceEquals(other.state, UnitState.INACTIVE)) || (((otherSquad.extId < 0))) || other.health >= other.stats.health) {
					return this.healRangeSq;
				}
				int vecX = hitPos_x - other.posX;
				int vecY = hitPos_y - other.posY;
				int distSq = (vecX * vecX) + (vecY * vecY);
				if (distSq <= this.healRangeSq) {
					other.changeHealth(this.heal, default(Unit));
					this.affected.push(other);
				}
				
				// Returns healRangeSq whether or not this unit was healed.
				return this.healRangeSq;
			}
		}
		
		
		public  int hitPos_y;
		
		public  int hitPos_x;
		
		public  int healRangeSq;
		
		public  int heal;
		
		public  haxe.root.Array affected;
		
	}
}
