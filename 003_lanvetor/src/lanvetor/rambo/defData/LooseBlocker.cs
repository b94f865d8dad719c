/*
 * Stores two integers, a loss limit and an upper level, read once from a dynamic object and
 * exposed read-only.
 */
namespace lanvetor.rambo.defData {
	public class LooseBlocker  {
		public LooseBlocker(object value) {
			// The int casts drop any fraction, so 2.5 becomes 2.
			_maxLoosings = (int)haxe.lang.Runtime.getField_f(value, "maxLoosings", 2101979644, true);
			_upperLevel = (int)haxe.lang.Runtime.getField_f(value, "upperLevel", 871377090, true);
		}

		public int upperLevel {
			get { return _get_upperLevel(); }
		}

		public int maxLoosings {
			get { return _get_maxLoosings(); }
		}

		protected int _get_maxLoosings() {
			return this._maxLoosings;
		}

		protected int _get_upperLevel() {
			return this._upperLevel;
		}

		protected int _maxLoosings;

		protected int _upperLevel;
	}
}
