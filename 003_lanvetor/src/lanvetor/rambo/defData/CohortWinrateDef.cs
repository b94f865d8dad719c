/*
 * Holds one double, maxWinrate, which the constructor reads from a dynamic object and the property
 * returns unchanged.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class CohortWinrateDef {
		
		public CohortWinrateDef(object value) {
			this._maxWinrate = ((double)(Runtime.getField_f(value, "maxWinrate", 1540338360, true)) );
		}
		
		public double maxWinrate {
			get {
				return this._get_maxWinrate();
			}
		}
		
		protected double _get_maxWinrate() {
			return this._maxWinrate;
		}
		
		protected double _maxWinrate;
		
	}
}
