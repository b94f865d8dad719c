using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Missions (missions.&lt;type&gt;): a queue of stages, each offering one quest per reputation
	/// type (stage.quests.&lt;reputation&gt;: the quest's defId in missionQuests, the reward id per
	/// difficulty, a reputation reward). The current mission of each type is kept under
	/// self.missions.currentMissions.&lt;type&gt;: defId, currentStageIndex (-1 before the first
	/// stage), the chosen reputation type, questStates (one object per stage, keyed by reputation
	/// type, each quest with its difficulty, condition, reward, count and requiredCount), seen,
	/// finished once past its end time, and isCompleted once the last stage is collected.
	/// A quest's difficulty is the first one its level band (by the player's level) counts, and its
	/// reward the band of missionQuestRewards[reward[difficulty]] for that difficulty.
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

		/// <summary>
		/// The band of levels (minLevel..maxLevel) holding the level; past every band, the last one.
		/// </summary>
		private object levelBand(object levels, int level)
		{
			Array bands = (Array)levels;
			if (bands == null || bands.length == 0)
				return null;
			for (int i = 0; i < bands.length; i++)
			{
				object band = bands.__get(i);
				if (Runtime.toInt(Reflect.field(band, "minLevel")) <= level && level <= Runtime.toInt(Reflect.field(band, "maxLevel")))
					return band;
			}
			return bands.__get(bands.length - 1);
		}

		private object buildQuestState(object stageQuest, int level)
		{
			string questId = Runtime.toString(Reflect.field(stageQuest, "defId"));
			object quest = context.defs._get(new Array(new object[] { "missionQuests", questId }));
			object band = levelBand(Reflect.field(quest, "levels"), level);
			object counts = Reflect.field(band, "counts");
			Array difficulties = counts == null ? new Array<object>() : haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(counts);
			string difficulty = difficulties.length > 0 ? Runtime.toString(difficulties.__get(0)) : null;
			DynamicObject state = new DynamicObject();
			Reflect.setField(state, "defId", questId);
			Reflect.setField(state, "difficulty", difficulty);
			Reflect.setField(state, "condition", Reflect.field(quest, "condition"));
			object rewardId = difficulty == null ? null : Reflect.field(Reflect.field(stageQuest, "reward"), difficulty);
			if (rewardId != null)
			{
				object rewardDef = context.defs._get(new Array(new object[] { "missionQuestRewards", Runtime.toString(rewardId) }));
				object reward = Reflect.field(Reflect.field(levelBand(Reflect.field(rewardDef, "levels"), level), "rewards"), difficulty);
				if (reward != null)
					Reflect.setField(state, "reward", reward);
			}
			if (Reflect.field(stageQuest, "reputationReward") != null)
				Reflect.setField(state, "reputationReward", Reflect.field(stageQuest, "reputationReward"));
			Reflect.setField(state, "count", 0);
			Reflect.setField(state, "requiredCount", difficulty == null ? 0 : Runtime.toInt(Reflect.field(counts, difficulty)));
			Reflect.setField(state, "rewardReceived", false);
			return state;
		}

		private object currentQuest(object mission)
		{
			object reputation = Reflect.field(mission, "currentStageReputationType");
			int index = Runtime.toInt(Reflect.field(mission, "currentStageIndex"));
			Array states = (Array)Reflect.field(mission, "questStates");
			if (reputation == null || states == null || index < 0 || index >= states.length)
				return null;
			return Reflect.field(states.__get(index), Runtime.toString(reputation));
		}

		/// <summary>
		/// Whether the mission is over: finished, or past its end time.
		/// </summary>
		private bool isOver(object mission, double time)
		{
			object endTime = Reflect.field(mission, "endTime");
			return Runtime.toBool(Reflect.field(mission, "finished")) || (endTime != null && Runtime.toDouble(endTime) <= time);
		}

		/// <summary>
		/// Whether each start condition is met: its cell captured (as a restriction's captureCell)
		/// and the mission it names (completeMission) completed.
		/// </summary>
		private bool areStartConditionsMet(object conditions)
		{
			for (int i = 0; conditions != null && i < ((Array)conditions).length; i++)
			{
				object condition = ((Array)conditions).__get(i);
				object completeMission = Reflect.field(condition, "completeMission");
				if (!context.modules.restrictions.areRestrictionsMet(condition) || (completeMission != null
					&& !Runtime.toBool(context.storage._get(new Array(new object[] { "self", "missions", "processedMissions", Runtime.toString(completeMission), "isCompleted" })))))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Starts a mission of each type the player has none of, chosen by weight among the missions
		/// of that type whose restriction and start conditions are met. A regular mission that is
		/// over is replaced once nextRegularMissionTime comes (a new regular mission sets that time to
		/// its own end), a finished temporary one once nextTemporaryMissionTime comes. A mission done
		/// with (processedMissions) comes again only if it is regular or temporary.
		/// </summary>
		public virtual void updateMissions(double time)
		{
			object defs = context.defs._get(new Array(new object[] { "missions" }));
			if (defs == null)
				return;
			int level = context.modules.player.getLevel(Runtime.toInt(context.storage._get(new Array(new object[] { "self", "player", "exp" }))));
			DynamicObject weights = new DynamicObject();
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(defs);
			for (int i = 0; i < ids.length; i++)
			{
				string id = Runtime.toString(ids.__get(i));
				object def = Reflect.field(defs, id);
				string type = Runtime.toString(Reflect.field(def, "type")) ?? id;
				object current = context.storage._get(path(type));
				if (current != null && (type == "regular" ? isOver(current, time) : type == "temporary" && Runtime.toBool(Reflect.field(current, "finished")))
					&& Runtime.toDouble(context.storage._get(new Array(new object[] { "self", "missions", type == "regular" ? "nextRegularMissionTime" : "nextTemporaryMissionTime" }))) <= time)
				{
					removeFinishedMission(type, time);
					current = null;
				}
				bool processed = context.storage._get(new Array(new object[] { "self", "missions", "processedMissions", id })) != null;
				if (current != null || (processed && type != "regular" && type != "temporary") || !context.modules.restrictions.areRestrictionsMet(Reflect.field(def, "restriction"))
					|| !areStartConditionsMet(Reflect.field(def, "startConditions")))
					continue;
				if (Reflect.field(weights, type) == null)
					Reflect.setField(weights, type, new DynamicObject());
				Reflect.setField(Reflect.field(weights, type), id, Reflect.field(def, "weight"));
			}
			Array types = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(weights);
			for (int i = 0; i < types.length; i++)
			{
				string type = Runtime.toString(types.__get(i));
				object typeWeights = Reflect.field(weights, type);
				string id = Runtime.toString(context.modules.random.weightedRandom(haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(typeWeights), new ContractsModule_getRandomContractType_296__Fun(typeWeights)));
				object def = Reflect.field(defs, id);
				Array<object> states = new Array<object>();
				Array queue = (Array)Reflect.field(def, "queue");
				for (int j = 0; queue != null && j < queue.length; j++)
				{
					object quests = Reflect.field(queue.__get(j), "quests");
					DynamicObject stage = new DynamicObject();
					Array reputations = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(quests);
					for (int k = 0; k < reputations.length; k++)
					{
						string reputation = Runtime.toString(reputations.__get(k));
						Reflect.setField(stage, reputation, buildQuestState(Reflect.field(quests, reputation), level));
					}
					states.push(stage);
				}
				DynamicObject mission = new DynamicObject();
				Reflect.setField(mission, "defId", id);
				Reflect.setField(mission, "currentStageIndex", -1);
				Reflect.setField(mission, "questStates", states);
				Reflect.setField(mission, "seen", false);
				Reflect.setField(mission, "finished", false);
				Reflect.setField(mission, "isCompleted", false);
				Reflect.setField(mission, "rewardReceived", false);
				if (Reflect.field(def, "duration") != null)
				{
					Reflect.setField(mission, "endTime", time + Runtime.toDouble(Reflect.field(def, "duration")));
					if (type == "regular")
						context.storage._set(new Array(new object[] { "self", "missions", "nextRegularMissionTime" }), time + Runtime.toDouble(Reflect.field(def, "duration")));
				}
				context.storage._set(path(type), mission);
			}
		}

		/// <summary>
		/// Starts the quest of the chosen reputation type in the current stage (the first stage
		/// while none has started).
		/// </summary>
		public virtual void startStageQuest(string missionType, string reputation, double time)
		{
			object mission = context.storage._get(path(missionType));
			if (mission == null)
				throw HaxeException.wrap("No mission " + missionType);
			int index = Runtime.toInt(Reflect.field(mission, "currentStageIndex"));
			Array states = (Array)Reflect.field(mission, "questStates");
			int stageIndex = index < 0 ? 0 : index;
			if (states == null || stageIndex >= states.length || Reflect.field(states.__get(stageIndex), reputation) == null)
				throw HaxeException.wrap("No quest " + reputation + " in mission " + missionType);
			if (index < 0)
				context.storage._set(path(missionType, "currentStageIndex"), stageIndex);
			context.storage._set(path(missionType, "currentStageReputationType"), reputation);
		}

		/// <summary>
		/// Counts this command's events towards the started quest of each current mission.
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
				object mission = Reflect.field(missions, type);
				object quest = currentQuest(mission);
				if (quest == null || Runtime.toBool(Reflect.field(quest, "rewardReceived")))
					continue;
				int[] count = new int[] { Runtime.toInt(Reflect.field(quest, "count")) };
				context.modules.achievements.conditions.processCondition(Reflect.field(quest, "condition"), new ConditionCounter(count));
				if (count[0] != Runtime.toInt(Reflect.field(quest, "count")))
				{
					Reflect.setField(quest, "count", count[0]);
					context.storage._set(path(type, "questStates"), Reflect.field(mission, "questStates"));
				}
			}
		}

		/// <summary>
		/// Marks the mission finished; a temporary mission is replaced replaceTemporaryMissionDelay
		/// after that (nextTemporaryMissionTime).
		/// </summary>
		private void finish(string missionType, double time)
		{
			context.storage._set(path(missionType, "finished"), true);
			if (missionType == "temporary")
				context.storage._set(new Array(new object[] { "self", "missions", "nextTemporaryMissionTime" }),
					time + Runtime.toDouble(context.defs._get(new Array(new object[] { "commonVariables", "replaceTemporaryMissionDelay" }))));
		}

		/// <summary>
		/// Marks the mission finished once its end time is past. A mission still running (one that
		/// replaced the timed-out mission whose tick asks this) is left as it is.
		/// </summary>
		public virtual void finishMissionByTime(string missionType)
		{
			object mission = context.storage._get(path(missionType));
			if (mission == null)
				throw HaxeException.wrap("No mission " + missionType);
			if (!isOver(mission, context.commands.commandTime))
				return;
			finish(missionType, context.commands.commandTime);
			context.commandEvents.events.push(Event.FinishMission);
		}

		/// <summary>
		/// Gives the started quest's reward once its count is reached (or when forced), then moves
		/// on to the next stage, or marks the mission completed after the last one. The reward
		/// given comes back: resource {type, amount}, chest, or heroPart.
		/// </summary>
		public virtual object collectMissionQuestReward(string missionType, double time, object forceCollect)
		{
			object mission = context.storage._get(path(missionType));
			if (mission == null)
				throw HaxeException.wrap("No mission " + missionType);
			object quest = currentQuest(mission);
			if (quest == null || Runtime.toBool(Reflect.field(quest, "rewardReceived")))
				throw HaxeException.wrap("No started quest in mission " + missionType);
			string questId = Runtime.toString(Reflect.field(quest, "defId"));
			if (!Runtime.toBool(forceCollect) && Runtime.toInt(Reflect.field(quest, "count")) < Runtime.toInt(Reflect.field(quest, "requiredCount")))
				throw HaxeException.wrap("Quest " + questId + " is not done");
			DynamicObject result = new DynamicObject();
			object reward = Reflect.field(quest, "reward");
			object resource = Reflect.field(reward, "resource");
			if (resource != null)
			{
				context.modules.player.addOneResource(Runtime.toString(Reflect.field(resource, "type")), Runtime.toInt(Reflect.field(resource, "amount")), ResourceChangeReason.MissionQuestRewardCollect(questId));
				Reflect.setField(result, "resource", resource);
			}
			object chest = Reflect.field(reward, "chest");
			if (chest != null)
			{
				context.modules.chests.addChests(Runtime.toString(chest), 1, ChestAddReason.Quest);
				Reflect.setField(result, "chest", chest);
			}
			object heroPart = Reflect.field(reward, "heroPart");
			if (heroPart != null)
			{
				string heroDefId = Runtime.toString(Reflect.field(heroPart, "defId"));
				object added = context.modules.heroes.addHeroParts(heroDefId, Runtime.toInt(Reflect.field(heroPart, "amount")));
				Reflect.setField(result, "heroPart", context.modules.heroes.convertAddHeroPartsResult(Reflect.field(added, "heroId"), heroDefId, false, added));
			}
			Reflect.setField(quest, "rewardReceived", true);
			Array states = (Array)Reflect.field(mission, "questStates");
			context.storage._set(path(missionType, "questStates"), states);
			int index = Runtime.toInt(Reflect.field(mission, "currentStageIndex"));
			if (index + 1 < states.length)
			{
				context.storage._set(path(missionType, "currentStageIndex"), index + 1);
				context.storage._delete(path(missionType, "currentStageReputationType"));
			}
			else
			{
				context.storage._set(path(missionType, "isCompleted"), true);
				context.storage._set(path(missionType, "rewardReceived"), true);
				finish(missionType, time);
			}
			context.commandEvents.events.push(Event.CompleteMission(missionType));
			return result;
		}

		/// <summary>
		/// Drops a mission that is over and keeps it under processedMissions.&lt;defId&gt; (its
		/// stage, chosen reputation type and whether it was completed), where story cells read it.
		/// </summary>
		public virtual object removeFinishedMission(string missionType, double time)
		{
			object mission = context.storage._get(path(missionType));
			if (mission == null || !isOver(mission, time))
				throw HaxeException.wrap("Mission " + missionType + " is not finished");
			context.storage._delete(path(missionType));
			string defId = Runtime.toString(Reflect.field(mission, "defId"));
			DynamicObject processed = new DynamicObject();
			Reflect.setField(processed, "defId", defId);
			Reflect.setField(processed, "currentStageIndex", Reflect.field(mission, "currentStageIndex"));
			if (Reflect.field(mission, "currentStageReputationType") != null)
				Reflect.setField(processed, "currentStageReputationType", Reflect.field(mission, "currentStageReputationType"));
			Reflect.setField(processed, "isCompleted", Runtime.toBool(Reflect.field(mission, "isCompleted")));
			context.storage._set(new Array(new object[] { "self", "missions", "processedMissions", defId }), processed);
			return mission;
		}
	}
}
