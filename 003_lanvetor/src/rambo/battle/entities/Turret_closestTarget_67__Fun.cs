/*
 * Query callback for Turret.closestTarget, called with each attacker index the tree reports. It
 * skips dead, smoked and inactive units and those outside the minimum and current maximum squared
 * range, scores the rest by cost, and keeps the lowest. The value it returns is the current search
 * range, which shrinks to the best cost found so far.
 */
namespace rambo.battle.entities {
	public class Turret_closestTarget_67__Fun : haxe.lang.Function {
		public Turret_closestTarget_67__Fun(int[] searchRangeSq, int minRangeSq, int[] bestValSq, rambo.battle.entities.Unit[] bestObj, global::rambo.battle.entities.Turret _gthis) : base(1, 1) {
			unchecked {
				this.searchRangeSq = searchRangeSq;
				this.minRangeSq = minRangeSq;
				this.bestValSq = bestValSq;
				this.bestObj = bestObj;
				this._gthis = _gthis;
			}
		}
		
		
		public int[] searchRangeSq;
		
		public int minRangeSq;
		
		public int[] bestValSq;
		
		public rambo.battle.entities.Unit[] bestObj;
		
		public global::rambo.battle.entities.Turret _gthis;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				int unitIdx = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((int) (__fn_float1) )) : (haxe.lang.Runtime.toInt(__fn_dyn1)));
				rambo.battle.entities.Unit obj = global::rambo.battle.State.instance.attackers[unitIdx];
				if ((((obj.health <= 0) || (obj.smokeCount > 0)) || ((object) (obj.state) == (object) (global::rambo.battle.entities.UnitState.INACTIVE)))) {
					return this.searchRangeSq[0];
				}
				
				int dx = (this._gthis.posX - obj.posX);
				int dy = (this._gthis.posY - obj.posY);
				int dist = ((dx * dx) + (dy * dy));
				if ((dist > this.searchRangeSq[0])) {
					return this.searchRangeSq[0];
				}
				
				if ((dist < this.minRangeSq)) {
					return this.searchRangeSq[0];
				}
				
				int priority = ((global::rambo.battle.UnitDef) (((object) (obj._def) )) ).priority;
				// Squared distance is divided by priority twice, so a higher priority lowers the
				// cost. Priority 100 leaves it unchanged, and squared distance 40000 with priority
				// 200 gives 20000, then 10000; priority must be non-zero.
				int cost = ((((dist * 100) / priority) * 100) / priority);
				// A later candidate with an equal cost replaces the current best.
				if ((((this.bestObj[0] != null)) && ((cost > this.bestValSq[0])))) {
					return this.searchRangeSq[0];
				}
				
				this.bestValSq[0] = cost;
				this.bestObj[0] = obj;
				// The range becomes the smaller of itself and the new best cost, so later
				// candidates beyond it are rejected by the distance check above.
				this.searchRangeSq[0] = ((( ((int) (( this.searchRangeSq[0] )) )  < ((int) (( this.bestValSq[0] )) )  )) ? (this.searchRangeSq[0]) : (this.bestValSq[0]));
				return this.searchRangeSq[0];
			}
		}
		
		
	}
}
