/*
 * Holds three string references read from a raw record: difficulty, questDefId and rewardId. Each
 * is converted with Runtime.toString, and none is checked for presence.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class MissionQuestInitDef
	{
		public MissionQuestInitDef(object value)
		{
			// Difficulty is kept as a string rather than a number or enum, so any comparison on it
			// is textual.
			_difficulty = Runtime.toString(Runtime.getField(value, "difficulty", 1200508475, true));
			_questDefId = Runtime.toString(Runtime.getField(value, "questDefId", 1408550334, true));
			_rewardId = Runtime.toString(Runtime.getField(value, "rewardId", 443241770, true));
		}

		public string rewardId
		{
			get { return _get_rewardId();}
		}

		public string questDefId
		{
			get { return _get_questDefId();}
		}

		public string difficulty
		{
			get { return _get_difficulty();}
		}

		protected string _difficulty;

		protected string _questDefId;

		protected string _rewardId;

		protected string _get_difficulty()
		{
			return _difficulty;
		}

		protected string _get_questDefId()
		{
			return _questDefId;
		}

		protected string _get_rewardId()
		{
			return _rewardId;
		}
	}
}
