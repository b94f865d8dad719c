/*
 * Holds the prefab id for one item state and an optional extra prefab id. The extra id stays null
 * when the source lacks extraPrefabId, while prefabId is read without a check.
 */
namespace lanvetor.rambo.defData {
	public class MapItemStateDef  {
		public MapItemStateDef(object value) {
			if (haxe.root.Reflect.hasField(value, "extraPrefabId")) {
				_extraPrefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "extraPrefabId", 196944431, true));
			}
			_prefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "prefabId", 1744026495, true));
		}

		public string prefabId {
			get { return _get_prefabId(); }
		}

		public string extraPrefabId {
			get { return _get_extraPrefabId(); }
		}

		protected string _get_extraPrefabId() {
			return this._extraPrefabId;
		}

		protected string _get_prefabId() {
			return this._prefabId;
		}

		protected string _extraPrefabId;

		protected string _prefabId;
	}
}
