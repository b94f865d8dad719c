/*
 * Adds a double speedUpCostMultiplier to the level data read by ResGeneratorLevelDef.
 */
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class ClanFactoryLevelDef : ResGeneratorLevelDef{
		#region Block  

		protected double _speedUpCostMultiplier;
		public ClanFactoryLevelDef(object value) : base(((object) (value) )){
			// This runs after the base constructor has processed the same raw value, so the base
			// fields are already set.
			this._speedUpCostMultiplier = Runtime.getField_f(value, "speedUpCostMultiplier", 1800593808, true);
		}
		#endregion
		public double speedUpCostMultiplier {
			get { 
				return this._get_speedUpCostMultiplier();
			}
		}
		protected double _get_speedUpCostMultiplier(){
			return this._speedUpCostMultiplier;
		}
		
	}
	
}
