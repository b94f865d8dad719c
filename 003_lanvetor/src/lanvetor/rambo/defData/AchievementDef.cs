/*
 * Wraps one achievement record read from a dynamic object. The constructor copies each field once
 * into protected storage, and each public property returns that value through a protected _get_
 * method. The nested logic record is parsed straight away into AchievementDef_logic, so the whole
 * tree is built along with this object. Nothing in the class writes a field after construction.
 */
namespace lanvetor.rambo.defData {
	public class AchievementDef {
		protected string _desc;
		protected string _kind;
		protected lanvetor.rambo.defData.AchievementDef_logic _logic;
		protected string _name;
		/// <summary>
		/// Stays null when the source has no oneBasedDisplay key, so callers can tell an absent
		/// flag from an explicit false.
		/// </summary>
		protected System.Nullable<bool> _oneBasedDisplay;
		protected string _openGraphDesc;
		protected int _weight;
		public AchievementDef(object value) {
			_desc = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			_kind = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "kind", 1191829844, true));
			_logic = new lanvetor.rambo.defData.AchievementDef_logic(haxe.lang.Runtime.getField(value, "logic", 2029246814, true));
			_name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			// This is the only optional field here; the other six are read without a presence
			// check.
			if (haxe.root.Reflect.hasField(value, "oneBasedDisplay")) {
				_oneBasedDisplay = (System.Nullable<bool>) haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "oneBasedDisplay", 120106709, true));
			}
			_openGraphDesc = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "openGraphDesc", 199715733, true));
			// The number is cast to int, which truncates toward zero: a weight of 2.9 becomes 2,
			// and -1.5 becomes -1.
			_weight = ((int) (haxe.lang.Runtime.getField_f(value, "weight", 27685240, true)) );
		}
		public int weight {
			get {
				return _get_weight();
			}
		}
		public string openGraphDesc {
			get {
				return _get_openGraphDesc();
			}
		}
		public System.Nullable<bool> oneBasedDisplay {
			get {
				return _get_oneBasedDisplay();
			}
		}
		public string name {
			get {
				return _get_name();
			}
		}
		public lanvetor.rambo.defData.AchievementDef_logic logic {
			get {
				return _get_logic();
			}
		}
		public string kind {
			get {
				return _get_kind();
			}
		}
		public string desc {
			get {
				return _get_desc();
			}
		}
		protected string _get_desc() {
			return _desc;
		}
		protected string _get_kind() {
			return _kind;
		}
		protected lanvetor.rambo.defData.AchievementDef_logic _get_logic() {
			return _logic;
		}
		protected string _get_name() {
			return _name;
		}
		protected System.Nullable<bool> _get_oneBasedDisplay() {
			return _oneBasedDisplay;
		}
		protected string _get_openGraphDesc() {
			return _openGraphDesc;
		}
		protected int _get_weight() {
			return _weight;
		}
	}
}
