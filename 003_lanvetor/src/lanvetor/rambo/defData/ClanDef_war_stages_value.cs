/*
 * Holds one war stage: attacks, truncated to int from getField_f, and duration, kept as a double.
 */
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class ClanDef_war_stages_value : object{
		#region Block  

		protected int _attacks;
		protected double _duration;
		public ClanDef_war_stages_value(object value){
			// An attacks value of 2.5 is stored as 2.
			this._attacks = ((int) (Runtime.getField_f(value, "attacks", 770462635, true)) );
			this._duration = Runtime.getField_f(value, "duration", 344854356, true);
		}
		#endregion
		public double duration {
			get { 
				return this._get_duration();
			}
		}
		public int attacks {
			get { 
				return this._get_attacks();
			}
		}
		protected int _get_attacks(){
			return this._attacks;
		}
		protected double _get_duration(){
			return this._duration;
		}
		
	}
	
}
