/*
 * Extends ResourceStorageBaseDef and overrides _init_levels to turn a raw array into
 * ClanHeadquartersLevelDef objects.
 */
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class ClanHeadquartersDef : ResourceStorageBaseDef{
		#region Block  

		public ClanHeadquartersDef(object value) : base(((object) (value) )){
		}
		#endregion
		protected override MapItemLevelDef[] _init_levels(object value){
			unchecked {
				Array __temp_a93618 = ((Array) (value) );
				// This uses the same reverse fill and covariant return as ClanFactoryDef. An empty
				// array yields a zero-length result, and a null argument makes the length read
				// throw.
				int __temp_len93619 = __temp_a93618.length;
				ClanHeadquartersLevelDef[] __temp_get93620 = new ClanHeadquartersLevelDef[__temp_len93619];
				while (( __temp_len93619-- ) > 0) {
					__temp_get93620[__temp_len93619] = new ClanHeadquartersLevelDef(((object) (__temp_a93618.__get(__temp_len93619)) ));
				}
				return ((MapItemLevelDef[]) ((object) (__temp_get93620)) );
			}
		}
		
	}
	
}
