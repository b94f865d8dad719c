/*
 * Impact callback for a Tank rocket, run when its TimeoutEvent comes due. It damages units around
 * the stored hit point, and when the firing tank's squadId is 0 or more it first damages buildings
 * there as well. For such tanks the unit pass also switches from attackers to defenders, so a tank
 * with a negative squadId hits attacker units only.
 */
namespace rambo.battle.entities {
	public class Tank_launchRocket_20__Fun : haxe.lang.Function {
		public Tank_launchRocket_20__Fun(int hitPos_y, int hitPos_x, int damage, global::rambo.battle.entities.Tank _gthis) : base(0, 0) {
			unchecked {
				this.hitPos_y = hitPos_y;
				this.hitPos_x = hitPos_x;
				this.damage = damage;
				this._gthis = _gthis;
			}
		}
		
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damage;
		
		public rambo.battle.entities.Tank _gthis;
		
		/// <summary>
		/// Buildings use damageRangeSq and units use damageRangeUnitSq, two separate fields of the
		/// tank's UnitDef; the def is read at impact, not at launch.
		/// </summary>
		public override object __hx_invoke0_o() {
			unchecked {
				global::rambo.battle.KDTree_rambo_battle_entities_Unit board = global::rambo.battle.State.instance.attackersBVH;
				rambo.battle.entities.Unit[] units = global::rambo.battle.State.instance.attackers;
				if ((this._gthis.squadId >= 0)) {
					int damageRangeSq = ((global::rambo.battle.UnitDef) (((object) (this._gthis._def) )) ).damageRangeSq;
					global::rambo.battle.State.instance.objBVH.query(hitPos_x, hitPos_y, damageRangeSq, ((haxe.lang.Function) (new global::rambo.battle.entities.Tank_launchRocket_25__Fun(hitPos_y, hitPos_x, damageRangeSq, damage)) ));
					board = global::rambo.battle.State.instance.defendersBVH;
					units = global::rambo.battle.State.instance.defenders;
				}
				
				int damageRangeUnitSq = ((global::rambo.battle.UnitDef) (((object) (this._gthis._def) )) ).damageRangeUnitSq;
				board.query(hitPos_x, hitPos_y, damageRangeUnitSq, ((haxe.lang.Function) (new global::rambo.battle.entities.Tank_launchRocket_38__Fun(units, hitPos_y, hitPos_x, damageRangeUnitSq, damage)) ));
				return null;
			}
		}
		
		
	}
}
