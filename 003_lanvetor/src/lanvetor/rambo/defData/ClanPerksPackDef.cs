/*
 * Describes a clan perk pack: description, icon and title strings, an array of ClanPerkGradeDef
 * grades, and two string arrays, nextPackIds and prefPackIds. Each grade element is passed whole
 * to the ClanPerkGradeDef constructor, so a grade whose fields cannot be read aborts construction
 * of the whole pack. All arrays are filled from the last index down, which keeps the source order,
 * and an empty source array gives a zero-length array.
 */
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class ClanPerksPackDef : object{
		#region Block  

		protected string _description;
		protected ClanPerkGradeDef[] _grades;
		protected string _icon;
		protected string[] _nextPackIds;
		protected string[] _prefPackIds;
		protected string _title;
		public ClanPerksPackDef(object value){
			this._description = ((string) (Runtime.toString(Runtime.getField(value, "description", 1595738364, true))) );
			unchecked {
				// grades keeps the source order: with three raw grades, grades[0] is built from
				// the first one.
				Array __temp_a93624 = ((Array) (Runtime.getField(value, "grades", 316291004, true)) );
				int __temp_len93625 = __temp_a93624.length;
				ClanPerkGradeDef[] __temp_get93626 = new ClanPerkGradeDef[__temp_len93625];
				while (( __temp_len93625-- ) > 0) {
					__temp_get93626[__temp_len93625] = new ClanPerkGradeDef(((object) (__temp_a93624.__get(__temp_len93625)) ));
				}
				this._grades = __temp_get93626;
			}
			this._icon = ((string) (Runtime.toString(Runtime.getField(value, "icon", 1169352569, true))) );
			unchecked {
				// Both id arrays are copied with Runtime.toString for each element and are not
				// checked against any other pack.
				Array __temp_a93627 = ((Array) (Runtime.getField(value, "nextPackIds", 401107500, true)) );
				int __temp_len93628 = __temp_a93627.length;
				string[] __temp_get93629 = new string[__temp_len93628];
				while (( __temp_len93628-- ) > 0) {
					__temp_get93629[__temp_len93628] = ((string) (Runtime.toString(__temp_a93627.__get(__temp_len93628))) );
				}
				this._nextPackIds = __temp_get93629;
			}
			unchecked {
				Array __temp_a93630 = ((Array) (Runtime.getField(value, "prefPackIds", 348147260, true)) );
				int __temp_len93631 = __temp_a93630.length;
				string[] __temp_get93632 = new string[__temp_len93631];
				while (( __temp_len93631-- ) > 0) {
					__temp_get93632[__temp_len93631] = ((string) (Runtime.toString(__temp_a93630.__get(__temp_len93631))) );
				}
				this._prefPackIds = __temp_get93632;
			}
			this._title = ((string) (Runtime.toString(Runtime.getField(value, "title", 272307608, true))) );
		}
		#endregion
		public string title {
			get { 
				return this._get_title();
			}
		}
		public string[] prefPackIds {
			get { 
				return this._get_prefPackIds();
			}
		}
		public string[] nextPackIds {
			get { 
				return this._get_nextPackIds();
			}
		}
		public string icon {
			get { 
				return this._get_icon();
			}
		}
		/// <summary>
		/// This returns the stored array, so replacing an element through it is seen by every
		/// reader.
		/// </summary>
		public ClanPerkGradeDef[] grades {
			get { 
				return this._get_grades();
			}
		}
		public string description {
			get { 
				return this._get_description();
			}
		}
		protected string _get_description(){
			return this._description;
		}
		protected ClanPerkGradeDef[] _get_grades(){
			return this._grades;
		}
		protected string _get_icon(){
			return this._icon;
		}
		protected string[] _get_nextPackIds(){
			return this._nextPackIds;
		}
		protected string[] _get_prefPackIds(){
			return this._prefPackIds;
		}
		protected string _get_title(){
			return this._title;
		}
		
	}
	
}
