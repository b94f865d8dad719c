using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// Map item whose levels are all built as ClanClubLevelDef.
	/// </summary>
	public class ClanClubDef : MapItemDef {
		public ClanClubDef(object value) : base(value) {
		}
		
		
		protected override MapItemLevelDef[] _init_levels(object value) {
			haxe.root.Array _g = ((haxe.root.Array) (value) );
			int _g1 = _g.length;
			ClanClubLevelDef[] _g2 = new ClanClubLevelDef[_g1];
			while (_g1-- > 0){
				_g2[_g1] = new ClanClubLevelDef(_g.__get(_g1));
			}
			return ((MapItemLevelDef[]) (_g2) );
		}
		
		
	}
}
