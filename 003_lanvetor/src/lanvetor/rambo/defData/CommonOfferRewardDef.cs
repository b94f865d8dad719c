/*
 * Reads three optional offer reward fields from a dynamic object: a description text, a title text
 * and a detailed flag.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class CommonOfferRewardDef {
		
		public CommonOfferRewardDef(object value) {
			// Each field is read only if its key is present, and a missing key leaves the field
			// null.
			if (Reflect.hasField(value, "descText")) {
				this._descText = Runtime.toString(Runtime.getField(value, "descText", 1932874654, true));
			}
			if (Reflect.hasField(value, "detailed")) {
				this._detailed = Runtime.toBool(Runtime.getField(value, "detailed", 1084899632, true));
			}
			if (Reflect.hasField(value, "titleText")) {
				this._titleText = Runtime.toString(Runtime.getField(value, "titleText", 1889843813, true));
			}
		}
		
		public string titleText {
			get {
				return this._get_titleText();
			}
		}
		
		/// <summary>
		/// Because detailed is a bool?, callers can tell an absent flag (null) apart from an
		/// explicit false.
		/// </summary>
		public bool? detailed {
			get {
				return this._get_detailed();
			}
		}
		
		public string descText {
			get {
				return this._get_descText();
			}
		}
		
		protected string _get_descText() {
			return this._descText;
		}
		
		protected bool? _get_detailed() {
			return this._detailed;
		}
		
		protected string _get_titleText() {
			return this._titleText;
		}
		
		protected string _descText;
		
		protected bool? _detailed;
		
		protected string _titleText;
		
	}
}
