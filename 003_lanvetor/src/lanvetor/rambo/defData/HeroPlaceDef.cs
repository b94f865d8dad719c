using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// Map item def registered as HeroPlaceDef; its levels are plain MapItemLevelDef.
	/// </summary>
	public class HeroPlaceDef : MapItemDef {
		public HeroPlaceDef(object value) : base(value) {
		}
		
		
	}
}
