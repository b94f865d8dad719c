namespace rambo.battle {
	public class State_endBattle_634__Fun : global::haxe.lang.Function {
		
		public State_endBattle_634__Fun(bool victory, int dmg, global::rambo.battle.State self) : base(0, 0) {
			this.victory = victory;
			this.dmg = dmg;
			this.self = self;
		}
		
		
		public bool victory;
		
		public int dmg;
		
		public global::rambo.battle.State self;
		
		/// <summary>
		/// Produces the battle's result and tells the handler the battle is over. Squads are reported
		/// by their external id; squads made up during the battle (id -1, paratroops) are left out.
		/// The damage map is built only when a squad was deployed.
		/// </summary>
		public override object __hx_invoke0_o() {
			global::rambo.battle.ProcessResult result = new global::rambo.battle.ProcessResult();
			result.victory = this.victory;
			result.damageDealt = this.dmg;
			bool anyDeployed = false;
			int i = 0;
			while (( i < this.self.squads.length )) {
				global::rambo.battle.Squad squad = ((global::rambo.battle.Squad) (this.self.squads.__get(i++)) );
				if (( squad.extId < 0 )) {
					continue;
				}
				
				global::rambo.battle.SquadResult sr = new global::rambo.battle.SquadResult();
				sr.deployed = squad.deployed;
				sr.losses.units = squad.deadUnitsCount;
				sr.losses.hero = squad.heroDiedAt;
				result.squads.@set(squad.extId, sr);
				if (squad.deployed) {
					anyDeployed = true;
				}
				
			}
			
			if (anyDeployed) {
				result.damage = new global::haxe.ds.IntMap();
				int o = 0;
				while (( o < this.self.objects.Length )) {
					global::rambo.battle.entities.Building b = ( ((object) (this.self.objects[o++]) ) as global::rambo.battle.entities.Building );
					// Health left in ten-thousandths, the unit a later battle starts from: 2500 is a
					// quarter.
					if (( ( b != null ) && ( b.health < b.stats.health ) )) {
						result.damage.@set(b.extId, ( (b.health <= 0) ) ? (0) : (((int) (( ( ((long) (b.health) ) * 10000L ) / ((long) (b.stats.health) ) )) )));
					}
					
				}
				
			}
			
			object it = new global::haxe.ds._IntMap.IntMapKeyIterator(this.self.deadDefenderHeroes);
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(it, "hasNext", 407283053, null))) {
				int unitId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.callField(it, "next", 1224901875, null));
				result.defenderHeroLosses.push(this.self.defenderHeroIds.@get(unitId));
			}
			
			this.self.result = result;
			if (( this.self.eventHandler != null )) {
				this.self.eventHandler.BattleEnd();
			}
			
			return null;
		}
		
	}
}
