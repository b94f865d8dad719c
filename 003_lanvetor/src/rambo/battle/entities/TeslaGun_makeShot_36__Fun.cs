/*
 * Ends a TeslaGun shock: calls shock(false) on each unit in the list from that hit that still has
 * health, and leaves units killed since then as they are.
 */
using System;

namespace rambo.battle.entities {
	public class TeslaGun_makeShot_36__Fun : haxe.lang.Function {
		public TeslaGun_makeShot_36__Fun(global::haxe.root.Array units) : base(0, 0) {
			unchecked {
				this.units = units;
			}
		}
		
		
		public global::haxe.root.Array units;
		
		public override object __hx_invoke0_o() {
			unchecked {
				{
					int i = 0;
					while (( i < this.units.length )) {
						global::rambo.battle.entities.Unit unit = ((global::rambo.battle.entities.Unit) (this.units.__get(i)) );
						++i;
						if ((unit.health > 0)) {
							unit.shock(false);
						}
						
					}
					
				}
				
				return null;
			}
		}
		
		
	}
}
