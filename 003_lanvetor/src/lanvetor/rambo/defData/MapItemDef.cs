/*
 * Reads the shared definition of a placeable map item from a dynamic object: identifiers and
 * texts, two flags, a resource cost table, experience and size, optional market, restriction and
 * prefab data, and a list of per-level definitions. The constructor reads each field once.
 * Optional fields are read only when Reflect.hasField finds them and otherwise stay null. Levels
 * are parsed through the virtual _init_levels, which subclasses override to build their own level
 * type; the base version builds levels through ChildClassFactory. Properties forward to
 * non-virtual protected getters that return the stored values.
 */
using System;

namespace lanvetor.rambo.defData {

	public class MapItemDef  {
		public MapItemDef(object value) {
			_battleType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "battleType", 1517674514, true));
			// buildCost maps each field name of the source object to its integer value. An object
			// with no fields gives an empty dictionary, and Add throws if a name repeats.
			object costSource = haxe.lang.Runtime.getField(value, "buildCost", 1644229787, true);
			System.Collections.Generic.Dictionary<string,int> costs = new System.Collections.Generic.Dictionary<string,int>();
			haxe.root.Array costKeys = haxe.root.Reflect.fields(costSource);
			int keyIndex = 0;
			while (keyIndex < costKeys.length) {
				string key = haxe.lang.Runtime.toString(costKeys.__get(keyIndex));
				keyIndex++;
				costs.Add(key, haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(costSource, key)));
			}
			_buildCost = costs;
			// When buildDuration is absent, the nullable field stays null, so readers can tell a
			// missing duration apart from an explicit 0.
			if (haxe.root.Reflect.hasField(value, "buildDuration")) {
				_buildDuration = haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "buildDuration", 257852578, true));
			}
			// buildExp is required and is read as a double, then truncated by the cast, so 12.8
			// becomes 12.
			_buildExp = (int)haxe.lang.Runtime.getField_f(value, "buildExp", 1403820559, true);
			_canBuy = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "canBuy", 941289750, true));
			_canMove = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "canMove", 1723386689, true));
			_desc = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			if (haxe.root.Reflect.hasField(value, "destroyedPrefabId")) {
				_destroyedPrefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "destroyedPrefabId", 1627238520, true));
			}
			_icon = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			// The levels field is cast to Array here and again inside _init_levels. The call is
			// virtual and happens in the base constructor, so an override runs before its own
			// class's constructor body and sees that class's fields still at their defaults.
			_levels = _init_levels((haxe.root.Array)haxe.lang.Runtime.getField(value, "levels", 609205871, true));
			_marketType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "marketType", 193340054, true));
			// marketWeight is nullable like buildDuration, so a missing weight is null, not 0.
			if (haxe.root.Reflect.hasField(value, "marketWeight")) {
				_marketWeight = haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "marketWeight", 1035227220, true));
			}
			_name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			if (haxe.root.Reflect.hasField(value, "openGraph")) {
				_openGraph = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "openGraph", 219119396, true));
			}
			if (haxe.root.Reflect.hasField(value, "preloadPrefabId")) {
				_preloadPrefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "preloadPrefabId", 93532264, true));
			}
			// restriction is built only when the field is present, so the restriction property may
			// return null and callers must check for it.
			if (haxe.root.Reflect.hasField(value, "restriction")) {
				_restriction = new RestrictionsDef(haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
			_shortDesc = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "shortDesc", 321453293, true));
			_size = (int)haxe.lang.Runtime.getField_f(value, "size", 1280549057, true);
			if (haxe.root.Reflect.hasField(value, "slotType")) {
				_slotType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "slotType", 548525016, true));
			}
			_type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "type", 1292432058, true));
		}

		public string type {
			get { return _get_type(); }
		}

		public string slotType {
			get { return _get_slotType(); }
		}

		public int size {
			get { return _get_size(); }
		}

		public string shortDesc {
			get { return _get_shortDesc(); }
		}

		public RestrictionsDef restriction {
			get { return _get_restriction(); }
		}

		public string preloadPrefabId {
			get { return _get_preloadPrefabId(); }
		}

		public string openGraph {
			get { return _get_openGraph(); }
		}

		public string name {
			get { return _get_name(); }
		}

		/// <summary>
		/// Null when the source object had no marketWeight field.
		/// </summary>
		public int? marketWeight {
			get { return _get_marketWeight(); }
		}

		public string marketType {
			get { return _get_marketType(); }
		}

		/// <summary>
		/// Holds whatever array _init_levels returned. For a subclass, its runtime type is that
		/// subclass's level array, for example MineLevelDef[].
		/// </summary>
		public lanvetor.rambo.defData.MapItemLevelDef[] levels {
			get { return _get_levels(); }
		}

		public string icon {
			get { return _get_icon(); }
		}

		public string destroyedPrefabId {
			get { return _get_destroyedPrefabId(); }
		}

		public string desc {
			get { return _get_desc(); }
		}

		public bool canMove {
			get { return _get_canMove(); }
		}

		public bool canBuy {
			get { return _get_canBuy(); }
		}

		public int buildExp {
			get { return _get_buildExp(); }
		}

		/// <summary>
		/// Null when the source had no buildDuration field.
		/// </summary>
		public int? buildDuration {
			get { return _get_buildDuration(); }
		}

		/// <summary>
		/// Returns the stored dictionary itself, so a caller's changes reach every reader of this
		/// definition.
		/// </summary>
		public System.Collections.Generic.Dictionary<string,int> buildCost {
			get { return _get_buildCost(); }
		}

		public string battleType {
			get { return _get_battleType(); }
		}

		protected string _get_battleType() {
			return this._battleType;
		}

		protected System.Collections.Generic.Dictionary<string,int> _get_buildCost() {
			return this._buildCost;
		}

		protected int? _get_buildDuration() {
			return this._buildDuration;
		}

		protected int _get_buildExp() {
			return this._buildExp;
		}

		protected bool _get_canBuy() {
			return this._canBuy;
		}

		protected bool _get_canMove() {
			return this._canMove;
		}

		protected string _get_desc() {
			return this._desc;
		}

		protected string _get_destroyedPrefabId() {
			return this._destroyedPrefabId;
		}

		protected string _get_icon() {
			return this._icon;
		}

		protected lanvetor.rambo.defData.MapItemLevelDef[] _get_levels() {
			return this._levels;
		}

		/// <summary>
		/// Builds one level per source element, in source order, walking the indices from last to
		/// first; an empty list gives a zero-length array. Each element goes to ChildClassFactory
		/// with the MapItemLevelDef type name and the result is cast, so the factory must return
		/// that type or a subclass.
		/// </summary>
		protected virtual lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			haxe.root.Array items = (haxe.root.Array)value;
			int count = items.length;
			lanvetor.rambo.defData.MapItemLevelDef[] levels = new lanvetor.rambo.defData.MapItemLevelDef[count];
			while (count-- > 0) {
				levels[count] = (lanvetor.rambo.defData.MapItemLevelDef)ChildClassFactory.create<object>("lanvetor.rambo.defData.MapItemLevelDef", items.__get(count));
			}
			return levels;
		}

		protected string _get_marketType() {
			return this._marketType;
		}

		protected int? _get_marketWeight() {
			return this._marketWeight;
		}

		protected string _get_name() {
			return this._name;
		}

		protected string _get_openGraph() {
			return this._openGraph;
		}

		protected string _get_preloadPrefabId() {
			return this._preloadPrefabId;
		}

		protected RestrictionsDef _get_restriction() {
			return this._restriction;
		}

		protected string _get_shortDesc() {
			return this._shortDesc;
		}

		protected int _get_size() {
			return this._size;
		}

		protected string _get_slotType() {
			return this._slotType;
		}

		protected string _get_type() {
			return this._type;
		}

		protected string _battleType;

		protected System.Collections.Generic.Dictionary<string,int> _buildCost;

		protected int? _buildDuration;

		protected int _buildExp;

		protected bool _canBuy;

		protected bool _canMove;

		protected string _desc;

		protected string _destroyedPrefabId;

		protected string _icon;

		protected lanvetor.rambo.defData.MapItemLevelDef[] _levels;

		protected string _marketType;

		protected int? _marketWeight;

		protected string _name;

		protected string _openGraph;

		protected string _preloadPrefabId;

		protected RestrictionsDef _restriction;

		protected string _shortDesc;

		protected int _size;

		protected string _slotType;

		protected string _type;
	}
}
