/*
 * Runs a smoke action in two phases through one callback object that State calls again as a
 * timeout. The first call gathers the living attackers in range, puts smoke on them and schedules
 * itself. The second call lifts it from exactly those units.
 */
namespace rambo.battle {
	public class Actions_smoke_340__Fun : global::haxe.lang.Function {
		
		public Actions_smoke_340__Fun(int posY, int posX, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) : base(0, 0) {
			this.posY = posY;
			this.posX = posX;
			this.def = def;
			this.abilStats = abilStats;
			this.affected = null;
		}
		
		
		public int posY;
		
		public int posX;
		
		public global::rambo.battle.ActionDef def;
		
		public global::rambo.battle.AbilStats abilStats;
		
		/// <summary>
		/// Null until the first run; after it, holds the smoked units and marks the next run as the
		/// ending one.
		/// </summary>
		public global::haxe.root.Array affected;
		
		/// <summary>
		/// First run: covers the living attackers within range with smoke and comes back after the
		/// duration. Second run: lifts it from the same units.
		/// </summary>
		public override object __hx_invoke0_o() {
			global::rambo.battle.State state = global::rambo.battle.State.instance;
			if (( this.affected == null )) {
				this.affected = new global::haxe.root.Array();
				// Squared radius compared with squared distance: with rangeUnits 3 the bound is 9,
				// so a unit at dx 0, dy 3 is included and one at dx 2, dy 3 (13) is not.
				int rangeSq = ( this.def.rangeUnits * this.def.rangeUnits );
				int i = 0;
				while (( i < state.attackersCount )) {
					global::rambo.battle.entities.Unit u = state.attackers[i++];
					int dx = ( u.posX - this.posX );
					int dy = ( u.posY - this.posY );
					if (( ( u.health > 0 ) && ( ( ( dx * dx ) + ( dy * dy ) ) <= rangeSq ) )) {
						this.affected.push(u);
					}
					
				}
				
				int a = 0;
				while (( a < this.affected.length )) {
					object o = this.affected.__get(a++);
					((global::rambo.battle.entities.Unit) (o) ).smoke(true);
				}
				
				// Schedules this same object; since affected is now set, that run takes the else
				// branch.
				state.addTimeout(( state.time + this.abilStats.duration ), this);
			}
			else {
				// Units that died in the meantime are still in the list and get smoke(false) as
				// well; nothing is rechecked.
				int b = 0;
				while (( b < this.affected.length )) {
					object o = this.affected.__get(b++);
					((global::rambo.battle.entities.Unit) (o) ).smoke(false);
				}
				
			}
			
			return null;
		}
		
	}
}
