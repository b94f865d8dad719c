/*
 * Runs one stats.period after a medic heal pulse: it walks the shared affected list and calls
 * heal(false) on each unit whose health is still above zero, skipping units that died in the
 * meantime.
 */
using rambo.battle.entities;

using System;

namespace rambo.battle.entities {
	public class Medic_makeShotAtUnit_109__Fun : haxe.lang.Function {
		public    Medic_makeShotAtUnit_109__Fun(haxe.root.Array affected) : base(0, 0) {
			unchecked {
				this.affected = affected;
			}
		}
		
		
		public override   object __hx_invoke0_o() {
			unchecked {
				int i = 0;
				while ((i < ((int) (this.affected.length) ))) {
					Unit otherUnit = ((Unit) (((object) (this.affected[i]) )) );
					++i;
					if ((otherUnit.health > 0)) {
						otherUnit.heal(((object) (false) ));
					}
					
				}
				
				return default(object);
			}
		}
		
		
		public  haxe.root.Array affected;
		
	}
}
