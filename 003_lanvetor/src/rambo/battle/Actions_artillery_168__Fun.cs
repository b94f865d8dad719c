/*
 * A zero-argument callback that holds a strike point with its ActionDef and AbilStats and, when
 * run, applies area damage once through Actions.makeAreaDamage.
 */
namespace rambo.battle {
	public class Actions_artillery_168__Fun : global::haxe.lang.Function {
		
		public Actions_artillery_168__Fun(int posY, int posX, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) : base(0, 0) {
			this.posY = posY;
			this.posX = posX;
			this.def = def;
			this.abilStats = abilStats;
		}
		
		
		public int posY;
		
		public int posX;
		
		public global::rambo.battle.ActionDef def;
		
		public global::rambo.battle.AbilStats abilStats;
		
		/// <summary>
		/// The shell lands: area damage to buildings and units around the point.
		/// </summary>
		public override object __hx_invoke0_o() {
			// Damage is read from abilStats when the shell lands, so a change made to it before
			// then is the one used.
			global::rambo.battle.Actions.makeAreaDamage(this.posX, this.posY, this.def.range, this.def.rangeUnits, this.abilStats.damage);
			return null;
		}
		
	}
}
