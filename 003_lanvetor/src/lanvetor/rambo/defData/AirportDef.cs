/*
 * Airport map item definition that adds no fields. It only replaces level parsing so that each
 * level entry becomes an AirportLevelDef.
 */
namespace lanvetor.rambo.defData {
	public class AirportDef : lanvetor.rambo.defData.MapItemDef {
		public AirportDef(object value) : base(value) {
		}
		/// <summary>
		/// Returned as MapItemLevelDef[] through array covariance, while the runtime type stays
		/// AirportLevelDef[].
		/// </summary>
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			haxe.root.Array list = ((haxe.root.Array) (value) );
			int next = 0;
			int count = list.length;
			lanvetor.rambo.defData.AirportLevelDef[] result = new lanvetor.rambo.defData.AirportLevelDef[count];
			while (next < count) {
				int i = next++;
				result[i] = new lanvetor.rambo.defData.AirportLevelDef(list.__get(i));
			}
			return result;
		}
	}
}
