/*
 * Extends the tower definition with two integer settings, dotPercent and spread. It also supplies
 * level parsing that builds TimeTowerLevelDef records.
 */
namespace lanvetor.rambo.defData {
	public class AcidGunDef : lanvetor.rambo.defData.TowerDef {
		protected int _dotPercent;
		protected int _spread;
		/// <summary>
		/// The base constructor runs first with the same source object, so these two fields are
		/// still zero while it executes.
		/// </summary>
		public AcidGunDef(object value) : base(value) {
			_dotPercent = ((int) (haxe.lang.Runtime.getField_f(value, "dotPercent", 1154147132, true)) );
			_spread = ((int) (haxe.lang.Runtime.getField_f(value, "spread", 1133691507, true)) );
		}
		public int spread {
			get {
				return _get_spread();
			}
		}
		public int dotPercent {
			get {
				return _get_dotPercent();
			}
		}
		protected int _get_dotPercent() {
			return _dotPercent;
		}
		/// <summary>
		/// The array is allocated as TimeTowerLevelDef[] but returned as MapItemLevelDef[] through
		/// array covariance. Storing any other MapItemLevelDef subtype into it later would throw
		/// ArrayTypeMismatchException.
		/// </summary>
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			haxe.root.Array list = ((haxe.root.Array) (value) );
			int next = 0;
			int count = list.length;
			lanvetor.rambo.defData.TimeTowerLevelDef[] result = new lanvetor.rambo.defData.TimeTowerLevelDef[count];
			while (next < count) {
				int i = next++;
				result[i] = new lanvetor.rambo.defData.TimeTowerLevelDef(list.__get(i));
			}
			return result;
		}
		protected int _get_spread() {
			return _spread;
		}
	}
}
