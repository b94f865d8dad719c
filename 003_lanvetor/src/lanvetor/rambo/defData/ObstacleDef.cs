/*
 * Overrides _init_levels so the level array holds ObstacleLevelDef objects built from each element
 * of value, which is cast directly to Array.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class ObstacleDef : MapItemDef
	{
		public ObstacleDef(object value): base(value)
		{
		}

		protected override MapItemLevelDef[] _init_levels(object value)
		{
			Array source = (Array) (value);
			int index = source.length;
			ObstacleLevelDef[] items = new ObstacleLevelDef[index];
			while ((index--) > 0)
			{
				items[index] = new ObstacleLevelDef(source.__get(index));
			}
			return items;
		}

	}
}
