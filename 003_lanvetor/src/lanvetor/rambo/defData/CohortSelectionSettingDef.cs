/*
 * Reads two integer settings, cohortChange and weight, from a dynamic object at construction and
 * returns them unchanged through getters.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class CohortSelectionSettingDef {
		
		public CohortSelectionSettingDef(object value) {
			// Numbers arrive as double and the cast truncates toward zero, so 2.9 becomes 2 and
			// -1.5 becomes -1.
			this._cohortChange = ((int)(((double)(Runtime.getField_f(value, "cohortChange", 513590917, true))) ));
			this._weight = ((int)(((double)(Runtime.getField_f(value, "weight", 27685240, true))) ));
		}
		
		public int weight {
			get {
				return this._get_weight();
			}
		}
		
		public int cohortChange {
			get {
				return this._get_cohortChange();
			}
		}
		
		protected int _get_cohortChange() {
			return this._cohortChange;
		}
		
		protected int _get_weight() {
			return this._weight;
		}
		
		protected int _cohortChange;
		
		protected int _weight;
		
	}
}
