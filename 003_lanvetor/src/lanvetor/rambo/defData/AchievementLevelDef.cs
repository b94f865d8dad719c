/*
 * Describes one achievement level: a count, an optional description and a reward amount, all
 * copied from the source object at construction.
 */
namespace lanvetor.rambo.defData {
	public class AchievementLevelDef {
		protected int _count;
		protected string _desc;
		protected int _realReward;
		public AchievementLevelDef(object value) {
			_count = ((int) (haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)) );
			// desc is optional and stays null when absent. count and realReward are always read
			// and truncated to int.
			if (haxe.root.Reflect.hasField(value, "desc")) {
				_desc = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			}
			_realReward = ((int) (haxe.lang.Runtime.getField_f(value, "realReward", 1363260781, true)) );
		}
		public int realReward {
			get {
				return _get_realReward();
			}
		}
		public string desc {
			get {
				return _get_desc();
			}
		}
		public int count {
			get {
				return _get_count();
			}
		}
		protected int _get_count() {
			return _count;
		}
		protected string _get_desc() {
			return _desc;
		}
		protected int _get_realReward() {
			return _realReward;
		}
	}
}
