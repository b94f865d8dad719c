/*
 * Extends HeadquartersLevelDef with two clan war reward maps, clanWarPerWinReward and
 * clanWarReward. Each is keyed by the field names of a nested object and holds int values. The
 * base constructor runs on the same raw value before either map is built.
 */
using haxe.root;
using haxe.lang;
using System.Collections.Generic;
namespace lanvetor.rambo.defData{
	public class ClanHeadquartersLevelDef : HeadquartersLevelDef{
		#region Block  

		protected Dictionary<string,int> _clanWarPerWinReward;
		protected Dictionary<string,int> _clanWarReward;
		public ClanHeadquartersLevelDef(object value) : base(((object) (value) )){
			unchecked {
				// Each field of the nested object becomes one entry, so a field named k holding 40
				// becomes the pair k → 40. Runtime.toInt converts the value, and Add throws
				// ArgumentException on a repeated key.
				object value1 = Runtime.getField(value, "clanWarPerWinReward", 680699424, true);
				Dictionary<string,int> __temp_get93621 = new Dictionary<string,int>();
				int __temp_i15682 = 0;
				Array __temp_array15683 = ((Array) (Reflect.fields(value1)) );
				while (( __temp_i15682 < __temp_array15683.length )) {
					string __temp_key15684 = ((string) (Runtime.toString(__temp_array15683.__get(__temp_i15682))) );
					__temp_i15682++;
					__temp_get93621.Add(__temp_key15684, ((int) (Runtime.toInt(Reflect.field(value1, __temp_key15684))) ));
				}
				this._clanWarPerWinReward = __temp_get93621;
			}
			unchecked {
				// This is built the same way as clanWarPerWinReward, from a separate nested
				// object.
				object value2 = Runtime.getField(value, "clanWarReward", 1256082433, true);
				Dictionary<string,int> __temp_get93622 = new Dictionary<string,int>();
				int __temp_i15685 = 0;
				Array __temp_array15686 = ((Array) (Reflect.fields(value2)) );
				while (( __temp_i15685 < __temp_array15686.length )) {
					string __temp_key15687 = ((string) (Runtime.toString(__temp_array15686.__get(__temp_i15685))) );
					__temp_i15685++;
					__temp_get93622.Add(__temp_key15687, ((int) (Runtime.toInt(Reflect.field(value2, __temp_key15687))) ));
				}
				this._clanWarReward = __temp_get93622;
			}
		}
		#endregion
		/// <summary>
		/// This returns the stored dictionary, not a copy.
		/// </summary>
		public Dictionary<string, int> clanWarReward {
			get { 
				return this._get_clanWarReward();
			}
		}
		public Dictionary<string, int> clanWarPerWinReward {
			get { 
				return this._get_clanWarPerWinReward();
			}
		}
		protected Dictionary<string,int> _get_clanWarPerWinReward(){
			return this._clanWarPerWinReward;
		}
		protected Dictionary<string,int> _get_clanWarReward(){
			return this._clanWarReward;
		}
		
	}
	
}
