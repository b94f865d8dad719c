/*
 * Describes one ad placement option parsed from a dynamic object. Required members are the
 * provider, id, placement type, reward type, an integer priority and a string-to-string parameters
 * map. Optional gating values include minimum levels, a minimum session number, paying-user and
 * enabled flags, revenue, reward count and resource, and a spawn time record. Optional members are
 * left null when their key is absent, so readers choose the default. The constructor is the sole
 * writer, and properties return stored values through protected _get_ methods.
 */
namespace lanvetor.rambo.defData {
	public class AdContentOptionDef {
		protected string _adProvider;
		/// <summary>
		/// Nullable so that a missing flag reads as null rather than false; _enabled follows the
		/// same rule.
		/// </summary>
		protected System.Nullable<bool> _enableForPayingUsers;
		protected System.Nullable<bool> _enabled;
		protected string _id;
		/// <summary>
		/// Left null when minHeadquartersLevel is absent; the other two minimum fields below behave
		/// alike.
		/// </summary>
		protected System.Nullable<int> _minHeadquartersLevel;
		protected System.Nullable<int> _minSessionNumber;
		protected System.Nullable<int> _minUserLevel;
		/// <summary>
		/// Built once in the constructor and returned by reference from parameters. A caller that
		/// changes the dictionary therefore changes what every later reader sees.
		/// </summary>
		protected System.Collections.Generic.Dictionary<string, string> _parameters;
		protected string _placementType;
		protected int _priority;
		protected System.Nullable<double> _revenue;
		protected System.Nullable<int> _rewardCount;
		protected string _rewardResource;
		protected string _rewardType;
		protected lanvetor.rambo.defData.VideoOfferSpawnTimeDef _spawnTime;
		public AdContentOptionDef(object value) {
			_adProvider = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "adProvider", 1064312116, true));
			if (haxe.root.Reflect.hasField(value, "enableForPayingUsers")) {
				_enableForPayingUsers = (System.Nullable<bool>) haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "enableForPayingUsers", 1360553544, true));
			}
			if (haxe.root.Reflect.hasField(value, "enabled")) {
				_enabled = (System.Nullable<bool>) haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "enabled", 2117141633, true));
			}
			_id = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "id", 23515, true));
			if (haxe.root.Reflect.hasField(value, "minHeadquartersLevel")) {
				_minHeadquartersLevel = (System.Nullable<int>) haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "minHeadquartersLevel", 1931506219, true)) ;
			}
			if (haxe.root.Reflect.hasField(value, "minSessionNumber")) {
				_minSessionNumber = (System.Nullable<int>) haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "minSessionNumber", 1789419981, true)) ;
			}
			if (haxe.root.Reflect.hasField(value, "minUserLevel")) {
				_minUserLevel = (System.Nullable<int>) haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "minUserLevel", 935579463, true)) ;
			}
			{
				// The parameters object is required. Its keys are listed with Reflect.fields, and
				// each value is converted to a string, so an object with keys a and b yields a
				// two-entry dictionary.
				object source = haxe.lang.Runtime.getField(value, "parameters", 1367260842, true);
				System.Collections.Generic.Dictionary<string, string> map = new System.Collections.Generic.Dictionary<string, string>();
				int index = 0;
				haxe.root.Array keys = haxe.root.Reflect.fields(source);
				while (index < keys.length) {
					string key = haxe.lang.Runtime.toString(keys.__get(index));
					++index;
					// Dictionary.Add throws ArgumentException if the same key appears twice in the
					// key list.
					map.Add(key, haxe.lang.Runtime.toString(haxe.root.Reflect.field(source, key)));
				}
				_parameters = map;
			}
			_placementType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "placementType", 1801199423, true));
			// priority is required and truncated to int: 3.6 is stored as 3.
			_priority = ((int) (haxe.lang.Runtime.getField_f(value, "priority", 993950564, true)) );
			if (haxe.root.Reflect.hasField(value, "revenue")) {
				_revenue = (System.Nullable<double>) haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "revenue", 452538844, true)) ;
			}
			if (haxe.root.Reflect.hasField(value, "rewardCount")) {
				_rewardCount = (System.Nullable<int>) haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "rewardCount", 1485948640, true)) ;
			}
			if (haxe.root.Reflect.hasField(value, "rewardResource")) {
				// rewardResource is an optional string and stays null when absent, while
				// rewardType below is always read.
				_rewardResource = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "rewardResource", 237747037, true));
			}
			_rewardType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "rewardType", 320871881, true));
			// spawnTime is parsed into VideoOfferSpawnTimeDef only when present; otherwise
			// _spawnTime stays null.
			if (haxe.root.Reflect.hasField(value, "spawnTime")) {
				_spawnTime = new lanvetor.rambo.defData.VideoOfferSpawnTimeDef(haxe.lang.Runtime.getField(value, "spawnTime", 747098088, true));
			}
		}
		public lanvetor.rambo.defData.VideoOfferSpawnTimeDef spawnTime {
			get {
				return _get_spawnTime();
			}
		}
		public string rewardType {
			get {
				return _get_rewardType();
			}
		}
		public string rewardResource {
			get {
				return _get_rewardResource();
			}
		}
		public System.Nullable<int> rewardCount {
			get {
				return _get_rewardCount();
			}
		}
		public System.Nullable<double> revenue {
			get {
				return _get_revenue();
			}
		}
		public int priority {
			get {
				return _get_priority();
			}
		}
		public string placementType {
			get {
				return _get_placementType();
			}
		}
		public System.Collections.Generic.Dictionary<string, string> parameters {
			get {
				return _get_parameters();
			}
		}
		public System.Nullable<int> minUserLevel {
			get {
				return _get_minUserLevel();
			}
		}
		public System.Nullable<int> minSessionNumber {
			get {
				return _get_minSessionNumber();
			}
		}
		public System.Nullable<int> minHeadquartersLevel {
			get {
				return _get_minHeadquartersLevel();
			}
		}
		public string id {
			get {
				return _get_id();
			}
		}
		public System.Nullable<bool> enabled {
			get {
				return _get_enabled();
			}
		}
		public System.Nullable<bool> enableForPayingUsers {
			get {
				return _get_enableForPayingUsers();
			}
		}
		public string adProvider {
			get {
				return _get_adProvider();
			}
		}
		protected string _get_adProvider() {
			return _adProvider;
		}
		protected System.Nullable<bool> _get_enableForPayingUsers() {
			return _enableForPayingUsers;
		}
		protected System.Nullable<bool> _get_enabled() {
			return _enabled;
		}
		protected string _get_id() {
			return _id;
		}
		protected System.Nullable<int> _get_minHeadquartersLevel() {
			return _minHeadquartersLevel;
		}
		protected System.Nullable<int> _get_minSessionNumber() {
			return _minSessionNumber;
		}
		protected System.Nullable<int> _get_minUserLevel() {
			return _minUserLevel;
		}
		protected System.Collections.Generic.Dictionary<string, string> _get_parameters() {
			return _parameters;
		}
		protected string _get_placementType() {
			return _placementType;
		}
		protected int _get_priority() {
			return _priority;
		}
		protected System.Nullable<double> _get_revenue() {
			return _revenue;
		}
		protected System.Nullable<int> _get_rewardCount() {
			return _rewardCount;
		}
		protected string _get_rewardResource() {
			return _rewardResource;
		}
		protected string _get_rewardType() {
			return _rewardType;
		}
		protected lanvetor.rambo.defData.VideoOfferSpawnTimeDef _get_spawnTime() {
			return _spawnTime;
		}
	}
}
