/*
 * Airport level record that adds nothing to MapItemLevelDef; it is the element type AirportDef
 * builds.
 */
namespace lanvetor.rambo.defData {
	public class AirportLevelDef : lanvetor.rambo.defData.MapItemLevelDef {
		public AirportLevelDef(object value) : base(value) {
		}
	}
}
