/*
 * Parses one mission stage: an optional dialogId and a required map of MissionStageQuestDef keyed
 * by the quests object's field names. Each quest entry holds a required defId, an optional
 * reputationReward and an optional string reward map. Optional values stay null when absent, so
 * consumers can tell a missing value from zero or an empty map.
 */
using System.Collections.Generic;
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class MissionStageDef
	{
		public MissionStageDef(object value)
		{
			// dialogId is optional and stays null when the key is absent.
			if (Reflect.hasField(value, "dialogId"))
			{
				_dialogId = Runtime.toString(Runtime.getField(value, "dialogId", 664012483, true));
			}
			// quests is read without a presence check, and its field names become the map keys.
			object questSource = Runtime.getField(value, "quests", 1330633297, true);
			Dictionary<string, MissionStageQuestDef> questMap = new Dictionary<string, MissionStageQuestDef>();
			int keyIndex = 0;
			Array keys = Reflect.fields(questSource);
			while (keyIndex < keys.length)
			{
				string key = Runtime.toString(keys.__get(keyIndex++));
				questMap.Add(key, new MissionStageQuestDef(Reflect.field(questSource, key)));
			}
			_quests = questMap;
		}

		public Dictionary<string, MissionStageQuestDef> quests
		{
			get { return _get_quests();}
		}

		public string dialogId
		{
			get { return _get_dialogId();}
		}

		protected string _dialogId;

		protected Dictionary<string, MissionStageQuestDef> _quests;

		protected string _get_dialogId()
		{
			return _dialogId;
		}

		protected Dictionary<string, MissionStageQuestDef> _get_quests()
		{
			return _quests;
		}
	}

	public class MissionStageQuestDef
	{
		public MissionStageQuestDef(object value)
		{
			_defId = Runtime.toString(Runtime.getField(value, "defId", 1461859584, true));
			// reputationReward is nullable, so a missing key stays null instead of 0.
			if (Reflect.hasField(value, "reputationReward"))
			{
				_reputationReward = Runtime.toInt(Runtime.getField(value, "reputationReward", 940830856, true));
			}
			if (Reflect.hasField(value, "reward"))
			{
				// Both keys and values of reward are kept as strings, converted with
				// Runtime.toString.
				object rewardSource = Runtime.getField(value, "reward", 186260335, true);
				Dictionary<string, string> rewardMap = new Dictionary<string, string>();
				int keyIndex = 0;
				Array keys = Reflect.fields(rewardSource);
				while (keyIndex < keys.length)
				{
					string key = Runtime.toString(keys.__get(keyIndex++));
					rewardMap.Add(key, Runtime.toString(Reflect.field(rewardSource, key)));
				}
				_reward = rewardMap;
			}
		}

		public Dictionary<string, string> reward
		{
			get { return _get_reward();}
		}

		public int ? reputationReward
		{
			get { return _get_reputationReward();}
		}

		public string defId
		{
			get { return _get_defId();}
		}

		protected string _defId;

		protected int ? _reputationReward;

		protected Dictionary<string, string> _reward;

		protected string _get_defId()
		{
			return _defId;
		}

		protected int ? _get_reputationReward()
		{
			return _reputationReward;
		}

		protected Dictionary<string, string> _get_reward()
		{
			return _reward;
		}
	}
}
