using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// Level of the clan club; it adds nothing to MapItemLevelDef.
	/// </summary>
	public class ClanClubLevelDef : MapItemLevelDef {
		public ClanClubLevelDef(object value) : base(value) {
		}
		
		
	}
}
