/*
 * Reads one description entry. hint1 is always read, while hint2 and sprite are read only when
 * Reflect.hasField reports that they are present.
 */
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class ClanDef_descriptions_element : object{
		#region Block  

		protected string _hint1;
		protected string _hint2;
		protected string _sprite;
		public ClanDef_descriptions_element(object value){
			this._hint1 = ((string) (Runtime.toString(Runtime.getField(value, "hint1", 661100746, true))) );
			// When hint2 or sprite is absent, the field stays null, so callers of those properties
			// must handle null.
			if ((Reflect.hasField(value, "hint2") == true)) {
				this._hint2 = ((string) (Runtime.toString(Runtime.getField(value, "hint2", 661100747, true))) );
			}
			
			if ((Reflect.hasField(value, "sprite") == true)) {
				this._sprite = ((string) (Runtime.toString(Runtime.getField(value, "sprite", 1133894661, true))) );
			}
			
		}
		#endregion
		public string sprite {
			get { 
				return this._get_sprite();
			}
		}
		public string hint2 {
			get { 
				return this._get_hint2();
			}
		}
		public string hint1 {
			get { 
				return this._get_hint1();
			}
		}
		protected string _get_hint1(){
			return this._hint1;
		}
		protected string _get_hint2(){
			return this._hint2;
		}
		protected string _get_sprite(){
			return this._sprite;
		}
		
	}
	
}
