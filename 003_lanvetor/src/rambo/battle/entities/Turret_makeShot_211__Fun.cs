/*
 * Impact of a Turret shot: takes the damage captured at firing off the captured target's health,
 * with no check of that unit's health, state or position at impact.
 */
namespace rambo.battle.entities {
	public class Turret_makeShot_211__Fun : haxe.lang.Function {
		public Turret_makeShot_211__Fun(rambo.battle.entities.Unit target, int damage) : base(0, 0) {
			unchecked {
				this.target = target;
				this.damage = damage;
			}
		}
		
		
		public rambo.battle.entities.Unit target;
		
		public int damage;
		
		public override object __hx_invoke0_o() {
			unchecked {
				this.target.changeHealth(-this.damage, null);
				return null;
			}
		}
		
		
	}
}
