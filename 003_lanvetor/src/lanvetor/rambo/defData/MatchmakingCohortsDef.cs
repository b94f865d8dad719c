/*
 * Reads matchmaking configuration from a dynamic object: two CohortWinrateDef lists for attack and
 * defence, a CohortSelectionSettingDef list, and an integer counter for each side. Each list is
 * converted element by element into a typed array of the same length and order, and every value is
 * fixed once the constructor returns.
 */
using System;

namespace lanvetor.rambo.defData {

	public class MatchmakingCohortsDef  {
		public MatchmakingCohortsDef(object value) {
			// Requires attackCohorts to be an Array. Each element is passed to the
			// CohortWinrateDef constructor.
			haxe.root.Array attackItems = (haxe.root.Array)haxe.lang.Runtime.getField(value, "attackCohorts", 1681627318, true);
			int attackCount = attackItems.length;
			lanvetor.rambo.defData.CohortWinrateDef[] attackDefs = new lanvetor.rambo.defData.CohortWinrateDef[attackCount];
			// Post-decrement makes the first pass use index length-1, so a list of four fills
			// slots 3, 2, 1 and 0. An empty list skips the loop and stores a zero-length array.
			while (attackCount-- > 0) {
				attackDefs[attackCount] = new lanvetor.rambo.defData.CohortWinrateDef(attackItems.__get(attackCount));
			}
			_attackCohorts = attackDefs;
			// The counter is read as a double and truncated by the int cast, so 5.6 becomes 5.
			_attackCounter = (int)haxe.lang.Runtime.getField_f(value, "attackCounter", 1607033876, true);
			haxe.root.Array settingItems = (haxe.root.Array)haxe.lang.Runtime.getField(value, "cohortSelectionSettings", 367609434, true);
			int settingCount = settingItems.length;
			lanvetor.rambo.defData.CohortSelectionSettingDef[] settingDefs = new lanvetor.rambo.defData.CohortSelectionSettingDef[settingCount];
			while (settingCount-- > 0) {
				settingDefs[settingCount] = new lanvetor.rambo.defData.CohortSelectionSettingDef(settingItems.__get(settingCount));
			}
			_cohortSelectionSettings = settingDefs;
			// Defence cohorts also use CohortWinrateDef, so attack and defence entries share one
			// element type.
			haxe.root.Array defenceItems = (haxe.root.Array)haxe.lang.Runtime.getField(value, "defenceCohorts", 1309360622, true);
			int defenceCount = defenceItems.length;
			lanvetor.rambo.defData.CohortWinrateDef[] defenceDefs = new lanvetor.rambo.defData.CohortWinrateDef[defenceCount];
			while (defenceCount-- > 0) {
				defenceDefs[defenceCount] = new lanvetor.rambo.defData.CohortWinrateDef(defenceItems.__get(defenceCount));
			}
			_defenceCohorts = defenceDefs;
			_defenceCounter = (int)haxe.lang.Runtime.getField_f(value, "defenceCounter", 1234767180, true);
		}

		public int defenceCounter {
			get { return _get_defenceCounter(); }
		}

		public lanvetor.rambo.defData.CohortWinrateDef[] defenceCohorts {
			get { return _get_defenceCohorts(); }
		}

		public lanvetor.rambo.defData.CohortSelectionSettingDef[] cohortSelectionSettings {
			get { return _get_cohortSelectionSettings(); }
		}

		public int attackCounter {
			get { return _get_attackCounter(); }
		}

		/// <summary>
		/// Returns the stored array, so callers that share this def see each other's changes to its
		/// elements.
		/// </summary>
		public lanvetor.rambo.defData.CohortWinrateDef[] attackCohorts {
			get { return _get_attackCohorts(); }
		}

		protected lanvetor.rambo.defData.CohortWinrateDef[] _get_attackCohorts() {
			return this._attackCohorts;
		}

		protected int _get_attackCounter() {
			return this._attackCounter;
		}

		protected lanvetor.rambo.defData.CohortSelectionSettingDef[] _get_cohortSelectionSettings() {
			return this._cohortSelectionSettings;
		}

		protected lanvetor.rambo.defData.CohortWinrateDef[] _get_defenceCohorts() {
			return this._defenceCohorts;
		}

		protected int _get_defenceCounter() {
			return this._defenceCounter;
		}

		protected lanvetor.rambo.defData.CohortWinrateDef[] _attackCohorts;

		protected int _attackCounter;

		protected lanvetor.rambo.defData.CohortSelectionSettingDef[] _cohortSelectionSettings;

		protected lanvetor.rambo.defData.CohortWinrateDef[] _defenceCohorts;

		protected int _defenceCounter;
	}
}
