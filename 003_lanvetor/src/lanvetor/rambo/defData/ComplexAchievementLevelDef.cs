/*
 * Adds a required condition to an achievement level, parsed into a ConditionDef after the base
 * level fields have been read.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class ComplexAchievementLevelDef : AchievementLevelDef {
		
		public ComplexAchievementLevelDef(object value) : base(value) {
			this._condition = new ConditionDef(Runtime.getField(value, "condition", 2083776923, true));
		}
		
		public ConditionDef condition {
			get {
				return this._get_condition();
			}
		}
		
		protected ConditionDef _get_condition() {
			return this._condition;
		}
		
		protected ConditionDef _condition;
		
	}
}
