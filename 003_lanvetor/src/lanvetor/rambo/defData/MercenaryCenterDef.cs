/*
 * Map item definition whose level list is built as MercenaryCenterLevelDef objects by the override
 * that the base constructor calls.
 */
using System;

namespace lanvetor.rambo.defData {

	public class MercenaryCenterDef : lanvetor.rambo.defData.MapItemDef  {
		public MercenaryCenterDef(object value) : base(value) {
		}

		/// <summary>
		/// Element i of the source becomes levels[i], and an empty list gives an empty array.
		/// </summary>
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			haxe.root.Array items = (haxe.root.Array)value;
			int count = items.length;
			lanvetor.rambo.defData.MercenaryCenterLevelDef[] levels = new lanvetor.rambo.defData.MercenaryCenterLevelDef[count];
			while (count-- > 0) {
				levels[count] = new lanvetor.rambo.defData.MercenaryCenterLevelDef(items.__get(count));
			}
			return levels;
		}
	}
}
