/*
 * Holds one power-place row: a maximum place, read as a double and truncated to int, and a
 * percent, kept as a double.
 */
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class ClanDef_powerPlaces_element : object{
		#region Block  

		protected int _maxPlace;
		protected double _percent;
		public ClanDef_powerPlaces_element(object value){
			// A source value of 10.9 is stored as 10.
			this._maxPlace = ((int) (Runtime.getField_f(value, "maxPlace", 1856718723, true)) );
			this._percent = Runtime.getField_f(value, "percent", 2027596485, true);
		}
		#endregion
		public double percent {
			get { 
				return this._get_percent();
			}
		}
		public int maxPlace {
			get { 
				return this._get_maxPlace();
			}
		}
		protected int _get_maxPlace(){
			return this._maxPlace;
		}
		protected double _get_percent(){
			return this._percent;
		}
		
	}
	
}
