/*
 * Describes a map slot from a dynamic object: its type string, the prefab ids used when the slot
 * is available or unavailable, and an optional restriction. The three strings are read
 * unconditionally, and the restriction is built only when present.
 */
namespace lanvetor.rambo.defData {
	public class MapSlotDef  {
		public MapSlotDef(object value) {
			_availablePrefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "availablePrefabId", 20267624, true));
			// Without a restriction field, the restriction property returns null, so code that
			// reads it must handle null.
			if (haxe.root.Reflect.hasField(value, "restriction")) {
				_restriction = new RestrictionsDef(haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
			_type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			_unavailablePrefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "unavailablePrefabId", 924854255, true));
		}

		public string unavailablePrefabId {
			get { return _get_unavailablePrefabId(); }
		}

		public string type {
			get { return _get_type(); }
		}

		public RestrictionsDef restriction {
			get { return _get_restriction(); }
		}

		public string availablePrefabId {
			get { return _get_availablePrefabId(); }
		}

		protected string _get_availablePrefabId() {
			return this._availablePrefabId;
		}

		protected RestrictionsDef _get_restriction() {
			return this._restriction;
		}

		protected string _get_type() {
			return this._type;
		}

		protected string _get_unavailablePrefabId() {
			return this._unavailablePrefabId;
		}

		protected string _availablePrefabId;

		protected RestrictionsDef _restriction;

		protected string _type;

		protected string _unavailablePrefabId;
	}
}
