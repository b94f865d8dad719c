/*
 * Query callback for Turret.thresholdTarget. It keeps the four lowest-cost attackers in slots
 * 0..3, sorted by ascending cost with empty slots after filled ones, and counts each accepted
 * candidate in found. Its filters match the closest-target search, and the cost is the same
 * priority-scaled squared distance.
 */
namespace rambo.battle.entities {
	public class Turret_thresholdTarget_101__Fun : haxe.lang.Function {
		public Turret_thresholdTarget_101__Fun(int[] searchRangeSq, int minRangeSq, int[] found, int[] bestValSq, rambo.battle.entities.Unit[] bestObj, global::rambo.battle.entities.Turret _gthis) : base(1, 1) {
			unchecked {
				this.searchRangeSq = searchRangeSq;
				this.minRangeSq = minRangeSq;
				this.found = found;
				this.bestValSq = bestValSq;
				this.bestObj = bestObj;
				this._gthis = _gthis;
			}
		}
		
		
		public int[] searchRangeSq;
		
		public int minRangeSq;
		
		public int[] found;
		
		public int[] bestValSq;
		
		public rambo.battle.entities.Unit[] bestObj;
		
		public global::rambo.battle.entities.Turret _gthis;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				int unitIdx = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((int) (__fn_float1) )) : (haxe.lang.Runtime.toInt(__fn_dyn1)));
				rambo.battle.entities.Unit obj = global::rambo.battle.State.instance.attackers[unitIdx];
				if (((((obj == null) || (obj.health <= 0)) || (obj.smokeCount > 0)) || ((object) (obj.state) == (object) (global::rambo.battle.entities.UnitState.INACTIVE)))) {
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
				
				// Index of the last slot; insertion starts at the worst end and moves toward 0.
				int bestCount = 3;
				int priority = ((global::rambo.battle.UnitDef) (((object) (obj._def) )) ).priority;
				int cost = ((((dist * 100) / priority) * 100) / priority);
				// With all four slots filled, a candidate worse than slot 3 is rejected without
				// being counted; an equal one passes and replaces slot 3.
				if ((((this.bestObj[bestCount] != null)) && ((cost > this.bestValSq[bestCount])))) {
					return this.searchRangeSq[0];
				}
				
				int tmp = this.found[0];
				this.found[0] = (tmp + 1);
				// Insertion step: shifts each empty slot, or each filled slot with a higher cost,
				// one place toward the end, dropping the old slot 3. For example, costs 100 and
				// 400 with two empty slots, inserting 200, give 100, 200, 400, empty.
				while (( ( bestCount != 0 ) && ( ( ( this.bestObj[(bestCount - 1)] == null ) || ( cost < this.bestValSq[(bestCount - 1)] ) ) ) )) {
					this.bestValSq[bestCount] = this.bestValSq[(bestCount - 1)];
					this.bestObj[bestCount] = this.bestObj[(bestCount - 1)];
					--bestCount;
				}
				
				this.bestValSq[bestCount] = cost;
				this.bestObj[bestCount] = obj;
				// The search range only shrinks once four candidates are held, because until then
				// slot 3 keeps its initial rangeMaxSq.
				int bestLevel = this.bestValSq[3];
				this.searchRangeSq[0] = ((( ((int) (( this.searchRangeSq[0] )) )  < ((int) (( bestLevel )) )  )) ? (this.searchRangeSq[0]) : (bestLevel));
				return this.searchRangeSq[0];
			}
		}
		
		
	}
}
