/*
 * Map item definition whose levels are built as LockedAreaLevelDef objects.
 */
using System;

namespace lanvetor.rambo.defData {

	public class LockedAreaDef : lanvetor.rambo.defData.MapItemDef  {
		public LockedAreaDef(object value) : base(value) {
		}

		/// <summary>
		/// The returned array is typed LockedAreaLevelDef[], so storing any other level type in it
		/// through the base-typed reference throws ArrayTypeMismatchException.
		/// </summary>
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			haxe.root.Array items = (haxe.root.Array)value;
			int count = items.length;
			lanvetor.rambo.defData.LockedAreaLevelDef[] levels = new lanvetor.rambo.defData.LockedAreaLevelDef[count];
			while (count-- > 0) {
				levels[count] = new lanvetor.rambo.defData.LockedAreaLevelDef(items.__get(count));
			}
			return levels;
		}
	}
}
