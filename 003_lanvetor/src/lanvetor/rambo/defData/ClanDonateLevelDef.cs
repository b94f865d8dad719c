/*
 * Describes one clan donate level from a raw object. It holds an int exp, a map of per-resource
 * int limits, a map of per-resource double exchange rates, and optional rewards. Both maps are
 * built by listing the nested object's field names with Reflect.fields, so their keys are whatever
 * names the source holds. The rewards array exists only when the source has a rewards field.
 */
using haxe.root;
using haxe.lang;
using System.Collections.Generic;
namespace lanvetor.rambo.defData{
	public class ClanDonateLevelDef : object{
		#region Block  

		protected int _exp;
		protected Dictionary<string,int> _limitResources;
		protected Dictionary<string,double> _resourceToExpExchange;
		protected ClanDonateLevelRewardDef[] _rewards;
		public ClanDonateLevelDef(object value){
			// The double is truncated, so 149.8 becomes 149.
			this._exp = ((int) (Runtime.getField_f(value, "exp", 5049501, true)) );
			unchecked {
				object value1 = Runtime.getField(value, "limitResources", 336615722, true);
				Dictionary<string,int> __temp_get93610 = new Dictionary<string,int>();
				int __temp_i15676 = 0;
				Array __temp_array15677 = ((Array) (Reflect.fields(value1)) );
				while (( __temp_i15676 < __temp_array15677.length )) {
					string __temp_key15678 = ((string) (Runtime.toString(__temp_array15677.__get(__temp_i15676))) );
					__temp_i15676++;
					// Runtime.toInt converts each limit. A repeated name would make Add throw
					// ArgumentException.
					__temp_get93610.Add(__temp_key15678, ((int) (Runtime.toInt(Reflect.field(value1, __temp_key15678))) ));
				}
				this._limitResources = __temp_get93610;
			}
			unchecked {
				object value2 = Runtime.getField(value, "resourceToExpExchange", 1754069111, true);
				Dictionary<string,double> __temp_get93611 = new Dictionary<string,double>();
				int __temp_i15679 = 0;
				Array __temp_array15680 = ((Array) (Reflect.fields(value2)) );
				while (( __temp_i15679 < __temp_array15680.length )) {
					string __temp_key15681 = ((string) (Runtime.toString(__temp_array15680.__get(__temp_i15679))) );
					__temp_i15679++;
					__temp_get93611.Add(__temp_key15681, ((double) (Runtime.toDouble(Reflect.field(value2, __temp_key15681))) ));
				}
				this._resourceToExpExchange = __temp_get93611;
			}
			// Without a rewards field, _rewards stays null rather than empty. An empty source
			// array instead gives a zero-length array, so callers must tell the two apart.
			if ((Reflect.hasField(value, "rewards") == true)) {
				unchecked {
					Array __temp_a93612 = ((Array) (Runtime.getField(value, "rewards", 733865508, true)) );
					int __temp_len93613 = __temp_a93612.length;
					ClanDonateLevelRewardDef[] __temp_get93614 = new ClanDonateLevelRewardDef[__temp_len93613];
					while (( __temp_len93613-- ) > 0) {
						__temp_get93614[__temp_len93613] = new ClanDonateLevelRewardDef(((object) (__temp_a93612.__get(__temp_len93613)) ));
					}
					this._rewards = __temp_get93614;
				}
				
			}
			
		}
		#endregion
		/// <summary>
		/// This may return null when the source had no rewards field.
		/// </summary>
		public ClanDonateLevelRewardDef[] rewards {
			get { 
				return this._get_rewards();
			}
		}
		public Dictionary<string, double> resourceToExpExchange {
			get { 
				return this._get_resourceToExpExchange();
			}
		}
		public Dictionary<string, int> limitResources {
			get { 
				return this._get_limitResources();
			}
		}
		public int exp {
			get { 
				return this._get_exp();
			}
		}
		protected int _get_exp(){
			return this._exp;
		}
		protected Dictionary<string,int> _get_limitResources(){
			return this._limitResources;
		}
		protected Dictionary<string,double> _get_resourceToExpExchange(){
			return this._resourceToExpExchange;
		}
		protected ClanDonateLevelRewardDef[] _get_rewards(){
			return this._rewards;
		}
		
	}
	
}
