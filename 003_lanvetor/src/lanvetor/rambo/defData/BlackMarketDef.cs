/*
 * Black market map item definition that keeps the base fields. It overrides level parsing so that
 * each entry of the given array becomes a BlackMarketLevelDef.
 */
namespace lanvetor.rambo.defData {
	public class BlackMarketDef : lanvetor.rambo.defData.MapItemDef {
		public BlackMarketDef(object value) : base(value) {
		}
		/// <summary>
		/// The value is cast directly to haxe.root.Array, and source element i becomes result[i].
		/// </summary>
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			haxe.root.Array list = ((haxe.root.Array) (value) );
			int next = 0;
			int count = list.length;
			lanvetor.rambo.defData.BlackMarketLevelDef[] result = new lanvetor.rambo.defData.BlackMarketLevelDef[count];
			while (next < count) {
				int i = next++;
				result[i] = new lanvetor.rambo.defData.BlackMarketLevelDef(list.__get(i));
			}
			return result;
		}
	}
}
