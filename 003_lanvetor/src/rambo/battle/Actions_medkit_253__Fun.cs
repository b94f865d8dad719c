namespace rambo.battle {
	public class Actions_medkit_253__Fun : global::haxe.lang.Function {
		
		public Actions_medkit_253__Fun(int count, int posY, int posX, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) : base(0, 0) {
			this.count = count;
			this.posY = posY;
			this.posX = posX;
			this.def = def;
			this.abilStats = abilStats;
		}
		
		
		public int count;
		
		public int posY;
		
		public int posX;
		
		public global::rambo.battle.ActionDef def;
		
		public global::rambo.battle.AbilStats abilStats;
		
		/// <summary>
		/// One heal tick: the living attackers within range regain the ability's damage value in health.
		/// It repeats every period until count ticks have run.
		/// </summary>
		public override object __hx_invoke0_o() {
			global::rambo.battle.State state = global::rambo.battle.State.instance;
			int rangeSq = ( this.def.rangeUnits * this.def.rangeUnits );
			int i = 0;
			while (( i < state.attackersCount )) {
				global::rambo.battle.entities.Unit u = state.attackers[i++];
				int dx = ( u.posX - this.posX );
				int dy = ( u.posY - this.posY );
				if (( ( u.health > 0 ) && ( ( ( dx * dx ) + ( dy * dy ) ) <= rangeSq ) )) {
					u.changeHealth(this.abilStats.damage, null);
				}
				
			}
			
			this.count--;
			if (( this.count > 0 )) {
				state.addTimeout(( state.time + this.def.period ), this);
			}
			
			return null;
		}
		
	}
}
