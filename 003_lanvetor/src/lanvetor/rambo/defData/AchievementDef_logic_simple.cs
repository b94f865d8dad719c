/*
 * Parses a simple achievement rule: one condition and an ordered list of levels, both required and
 * built in the constructor.
 */
namespace lanvetor.rambo.defData {
	public class AchievementDef_logic_simple {
		protected lanvetor.rambo.defData.ConditionDef _condition;
		protected lanvetor.rambo.defData.AchievementLevelDef[] _levels;
		public AchievementDef_logic_simple(object value) {
			_condition = new lanvetor.rambo.defData.ConditionDef(haxe.lang.Runtime.getField(value, "condition", 2083776923, true));
			haxe.root.Array list = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "levels", 609205871, true)) );
			int next = 0;
			int count = list.length;
			lanvetor.rambo.defData.AchievementLevelDef[] result = new lanvetor.rambo.defData.AchievementLevelDef[count];
			while (next < count) {
				int i = next++;
				// Levels are created through ChildClassFactory by type name rather than with new,
				// and the result is cast. If the factory returned anything other than an
				// AchievementLevelDef, the cast would throw InvalidCastException.
				result[i] = ((lanvetor.rambo.defData.AchievementLevelDef) (lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.AchievementLevelDef", list.__get(i))) );
			}
			_levels = result;
		}
		public lanvetor.rambo.defData.AchievementLevelDef[] levels {
			get {
				return _get_levels();
			}
		}
		public lanvetor.rambo.defData.ConditionDef condition {
			get {
				return _get_condition();
			}
		}
		protected lanvetor.rambo.defData.ConditionDef _get_condition() {
			return _condition;
		}
		protected lanvetor.rambo.defData.AchievementLevelDef[] _get_levels() {
			return _levels;
		}
	}
}
