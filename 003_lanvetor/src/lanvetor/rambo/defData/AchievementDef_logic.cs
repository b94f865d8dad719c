/*
 * Holds the rule part of an achievement, which may carry a complex list of level records, a simple
 * record, both or neither. Each part is parsed only when its key is present and is otherwise left
 * null, so readers must null-check both properties.
 */
namespace lanvetor.rambo.defData {
	public class AchievementDef_logic {
		protected lanvetor.rambo.defData.ComplexAchievementLevelDef[] _complex;
		protected lanvetor.rambo.defData.AchievementDef_logic_simple _simple;
		public AchievementDef_logic(object value) {
			// Elements are converted in order, so complex[i] matches source element i. An empty
			// source array yields an empty, non-null array.
			if (haxe.root.Reflect.hasField(value, "complex")) {
				haxe.root.Array list = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "complex", 57763376, true)) );
				int next = 0;
				int count = list.length;
				lanvetor.rambo.defData.ComplexAchievementLevelDef[] result = new lanvetor.rambo.defData.ComplexAchievementLevelDef[count];
				while (next < count) {
					int i = next++;
					result[i] = new lanvetor.rambo.defData.ComplexAchievementLevelDef(list.__get(i));
				}
				_complex = result;
			}
			if (haxe.root.Reflect.hasField(value, "simple")) {
				_simple = new lanvetor.rambo.defData.AchievementDef_logic_simple(haxe.lang.Runtime.getField(value, "simple", 947848242, true));
			}
		}
		public lanvetor.rambo.defData.AchievementDef_logic_simple simple {
			get {
				return _get_simple();
			}
		}
		public lanvetor.rambo.defData.ComplexAchievementLevelDef[] complex {
			get {
				return _get_complex();
			}
		}
		protected lanvetor.rambo.defData.ComplexAchievementLevelDef[] _get_complex() {
			return _complex;
		}
		protected lanvetor.rambo.defData.AchievementDef_logic_simple _get_simple() {
			return _simple;
		}
	}
}
