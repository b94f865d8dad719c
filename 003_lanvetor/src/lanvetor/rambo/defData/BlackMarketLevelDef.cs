/*
 * Extends the map item level with a required reputationLimits map from string keys to integers.
 * The map is built after the base constructor has consumed the same source object.
 */
namespace lanvetor.rambo.defData {
	public class BlackMarketLevelDef : lanvetor.rambo.defData.MapItemLevelDef {
		protected System.Collections.Generic.Dictionary<string, int> _reputationLimits;
		public BlackMarketLevelDef(object value) : base(value) {
			{
				// Each key from Reflect.fields maps to its value converted with toInt. An empty
				// object gives an empty dictionary, and a repeated key would make Dictionary.Add
				// throw ArgumentException.
				object source = haxe.lang.Runtime.getField(value, "reputationLimits", 418646513, true);
				System.Collections.Generic.Dictionary<string, int> map = new System.Collections.Generic.Dictionary<string, int>();
				int index = 0;
				haxe.root.Array keys = haxe.root.Reflect.fields(source);
				while (index < keys.length) {
					string key = haxe.lang.Runtime.toString(keys.__get(index));
					++index;
					map.Add(key, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(source, key)));
				}
				_reputationLimits = map;
			}
		}
		public System.Collections.Generic.Dictionary<string, int> reputationLimits {
			get {
				return _get_reputationLimits();
			}
		}
		protected System.Collections.Generic.Dictionary<string, int> _get_reputationLimits() {
			return _reputationLimits;
		}
	}
}
