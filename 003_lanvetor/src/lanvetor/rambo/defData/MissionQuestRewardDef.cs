/*
 * Parses quest rewards as a four-level tree. MissionQuestRewardDef holds a weight and an array of
 * MissionQuestRewardLevelDef bands. Each band maps field names to MissionQuestRewardLevelData, and
 * each data entry may hold a chest string, a HeroPartRewardDef and a resource of type and amount.
 * Every constructor builds its children at once, so constructing the root parses the whole reward
 * table. Arrays keep source order, maps follow the order Reflect.fields reports, and the shown
 * properties only return stored references.
 */
using System.Collections.Generic;
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class MissionQuestRewardDef
	{
		public MissionQuestRewardDef(object value)
		{
			// Elements are filled from the highest index down, but element i always lands in slot
			// i, so band order matches the source.
			Array source = (Array) (Runtime.getField(value, "levels", 609205871, true));
			int index = source.length;
			MissionQuestRewardLevelDef[] items = new MissionQuestRewardLevelDef[index];
			while ((index--) > 0)
			{
				items[index] = new MissionQuestRewardLevelDef(source.__get(index));
			}
			_levels = items;
			_weight = (int) (Runtime.getField_f(value, "weight", 27685240, true));
		}

		public int weight
		{
			get { return _get_weight();}
		}

		public MissionQuestRewardLevelDef[] levels
		{
			get { return _get_levels();}
		}

		protected MissionQuestRewardLevelDef[] _levels;

		protected int _weight;

		protected MissionQuestRewardLevelDef[] _get_levels()
		{
			return _levels;
		}

		protected int _get_weight()
		{
			return _weight;
		}
	}

	public class MissionQuestRewardLevelData
	{
		public MissionQuestRewardLevelData(object value)
		{
			// All three reward kinds are optional and checked independently, so an entry with none
			// of the keys yields an object whose properties are all null.
			if (Reflect.hasField(value, "chest"))
			{
				_chest = Runtime.toString(Runtime.getField(value, "chest", 1169598145, true));
			}
			if (Reflect.hasField(value, "heroPart"))
			{
				_heroPart = new HeroPartRewardDef(Runtime.getField(value, "heroPart", 1472908557, true));
			}
			if (Reflect.hasField(value, "resource"))
			{
				_resource = new MissionQuestRewardLevelData_resource(Runtime.getField(value, "resource", 312499406, true));
			}
		}

		public MissionQuestRewardLevelData_resource resource
		{
			get { return _get_resource();}
		}

		public HeroPartRewardDef heroPart
		{
			get { return _get_heroPart();}
		}

		public string chest
		{
			get { return _get_chest();}
		}

		protected string _chest;

		protected HeroPartRewardDef _heroPart;

		protected MissionQuestRewardLevelData_resource _resource;

		protected string _get_chest()
		{
			return _chest;
		}

		protected HeroPartRewardDef _get_heroPart()
		{
			return _heroPart;
		}

		protected MissionQuestRewardLevelData_resource _get_resource()
		{
			return _resource;
		}
	}

	public class MissionQuestRewardLevelData_resource
	{
		public MissionQuestRewardLevelData_resource(object value)
		{
			// amount is cast to int, dropping any fraction, while type is kept as a raw string.
			_amount = (int) (Runtime.getField_f(value, "amount", 1426264536, true));
			_type = Runtime.toString(Runtime.getField(value, "type", 1292432058, true));
		}

		public string type
		{
			get { return _get_type();}
		}

		public int amount
		{
			get { return _get_amount();}
		}

		protected int _amount;

		protected string _type;

		protected int _get_amount()
		{
			return _amount;
		}

		protected string _get_type()
		{
			return _type;
		}
	}

	public class MissionQuestRewardLevelDef
	{
		public MissionQuestRewardLevelDef(object value)
		{
			// The level bounds are truncated to int and stored without any check that minLevel is
			// at most maxLevel.
			_maxLevel = (int) (Runtime.getField_f(value, "maxLevel", 478177344, true));
			_minLevel = (int) (Runtime.getField_f(value, "minLevel", 1771733650, true));
			object rewardSource = Runtime.getField(value, "rewards", 733865508, true);
			// Each key of rewards is kept as the map key, and its object is parsed into
			// MissionQuestRewardLevelData; Dictionary.Add throws if a key appears twice.
			Dictionary<string, MissionQuestRewardLevelData> rewardMap = new Dictionary<string, MissionQuestRewardLevelData>();
			int keyIndex = 0;
			Array keys = Reflect.fields(rewardSource);
			while (keyIndex < keys.length)
			{
				string key = Runtime.toString(keys.__get(keyIndex++));
				rewardMap.Add(key, new MissionQuestRewardLevelData(Reflect.field(rewardSource, key)));
			}
			_rewards = rewardMap;
		}

		public Dictionary<string, MissionQuestRewardLevelData> rewards
		{
			get { return _get_rewards();}
		}

		public int minLevel
		{
			get { return _get_minLevel();}
		}

		public int maxLevel
		{
			get { return _get_maxLevel();}
		}

		protected int _maxLevel;

		protected int _minLevel;

		protected Dictionary<string, MissionQuestRewardLevelData> _rewards;

		protected int _get_maxLevel()
		{
			return _maxLevel;
		}

		protected int _get_minLevel()
		{
			return _minLevel;
		}

		protected Dictionary<string, MissionQuestRewardLevelData> _get_rewards()
		{
			return _rewards;
		}
	}
}
