using rambo.battle.entities;


namespace rambo.battle.entities {
	public class Medic_selectHealTarget_36__Fun : haxe.lang.Function {
		public    Medic_selectHealTarget_36__Fun(int[] searchRangeSq, int[] searchHealth, Unit[] bestMatch, int attackRangeSq, Medic _gthis) : base(1, 1) {
			unchecked {
				this.searchRangeSq = searchRangeSq;
				this.searchHealth = searchHealth;
				this.bestMatch = bestMatch;
				this.attackRangeSq = attackRangeSq;
				this._gthis = _gthis;
			}
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				int index = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((int) (__fn_float1)) : ((int) (haxe.lang.Runtime.toInt(__fn_dyn1)));
				Unit other = State.instance.attackers[index];
				
				if ((((other == default(Unit))) || (object.ReferenceEquals(other, _gthis)) || (other.health <= 0) || (other.health >= other.stats.health) || (object.ReferenceEquals(other.state, UnitState.INACTIVE)) || ((((Squad) (State.instance.squads[other.squadId]) ).extId < 0)))) {
					return this.searchRangeSq[0];
				}
				
				// health << 1 doubles the other medic's health: with our maximum at 100, a medic
				// at 51 is skipped and one at 50 stays a candidate.
				if (object.ReferenceEquals(((UnitDef) (other._def) ), ((UnitDef) (_gthis._def) )) && ((other.health << 1) > _gthis.stats.health)) {
					// fellow medics above half of our full health are left alone
					return this.searchRangeSq[0];
				}
				
				int otherX = other.posX;
				int otherY = other.posY;
				int vecX = _gthis.posX - otherX;
				int vecY = _gthis.posY - otherY;
				int distSq = (vecX * vecX) + (vecY * vecY);
				if (distSq >= this.searchRangeSq[0]) {
					return this.searchRangeSq[0];
				}
				
				// Example with attackRangeSq 100: a unit at distSq 400 becomes bestMatch with
				// radius 400. One at distSq 50 with health 30 then sets radius 100 and
				// searchHealth 30, and a later one with health 20 replaces it.
				if (this.searchHealth[0] > 0) {
					if (other.health < this.searchHealth[0]) {
						this.bestMatch[0] = other;
						this.searchHealth[0] = other.health;
					}
				}
				else {
					this.bestMatch[0] = other;
					if (distSq > this.attackRangeSq) {
						this.searchRangeSq[0] = distSq;
					}
					else {
						// Locate the most injured target in this range
						this.searchRangeSq[0] = this.attackRangeSq;
						this.searchHealth[0] = other.health;
					}
				}
				
				return this.searchRangeSq[0];
			}
		}
		
		
		public  int[] searchRangeSq;
		
		public  int[] searchHealth;
		
		public  Unit[] bestMatch;
		
		public  int attackRangeSq;
		
		public  Medic _gthis;
		
	}
}
