using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// Map item def registered as HeroTombDef; its levels are plain MapItemLevelDef.
	/// </summary>
	public class HeroTombDef : MapItemDef {
		public HeroTombDef(object value) : base(value) {
		}
		
		
	}
}
