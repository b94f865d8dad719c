/*
 * Stores a minimum level and two integer values named pve and pvp, each read once from a dynamic
 * object.
 */
namespace lanvetor.rambo.defData {
	public class LevelSpawnRatio  {
		public LevelSpawnRatio(object value) {
			// Each value is read as a double and truncated by the int cast, so 4.9 becomes 4.
			_minLevel = (int)haxe.lang.Runtime.getField_f(value, "minLevel", 1771733650, true);
			_pve = (int)haxe.lang.Runtime.getField_f(value, "pve", 5596063, true);
			_pvp = (int)haxe.lang.Runtime.getField_f(value, "pvp", 5596074, true);
		}

		public int pvp {
			get { return _get_pvp(); }
		}

		public int pve {
			get { return _get_pve(); }
		}

		public int minLevel {
			get { return _get_minLevel(); }
		}

		protected int _get_minLevel() {
			return this._minLevel;
		}

		protected int _get_pve() {
			return this._pve;
		}

		protected int _get_pvp() {
			return this._pvp;
		}

		protected int _minLevel;

		protected int _pve;

		protected int _pvp;
	}
}
