/*
 * Describes one grade of a clan perk. It holds an int cost map built from the nested cost object,
 * an int exp, the perkId string, an int requiredLaboratoryLevel and a double researchTime. None of
 * these fields is guarded by Reflect.hasField, so every one is read unconditionally.
 */
using haxe.root;
using haxe.lang;
using System.Collections.Generic;
namespace lanvetor.rambo.defData{
	public class ClanPerkGradeDef : object{
		#region Block  

		protected Dictionary<string,int> _cost;
		protected int _exp;
		protected string _perkId;
		protected int _requiredLaboratoryLevel;
		protected double _researchTime;
		public ClanPerkGradeDef(object value){
			unchecked {
				// The keys of cost are the nested object's field names from Reflect.fields. A
				// repeated name would make Add throw ArgumentException.
				object value1 = Runtime.getField(value, "cost", 1103412813, true);
				Dictionary<string,int> __temp_get93623 = new Dictionary<string,int>();
				int __temp_i15688 = 0;
				Array __temp_array15689 = ((Array) (Reflect.fields(value1)) );
				while (( __temp_i15688 < __temp_array15689.length )) {
					string __temp_key15690 = ((string) (Runtime.toString(__temp_array15689.__get(__temp_i15688))) );
					__temp_i15688++;
					__temp_get93623.Add(__temp_key15690, ((int) (Runtime.toInt(Reflect.field(value1, __temp_key15690))) ));
				}
				this._cost = __temp_get93623;
			}
			this._exp = ((int) (Runtime.getField_f(value, "exp", 5049501, true)) );
			// Runtime.toString converts the raw value to a string.
			this._perkId = ((string) (Runtime.toString(Runtime.getField(value, "perkId", 991741033, true))) );
			// This is truncated like exp, while researchTime below stays a double and keeps its
			// fraction.
			this._requiredLaboratoryLevel = ((int) (Runtime.getField_f(value, "requiredLaboratoryLevel", 1055700914, true)) );
			this._researchTime = Runtime.getField_f(value, "researchTime", 422874376, true);
		}
		#endregion
		public double researchTime {
			get { 
				return this._get_researchTime();
			}
		}
		public int requiredLaboratoryLevel {
			get { 
				return this._get_requiredLaboratoryLevel();
			}
		}
		public string perkId {
			get { 
				return this._get_perkId();
			}
		}
		public int exp {
			get { 
				return this._get_exp();
			}
		}
		/// <summary>
		/// This returns the live cost dictionary, not a copy.
		/// </summary>
		public Dictionary<string, int> cost {
			get { 
				return this._get_cost();
			}
		}
		protected Dictionary<string,int> _get_cost(){
			return this._cost;
		}
		protected int _get_exp(){
			return this._exp;
		}
		protected string _get_perkId(){
			return this._perkId;
		}
		protected int _get_requiredLaboratoryLevel(){
			return this._requiredLaboratoryLevel;
		}
		protected double _get_researchTime(){
			return this._researchTime;
		}
		
	}
	
}
