/*
 * Extends MapItemLevelDef with a required clear section. ObstacleLevelDef_clear holds a cost map,
 * an optional RestrictionsDef and a reward map, with both maps taking int values converted by
 * Runtime.toInt.
 */
using System.Collections.Generic;
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class ObstacleLevelDef : MapItemLevelDef
	{
		/// <summary>
		/// The base(value) call runs before the body, so fields set by MapItemLevelDef already
		/// exist when clear is parsed.
		/// </summary>
		public ObstacleLevelDef(object value): base(value)
		{
			_clear = new ObstacleLevelDef_clear(Runtime.getField(value, "clear", 1213952397, true));
		}

		public ObstacleLevelDef_clear clear
		{
			get { return _get_clear();}
		}

		protected ObstacleLevelDef_clear _clear;

		protected ObstacleLevelDef_clear _get_clear()
		{
			return _clear;
		}
	}

	public class ObstacleLevelDef_clear
	{
		public ObstacleLevelDef_clear(object value)
		{
			// Every field of cost becomes an entry, for example a source with two fields gives a
			// two-entry map; Dictionary.Add throws on a duplicate key.
			object costSource = Runtime.getField(value, "cost", 1103412813, true);
			Dictionary<string, int> costMap = new Dictionary<string, int>();
			int costIndex = 0;
			Array costKeys = Reflect.fields(costSource);
			while (costIndex < costKeys.length)
			{
				string costKey = Runtime.toString(costKeys.__get(costIndex++));
				costMap.Add(costKey, Runtime.toInt(Reflect.field(costSource, costKey)));
			}
			_cost = costMap;
			// restriction is the only optional part of clear and stays null when missing.
			if (Reflect.hasField(value, "restriction"))
			{
				_restriction = new RestrictionsDef(Runtime.getField(value, "restriction", 996864012, true));
			}
			// reward is read without a presence check and parsed the same way as cost.
			object rewardSource = Runtime.getField(value, "reward", 186260335, true);
			Dictionary<string, int> rewardMap = new Dictionary<string, int>();
			int rewardIndex = 0;
			Array rewardKeys = Reflect.fields(rewardSource);
			while (rewardIndex < rewardKeys.length)
			{
				string rewardKey = Runtime.toString(rewardKeys.__get(rewardIndex++));
				rewardMap.Add(rewardKey, Runtime.toInt(Reflect.field(rewardSource, rewardKey)));
			}
			_reward = rewardMap;
		}

		public Dictionary<string, int> reward
		{
			get { return _get_reward();}
		}

		public RestrictionsDef restriction
		{
			get { return _get_restriction();}
		}

		public Dictionary<string, int> cost
		{
			get { return _get_cost();}
		}

		protected Dictionary<string, int> _cost;

		protected RestrictionsDef _restriction;

		protected Dictionary<string, int> _reward;

		protected Dictionary<string, int> _get_cost()
		{
			return _cost;
		}

		protected RestrictionsDef _get_restriction()
		{
			return _restriction;
		}

		protected Dictionary<string, int> _get_reward()
		{
			return _reward;
		}
	}
}
