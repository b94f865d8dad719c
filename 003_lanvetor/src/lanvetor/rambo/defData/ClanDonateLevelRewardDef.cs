/*
 * Pairs a reward count, truncated to int, with a ClanDonateLevelRewardDef_type built from the raw
 * type object.
 */
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class ClanDonateLevelRewardDef : object{
		#region Block  

		protected int _count;
		protected ClanDonateLevelRewardDef_type _type;
		public ClanDonateLevelRewardDef(object value){
			this._count = ((int) (Runtime.getField_f(value, "count", 1248019663, true)) );
			// The type object is passed whole, and its own constructor decides which of its
			// optional strings are set.
			this._type = new ClanDonateLevelRewardDef_type(((object) (Runtime.getField(value, "type", 1292432058, true)) ));
		}
		#endregion
		public ClanDonateLevelRewardDef_type type {
			get { 
				return this._get_type();
			}
		}
		public int count {
			get { 
				return this._get_count();
			}
		}
		protected int _get_count(){
			return this._count;
		}
		protected ClanDonateLevelRewardDef_type _get_type(){
			return this._type;
		}
		
	}
	
}
