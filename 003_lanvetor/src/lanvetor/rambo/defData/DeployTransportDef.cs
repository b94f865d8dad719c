/*
 * Map item definition whose levels are built from an array, one DeployTransportLevelDef per
 * element. The array is filled from the last index down, so the order is kept.
 */
using System;

namespace lanvetor.rambo.defData {
	public class DeployTransportDef : MapItemDef {
		public DeployTransportDef(object value) : base(value) {
		}
		
		
		protected override MapItemLevelDef[] _init_levels(object value) {
			haxe.root.Array _g = ((haxe.root.Array) (value) );
			int _g1 = _g.length;
			DeployTransportLevelDef[] _g2 = new DeployTransportLevelDef[_g1];
			while (_g1-- > 0){
				_g2[_g1] = new DeployTransportLevelDef(_g.__get(_g1));
			}
			return ((MapItemLevelDef[]) (_g2) );
		}
		
		
	}
}
