/*
 * Holds an optional integer "range" for an explode-on-death skill. When the source lacks that
 * field, range stays null instead of zero.
 */
namespace lanvetor.rambo.defData {
	public class ExplodeOnDeathSkillDef {
		public ExplodeOnDeathSkillDef(object value) {
			if (haxe.root.Reflect.hasField(value, "range")) {
				this._range = ((int?) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "range", 1679795645, true))) );
			}
		}
		
		protected int? _range;
		
		public int? range {
			get { return this._get_range(); }
		}
		
		protected int? _get_range() {
			return this._range;
		}
		
	}
}
