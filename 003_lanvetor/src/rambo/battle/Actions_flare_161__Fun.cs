namespace rambo.battle {
	public class Actions_flare_161__Fun : global::haxe.lang.Function {
		
		public Actions_flare_161__Fun(int squadId, int posY, int posX, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) : base(0, 0) {
			this.squadId = squadId;
			this.posY = posY;
			this.posX = posX;
			this.def = def;
			this.abilStats = abilStats;
		}
		
		
		public int squadId;
		
		public int posY;
		
		public int posX;
		
		public global::rambo.battle.ActionDef def;
		
		public global::rambo.battle.AbilStats abilStats;
		
		/// <summary>
		/// The flare lands: the squad (or every squad, for -1) heads for it for the ability's duration.
		/// </summary>
		public override object __hx_invoke0_o() {
			global::rambo.battle.Flare.start(this.posX, this.posY, this.squadId, this.def.range, this.abilStats.duration, "flare");
			return null;
		}
		
	}
}
