namespace rambo.battle {
	public class Actions_napalm_196__Fun : global::haxe.lang.Function {
		
		public Actions_napalm_196__Fun(int y, int x, global::rambo.battle.Vec2f fxPos, int t, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) : base(0, 0) {
			this.y = y;
			this.x = x;
			this.fxPos = fxPos;
			this.t = t;
			this.def = def;
			this.abilStats = abilStats;
		}
		
		
		public int y;
		
		public int x;
		
		public global::rambo.battle.Vec2f fxPos;
		
		public int t;
		
		public global::rambo.battle.ActionDef def;
		
		public global::rambo.battle.AbilStats abilStats;
		
		/// <summary>
		/// One napalm strike at (x, y), due at time t: area damage around it. fxPos is where the effect
		/// shows it.
		/// </summary>
		public override object __hx_invoke0_o() {
			global::rambo.battle.Actions.makeAreaDamage(this.x, this.y, this.def.range, this.def.rangeUnits, this.abilStats.damage);
			return null;
		}
		
	}
}
