/*
 * Mine definition that extends MapItemDef with four integer settings for ranges, shot delay and
 * trigger period, and builds its levels as MineLevelDef.
 */
using System;

namespace lanvetor.rambo.defData {

	public class MineDef : lanvetor.rambo.defData.MapItemDef  {
		public MineDef(object value) : base(value) {
			// These fields are set after the base constructor has run, so _init_levels and
			// anything else called from that constructor sees them as 0.
			_damageRange = (int)haxe.lang.Runtime.getField_f(value, "damageRange", 1148949198, true);
			_shotDelay = (int)haxe.lang.Runtime.getField_f(value, "shotDelay", 1383671849, true);
			_triggerPeriod = (int)haxe.lang.Runtime.getField_f(value, "triggerPeriod", 2146362457, true);
			_triggerRange = (int)haxe.lang.Runtime.getField_f(value, "triggerRange", 1656083813, true);
		}

		public int triggerRange {
			get { return _get_triggerRange(); }
		}

		public int triggerPeriod {
			get { return _get_triggerPeriod(); }
		}

		public int shotDelay {
			get { return _get_shotDelay(); }
		}

		public int damageRange {
			get { return _get_damageRange(); }
		}

		protected int _get_damageRange() {
			return this._damageRange;
		}

		/// <summary>
		/// Builds MineLevelDef directly rather than through ChildClassFactory. The array keeps
		/// source order and is typed MineLevelDef[], so storing another level type in it through
		/// levels throws ArrayTypeMismatchException.
		/// </summary>
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			haxe.root.Array items = (haxe.root.Array)value;
			int count = items.length;
			lanvetor.rambo.defData.MineLevelDef[] levels = new lanvetor.rambo.defData.MineLevelDef[count];
			while (count-- > 0) {
				levels[count] = new lanvetor.rambo.defData.MineLevelDef(items.__get(count));
			}
			return levels;
		}

		protected int _get_shotDelay() {
			return this._shotDelay;
		}

		protected int _get_triggerPeriod() {
			return this._triggerPeriod;
		}

		protected int _get_triggerRange() {
			return this._triggerRange;
		}

		protected int _damageRange;

		protected int _shotDelay;

		protected int _triggerPeriod;

		protected int _triggerRange;
	}
}
