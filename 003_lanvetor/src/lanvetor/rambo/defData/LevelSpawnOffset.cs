/*
 * Holds three integer limits read once from a dynamic object: a minimum and maximum enemy offset
 * and a maximum player level. Each property hands back its stored value through a protected
 * getter.
 */
namespace lanvetor.rambo.defData {
	public class LevelSpawnOffset  {
		public LevelSpawnOffset(object value) {
			// getField_f returns a double, and the int cast drops any fraction toward zero, so 3.7
			// is stored as 3.
			_maxEnemyOffset = (int)haxe.lang.Runtime.getField_f(value, "maxEnemyOffset", 1335626679, true);
			_maxPlayerLevel = (int)haxe.lang.Runtime.getField_f(value, "maxPlayerLevel", 15450655, true);
			_minEnemyOffset = (int)haxe.lang.Runtime.getField_f(value, "minEnemyOffset", 1814409097, true);
		}

		public int minEnemyOffset {
			get { return _get_minEnemyOffset(); }
		}

		public int maxPlayerLevel {
			get { return _get_maxPlayerLevel(); }
		}

		public int maxEnemyOffset {
			get { return _get_maxEnemyOffset(); }
		}

		protected int _get_maxEnemyOffset() {
			return this._maxEnemyOffset;
		}

		protected int _get_maxPlayerLevel() {
			return this._maxPlayerLevel;
		}

		protected int _get_minEnemyOffset() {
			return this._minEnemyOffset;
		}

		protected int _maxEnemyOffset;

		protected int _maxPlayerLevel;

		protected int _minEnemyOffset;
	}
}
