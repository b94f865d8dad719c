/*
 * Reads one war-points multiplier entry. fromHpPct is required and truncated to int, so 49.9
 * becomes 49, while multiplier is kept as a double.
 */
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class WarPointsMultiplierDef {
		
		public WarPointsMultiplierDef(object value) {
			this._fromHpPct = ((int) (global::haxe.lang.Runtime.getField_f(value, "fromHpPct", 1618620207, true)) );
			this._multiplier = global::haxe.lang.Runtime.getField_f(value, "multiplier", 18409345, true);
		}
		
		
		public double multiplier {
			get {
				return this._get_multiplier();
			}
			
		}
		
		
		public int fromHpPct {
			get {
				return this._get_fromHpPct();
			}
			
		}
		
		
		protected int _get_fromHpPct() {
			return this._fromHpPct;
		}
		
		
		protected double _get_multiplier() {
			return this._multiplier;
		}
		
		
		 protected int _fromHpPct;
		
		 protected double _multiplier;
		
	}
}
