/*
 * Holds a reward kind as two optional strings, chestId and heroBoostConsumable, each read only
 * when the source object has that field.
 */
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class ClanDonateLevelRewardDef_type : object{
		#region Block  

		protected string _chestId;
		protected string _heroBoostConsumable;
		public ClanDonateLevelRewardDef_type(object value){
			// The two checks are independent, so both, one or neither may be set. An absent value
			// stays null, so readers should test each one for null.
			if ((Reflect.hasField(value, "chestId") == true)) {
				this._chestId = ((string) (Runtime.toString(Runtime.getField(value, "chestId", 499046652, true))) );
			}
			
			if ((Reflect.hasField(value, "heroBoostConsumable") == true)) {
				this._heroBoostConsumable = ((string) (Runtime.toString(Runtime.getField(value, "heroBoostConsumable", 1380487884, true))) );
			}
			
		}
		#endregion
		public string heroBoostConsumable {
			get { 
				return this._get_heroBoostConsumable();
			}
		}
		public string chestId {
			get { 
				return this._get_chestId();
			}
		}
		protected string _get_chestId(){
			return this._chestId;
		}
		protected string _get_heroBoostConsumable(){
			return this._heroBoostConsumable;
		}
		
	}
	
}
