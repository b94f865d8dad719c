/*
 * Reads an NPC pack: its map id strings in source order plus a level range.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class NpcPackDef
	{
		public NpcPackDef(object value)
		{
			Array source = (Array) (Runtime.getField(value, "mapIds", 956578556, true));
			int index = source.length;
			string[] items = new string[index];
			while ((index--) > 0)
			{
				items[index] = Runtime.toString(source.__get(index));
			}
			_mapIds = items;
			// Both bounds are cast to int and stored as given; nothing here checks that minLevel
			// is no greater than maxLevel.
			_maxLevel = (int) (Runtime.getField_f(value, "maxLevel", 478177344, true));
			_minLevel = (int) (Runtime.getField_f(value, "minLevel", 1771733650, true));
		}

		public int minLevel
		{
			get { return _get_minLevel();}
		}

		public int maxLevel
		{
			get { return _get_maxLevel();}
		}

		public string[] mapIds
		{
			get { return _get_mapIds();}
		}

		protected string[] _mapIds;

		protected int _maxLevel;

		protected int _minLevel;

		protected string[] _get_mapIds()
		{
			return _mapIds;
		}

		protected int _get_maxLevel()
		{
			return _maxLevel;
		}

		protected int _get_minLevel()
		{
			return _minLevel;
		}
	}
}
