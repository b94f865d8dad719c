/*
 * Holds one clan level's exp, read as a double and truncated to int, so 99.9 becomes 99.
 */
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class ClanLevelDef : object{
		#region Block  

		protected int _exp;
		public ClanLevelDef(object value){
			this._exp = ((int) (Runtime.getField_f(value, "exp", 5049501, true)) );
		}
		#endregion
		public int exp {
			get { 
				return this._get_exp();
			}
		}
		protected int _get_exp(){
			return this._exp;
		}
		
	}
	
}
