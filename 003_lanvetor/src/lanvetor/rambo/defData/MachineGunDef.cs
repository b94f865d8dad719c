/*
 * Tower definition that adds an integer spread and builds its levels through ChildClassFactory
 * under the TowerLevelDef name.
 */
using System;

namespace lanvetor.rambo.defData {

	public class MachineGunDef : lanvetor.rambo.defData.TowerDef  {
		public MachineGunDef(object value) : base(value) {
			// This line runs only after the base constructor, including _init_levels, has
			// finished, so the override must not read _spread.
			_spread = (int)haxe.lang.Runtime.getField_f(value, "spread", 1133691507, true);
		}

		public int spread {
			get { return _get_spread(); }
		}

		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			haxe.root.Array items = (haxe.root.Array)value;
			int count = items.length;
			lanvetor.rambo.defData.TowerLevelDef[] levels = new lanvetor.rambo.defData.TowerLevelDef[count];
			while (count-- > 0) {
				// The factory result is cast to TowerLevelDef, so for this name the factory must
				// return that type or a subclass.
				levels[count] = (lanvetor.rambo.defData.TowerLevelDef)ChildClassFactory.create<object>("lanvetor.rambo.defData.TowerLevelDef", items.__get(count));
			}
			return levels;
		}

		protected int _get_spread() {
			return this._spread;
		}

		protected int _spread;
	}
}
