using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Missions (missions.&lt;type&gt;): a queue of stages (missionQuests by id), each a set of
	/// quests whose conditions count the player's actions. The current mission of each type is
	/// kept under self.missions.currentMissions.&lt;type&gt;: defId, currentStageIndex, the
	/// chosen reputation type, the quest counts, seen, and finished once past its end time.
	/// </summary>
	public class MissionsModule : HxObject
	{
		public Context context;

		public MissionsModule(EmptyObject empty)
		{
		}

		public MissionsModule(Context context)
		{
			this.context = context;
		}

		private Array path(params object[] p)
		{
			Array<object> a = new Array<object>(new object[] { "self", "missions", "currentMissions" });
			foreach (object o in p)
				a.push(o);
			return a;
		}

		private object getStage(object mission)
		{
			object def = context.defs._get(new Array(new object[] { "missions", Runtime.toString(Reflect.field(mission, "defId")) }));
			Array queue = (Array)Reflect.field(def, "queue");
			return queue == null ? null : queue.__get(Runtime.toInt(Reflect.field(mission, "currentStageIndex")));
		}

		/// <summary>
		/// Starts a mission of each type the player has none of, when its restriction is met.
		/// </summary>
		public virtual void updateMissions(double time)
		{
			object defs = context.defs._get(new Array(new object[] { "missions" }));
			if (defs == null)
				return;
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(defs);
			for (int i = 0; i < ids.length; i++)
			{
				string id = Runtime.toString(ids.__get(i));
				object def = Reflect.field(defs, id);
				string type = Runtime.toString(Reflect.field(def, "type")) ?? id;
				if (context.storage._get(path(type)) != null || !context.modules.restrictions.areRestrictionsMet(Reflect.field(def, "restriction")))
					continue;
				DynamicObject mission = new DynamicObject();
				Reflect.setField(mission, "defId", id);
				Reflect.setField(mission, "currentStageIndex", 0);
				Reflect.setField(mission, "questStates", new DynamicObject());
				Reflect.setField(mission, "seen", false);
				Reflect.setField(mission, "finished", false);
				Reflect.setField(mission, "endTime", time + Runtime.toDouble(Reflect.field(def, "duration")));
				context.storage._set(path(type), mission);
			}
		}

		public virtual void startStageQuest(string missionType, string reputation, double time)
		{
			object mission = context.storage._get(path(missionType));
			if (mission == null)
				throw HaxeException.wrap("No mission " + missionType);
			object stage = getStage(mission);
			DynamicObject states = new DynamicObject();
			Array quests = stage == null ? null : (Array)Reflect.field(stage, "quests");
			for (int i = 0; quests != null && i < quests.length; i++)
				Reflect.setField(states, Runtime.toString(quests.__get(i)), 0);
			context.storage._set(path(missionType, "currentStageReputationType"), reputation);
			context.storage._set(path(missionType, "questStates"), states);
		}

		/// <summary>
		/// Counts this command's events towards the quests of each current mission.
		/// </summary>
		public virtual void processMissions(double time)
		{
			object missions = context.storage._get(path());
			if (missions == null)
				return;
			Array types = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(missions);
			for (int i = 0; i < types.length; i++)
			{
				string type = Runtime.toString(types.__get(i));
				object states = Reflect.field(Reflect.field(missions, type), "questStates");
				if (states == null)
					continue;
				Array quests = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(states);
				for (int j = 0; j < quests.length; j++)
				{
					string questId = Runtime.toString(quests.__get(j));
					object quest = context.defs._get(new Array(new object[] { "missionQuests", questId }));
					if (quest == null)
						continue;
					int[] count = new int[] { Runtime.toInt(Reflect.field(states, questId)) };
					context.modules.achievements.conditions.processCondition(Reflect.field(quest, "condition"), new ConditionCounter(count));
					if (count[0] != Runtime.toInt(Reflect.field(states, questId)))
						context.storage._set(path(type, "questStates", questId), count[0]);
				}
			}
		}

		public virtual void finishMissionByTime(string missionType)
		{
			object mission = context.storage._get(path(missionType));
			if (mission == null)
				throw HaxeException.wrap("No mission " + missionType);
			context.storage._set(path(missionType, "finished"), true);
			context.commandEvents.events.push(Event.FinishMission);
		}

		/// <summary>
		/// Gives the current stage's reward once its quests are done (or when forced) and moves on
		/// to the next stage; the reward given comes back.
		/// </summary>
		public virtual object collectMissionQuestReward(string missionType, double time, object forceCollect)
		{
			object mission = context.storage._get(path(missionType));
			if (mission == null)
				throw HaxeException.wrap("No mission " + missionType);
			object stage = getStage(mission);
			object states = Reflect.field(mission, "questStates");
			Array quests = stage == null ? new Array<object>() : (Array)Reflect.field(stage, "quests");
			for (int i = 0; i < quests.length && !Runtime.toBool(forceCollect); i++)
			{
				string questId = Runtime.toString(quests.__get(i));
				object quest = context.defs._get(new Array(new object[] { "missionQuests", questId }));
				int need = quest == null ? 0 : Runtime.toInt(Reflect.field(quest, "count"));
				if (Runtime.toInt(Reflect.field(states, questId)) < need)
					throw HaxeException.wrap("Quest " + questId + " is not done");
			}
			object reward = stage == null ? null : Reflect.field(stage, "reward");
			context.modules.player.addResources(reward, ResourceChangeReason.MissionQuestRewardCollect(missionType));
			context.storage._set(path(missionType, "currentStageIndex"), Runtime.toInt(Reflect.field(mission, "currentStageIndex")) + 1);
			context.storage._set(path(missionType, "questStates"), new DynamicObject());
			context.commandEvents.events.push(Event.CompleteMission(missionType));
			return reward;
		}

		public virtual object removeFinishedMission(string missionType, double time)
		{
			object mission = context.storage._get(path(missionType));
			if (mission == null || !(Runtime.toBool(Reflect.field(mission, "finished")) || Runtime.toDouble(Reflect.field(mission, "endTime")) <= time))
				throw HaxeException.wrap("Mission " + missionType + " is not finished");
			context.storage._delete(path(missionType));
			return mission;
		}
	}
}
