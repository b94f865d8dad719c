/*
 * Level type that adds nothing to MapItemLevelDef; all of its fields come from the base
 * constructor.
 */
namespace lanvetor.rambo.defData {
	public class MercenaryCenterLevelDef : lanvetor.rambo.defData.MapItemLevelDef  {
		public MercenaryCenterLevelDef(object value) : base(value) {
		}
	}
}
