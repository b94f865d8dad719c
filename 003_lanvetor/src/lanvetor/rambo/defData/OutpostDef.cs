/*
 * Overrides _init_levels so the level array holds OutpostLevelDef objects, one per element of
 * value, which is cast directly to Array.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class OutpostDef : MapItemDef
	{
		public OutpostDef(object value): base(value)
		{
		}

		protected override MapItemLevelDef[] _init_levels(object value)
		{
			Array source = (Array) (value);
			int index = source.length;
			OutpostLevelDef[] items = new OutpostLevelDef[index];
			while ((index--) > 0)
			{
				items[index] = new OutpostLevelDef(source.__get(index));
			}
			return items;
		}

	}
}
