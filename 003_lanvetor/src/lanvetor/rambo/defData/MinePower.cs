/*
 * Holds a minimum and a maximum power, read once as integers from a dynamic object; the int casts
 * drop any fraction in the source values.
 */
namespace lanvetor.rambo.defData {
	public class MinePower  {
		public MinePower(object value) {
			_maxPower = (int)haxe.lang.Runtime.getField_f(value, "maxPower", 1891081921, true);
			_minPower = (int)haxe.lang.Runtime.getField_f(value, "minPower", 1037154579, true);
		}

		public int minPower {
			get { return _get_minPower(); }
		}

		public int maxPower {
			get { return _get_maxPower(); }
		}

		protected int _get_maxPower() {
			return this._maxPower;
		}

		protected int _get_minPower() {
			return this._minPower;
		}

		protected int _maxPower;

		protected int _minPower;
	}
}
