/*
 * Holds the definition of an action read from a dynamic object. It has required numeric and text
 * settings, several optional ones, and an optional array of per-level records built as
 * ActionLevelDef. The constructor is the only writer, and each public property forwards to a
 * protected _get_ method that returns the stored value unchanged. Optional integers are kept as
 * Nullable<int>, so an absent setting stays distinguishable from zero.
 */
namespace lanvetor.rambo.defData {
	public class ActionDef {
		protected int _cost;
		protected int _costInc;
		protected int _delay;
		protected string _desc;
		protected string _icon;
		protected lanvetor.rambo.defData.ActionLevelDef[] _levels;
		/// <summary>
		/// Null when the source lacks moveSpeedup; _rangeUnits and _shotSpeedup below follow the
		/// same rule.
		/// </summary>
		protected System.Nullable<int> _moveSpeedup;
		protected string _name;
		protected int _period;
		/// <summary>
		/// Left null when the source omits prefabId; _unit behaves the same way.
		/// </summary>
		protected string _prefabId;
		protected int _range;
		protected System.Nullable<int> _rangeUnits;
		protected System.Nullable<int> _shotSpeedup;
		protected int _spread;
		protected string _unit;
		/// <summary>
		/// Nine fields are required and read unconditionally: cost, costInc, delay, desc, icon,
		/// name, period, range and spread. Each numeric one is truncated to int, so a cost of 10.7
		/// is stored as 10.
		/// </summary>
		public ActionDef(object value) {
			_cost = ((int) (haxe.lang.Runtime.getField_f(value, "cost", 1103412813, true)) );
			_costInc = ((int) (haxe.lang.Runtime.getField_f(value, "costInc", 2053321873, true)) );
			_delay = ((int) (haxe.lang.Runtime.getField_f(value, "delay", 1462163331, true)) );
			_desc = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			_icon = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			// levels is optional. Without the key, _levels stays null, while an empty array gives
			// a zero-length array, so callers must handle both cases.
			if (haxe.root.Reflect.hasField(value, "levels")) {
				haxe.root.Array list = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "levels", 609205871, true)) );
				int next = 0;
				int count = list.length;
				lanvetor.rambo.defData.ActionLevelDef[] result = new lanvetor.rambo.defData.ActionLevelDef[count];
				while (next < count) {
					int i = next++;
					result[i] = new lanvetor.rambo.defData.ActionLevelDef(list.__get(i));
				}
				_levels = result;
			}
			if (haxe.root.Reflect.hasField(value, "moveSpeedup")) {
				// toInt yields a plain int before it is wrapped in Nullable<int>, so a present key
				// always gives a non-null value here.
				_moveSpeedup = (System.Nullable<int>) haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "moveSpeedup", 958424721, true)) ;
			}
			_name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			_period = ((int) (haxe.lang.Runtime.getField_f(value, "period", 991650049, true)) );
			if (haxe.root.Reflect.hasField(value, "prefabId")) {
				_prefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "prefabId", 1744026495, true));
			}
			_range = ((int) (haxe.lang.Runtime.getField_f(value, "range", 1679795645, true)) );
			if (haxe.root.Reflect.hasField(value, "rangeUnits")) {
				_rangeUnits = (System.Nullable<int>) haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "rangeUnits", 2039629426, true)) ;
			}
			if (haxe.root.Reflect.hasField(value, "shotSpeedup")) {
				_shotSpeedup = (System.Nullable<int>) haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "shotSpeedup", 296252360, true)) ;
			}
			_spread = ((int) (haxe.lang.Runtime.getField_f(value, "spread", 1133691507, true)) );
			if (haxe.root.Reflect.hasField(value, "unit")) {
				_unit = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "unit", 1302973060, true));
			}
		}
		public string unit {
			get {
				return _get_unit();
			}
		}
		public int spread {
			get {
				return _get_spread();
			}
		}
		public System.Nullable<int> shotSpeedup {
			get {
				return _get_shotSpeedup();
			}
		}
		public System.Nullable<int> rangeUnits {
			get {
				return _get_rangeUnits();
			}
		}
		public int range {
			get {
				return _get_range();
			}
		}
		public string prefabId {
			get {
				return _get_prefabId();
			}
		}
		public int period {
			get {
				return _get_period();
			}
		}
		public string name {
			get {
				return _get_name();
			}
		}
		public System.Nullable<int> moveSpeedup {
			get {
				return _get_moveSpeedup();
			}
		}
		public lanvetor.rambo.defData.ActionLevelDef[] levels {
			get {
				return _get_levels();
			}
		}
		public string icon {
			get {
				return _get_icon();
			}
		}
		public string desc {
			get {
				return _get_desc();
			}
		}
		public int delay {
			get {
				return _get_delay();
			}
		}
		public int costInc {
			get {
				return _get_costInc();
			}
		}
		public int cost {
			get {
				return _get_cost();
			}
		}
		protected int _get_cost() {
			return _cost;
		}
		protected int _get_costInc() {
			return _costInc;
		}
		protected int _get_delay() {
			return _delay;
		}
		protected string _get_desc() {
			return _desc;
		}
		protected string _get_icon() {
			return _icon;
		}
		protected lanvetor.rambo.defData.ActionLevelDef[] _get_levels() {
			return _levels;
		}
		protected System.Nullable<int> _get_moveSpeedup() {
			return _moveSpeedup;
		}
		protected string _get_name() {
			return _name;
		}
		protected int _get_period() {
			return _period;
		}
		protected string _get_prefabId() {
			return _prefabId;
		}
		protected int _get_range() {
			return _range;
		}
		protected System.Nullable<int> _get_rangeUnits() {
			return _rangeUnits;
		}
		protected System.Nullable<int> _get_shotSpeedup() {
			return _shotSpeedup;
		}
		protected int _get_spread() {
			return _spread;
		}
		protected string _get_unit() {
			return _unit;
		}
	}
}
