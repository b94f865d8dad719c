/*
 * Extends ResGeneratorDef and overrides _init_levels, which turns a raw array into
 * ClanFactoryLevelDef objects and returns them typed as MapItemLevelDef[].
 */
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class ClanFactoryDef : ResGeneratorDef{
		#region Block  

		public ClanFactoryDef(object value) : base(((object) (value) )){
		}
		#endregion
		protected override MapItemLevelDef[] _init_levels(object value){
			unchecked {
				// A null argument makes the length read below throw NullReferenceException.
				Array __temp_a93615 = ((Array) (value) );
				int __temp_len93616 = __temp_a93615.length;
				ClanFactoryLevelDef[] __temp_get93617 = new ClanFactoryLevelDef[__temp_len93616];
				while (( __temp_len93616-- ) > 0) {
					__temp_get93617[__temp_len93616] = new ClanFactoryLevelDef(((object) (__temp_a93615.__get(__temp_len93616)) ));
				}
				// The cast through object is checked at run time and relies on ClanFactoryLevelDef
				// being a MapItemLevelDef. The array's element type stays ClanFactoryLevelDef, so
				// storing another MapItemLevelDef subtype into it throws
				// ArrayTypeMismatchException.
				return ((MapItemLevelDef[]) ((object) (__temp_get93617)) );
			}
		}
		
	}
	
}
