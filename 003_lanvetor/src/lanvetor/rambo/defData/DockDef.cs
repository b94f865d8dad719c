/*
 * Map item definition for docks. Its levels override builds one DockLevelDef per element of the
 * incoming array and keeps the array's order.
 */
using System;

namespace lanvetor.rambo.defData {
	public class DockDef : MapItemDef {
		public DockDef(object value) : base(value) {
		}
		
		
		protected override MapItemLevelDef[] _init_levels(object value) {
			haxe.root.Array _g = ((haxe.root.Array) (value) );
			int _g1 = _g.length;
			DockLevelDef[] _g2 = new DockLevelDef[_g1];
			while (_g1-- > 0){
				_g2[_g1] = new DockLevelDef(_g.__get(_g1));
			}
			return ((MapItemLevelDef[]) (_g2) );
		}
		
		
	}
}
