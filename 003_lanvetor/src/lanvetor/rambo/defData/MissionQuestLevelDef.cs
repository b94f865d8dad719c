/*
 * Reads one level band of a quest: an inclusive-looking minLevel and maxLevel pair plus a map of
 * counts keyed by the record's field names. Only the raw values are stored, and nothing checks how
 * the band relates to others.
 */
using System.Collections.Generic;
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class MissionQuestLevelDef
	{
		public MissionQuestLevelDef(object value)
		{
			// Each field of the counts object becomes a map entry, with its value converted by
			// Runtime.toInt.
			object countSource = Runtime.getField(value, "counts", 1282994372, true);
			Dictionary<string, int> countMap = new Dictionary<string, int>();
			int keyIndex = 0;
			Array keys = Reflect.fields(countSource);
			while (keyIndex < keys.length)
			{
				string key = Runtime.toString(keys.__get(keyIndex++));
				countMap.Add(key, Runtime.toInt(Reflect.field(countSource, key)));
			}
			_counts = countMap;
			// maxLevel and minLevel are read independently and truncated to int; nothing here
			// checks that minLevel does not exceed maxLevel.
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

		public Dictionary<string, int> counts
		{
			get { return _get_counts();}
		}

		protected Dictionary<string, int> _counts;

		protected int _maxLevel;

		protected int _minLevel;

		protected Dictionary<string, int> _get_counts()
		{
			return _counts;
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
