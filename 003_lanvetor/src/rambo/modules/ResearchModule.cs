/*
 * Runs the upgrade cycle of researched units, actions and mines through one set of kind-generic
 * methods; the per-kind wrappers at the end only supply the storage kind. startUpgrade charges
 * either the level's cost or an instant price in real, records an upgrade state with its end time
 * and puts the training camp into research. finishUpgrade and speedUpUpgrade end through complete,
 * which raises the level by one and resets item and camp to idle; abortUpgrade refunds half and
 * resets both without a level change. The stored level picks which entry of the definition's
 * levels array describes the next upgrade, so only complete may change it.
 */
using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Research of units, actions (abilities) and mines. Each researched item is kept under
	/// self.units / self.actions / self.mines as { level, stateId, startTime, endTime }; an upgrade
	/// costs the current level's upgrade cost and takes its duration.
	/// </summary>
	public class ResearchModule : HxObject
	{
		public Context context;

		public ResearchModule(EmptyObject empty)
		{
		}

		public ResearchModule(Context context)
		{
			this.context = context;
		}

		private object getItem(string kind, string defId)
		{
			return context.storage._get(new Array(new object[] { "self", kind, defId }));
		}

		public virtual int getLevel(string kind, string defId)
		{
			object item = getItem(kind, defId);
			// An item never researched has level 0, so its first upgrade is described by
			// levels[0].
			return item == null ? 0 : Runtime.toInt(Runtime.getField(item, "level", 1919096196, false));
		}

		public virtual int getUnitLevel(string unitDefId)
		{
			return getLevel("units", unitDefId);
		}

		private object getUpgradeDef(string kind, string defId)
		{
			// Mines are defined among the map items, so their definitions are read under mapItems
			// while their research state stays under self.mines.
			string defKind = kind == "mines" ? "mapItems" : kind;
			object def = context.defs._get(new Array(new object[] { defKind, defId }));
			if (def == null)
				throw HaxeException.wrap("Unknown " + kind + " " + defId);
			Array levels = (Array)Runtime.getField(def, "levels", 609205871, true);
			// The current level indexes the next upgrade: at level 2 it is levels[2].upgrade. A
			// level entry that is null or has no upgrade throws, so an item at its last level
			// cannot start another upgrade.
			object levelDef = levels.__get(getLevel(kind, defId));
			object upgrade = levelDef == null ? null : Runtime.getField(levelDef, "upgrade", 1664201884, false);
			if (upgrade == null)
				throw HaxeException.wrap("No upgrade for " + defId);
			return upgrade;
		}

		private void setState(string kind, string defId, string stateId, double startTime, double endTime)
		{
			// Keeps the current level and replaces the whole stored item with new state fields.
			DynamicObject item = new DynamicObject();
			Reflect.setField(item, "level", getLevel(kind, defId));
			Reflect.setField(item, "stateId", stateId);
			Reflect.setField(item, "startTime", startTime);
			Reflect.setField(item, "endTime", endTime);
			context.storage._set(new Array(new object[] { "self", kind, defId }), item);
		}

		private bool isUpgrading(string kind, string defId)
		{
			object item = getItem(kind, defId);
			return item != null && Runtime.toString(Runtime.getField(item, "stateId", 912399436, false)) == "upgrade";
		}

		public virtual void startUpgrade(string kind, double time, string defId, bool instantly, bool spendReal)
		{
			// The check is per item, so starting a second upgrade of the same item throws before
			// anything is charged.
			if (isUpgrading(kind, defId))
				throw HaxeException.wrap("already upgrading");
			object upgrade = getUpgradeDef(kind, defId);
			// Restrictions are checked before any spending, so a start that fails on a restriction
			// costs nothing.
			context.modules.restrictions.ensureRestrictionsMet(Runtime.getField(upgrade, "restriction", 996864012, false));
			object cost = Runtime.getField(upgrade, "cost", 1103412813, true);
			int duration = Runtime.toInt(Runtime.getField(upgrade, "duration", 344854356, true));
			if (instantly)
			{
				// The instant price in real is the cost's exchange value plus the full duration
				// converted as time. The cost resources themselves are not spent on this path,
				// only real.
				int real = context.modules.resourceExchange.getResourcesCost(cost) + context.modules.resourceExchange.exchangeTime(duration, duration);
				context.modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", real), ResourceChangeReason.ResearchInstant(defId), null);
				// An upgrade state ending now is written first because complete needs the item in
				// storage. The camp is never put into research on this path.
				setState(kind, defId, "upgrade", time, time);
				complete(kind, time, defId);
				return;
			}
			context.modules.player.spendResources(cost, ResourceChangeReason.ResearchStart(defId), spendReal);
			setState(kind, defId, "upgrade", time, time + duration);
			// The camp's research state carries the same start and end times as the item.
			setCampState("research", time, time + duration);
		}

		/// <summary>
		/// The training camp (academy) is in the "research" state while an item researches; a camp in
		/// any other state is left as it is when a research ends.
		/// </summary>
		private void setCampState(string stateId, double startTime, double endTime)
		{
			object camp = context.modules.map.getTrainingCamp();
			// Resetting to idle only affects a camp that is currently in research. When no camp is
			// found, both setting and resetting do nothing.
			if (camp == null || (stateId == "idle" && Runtime.toString(Runtime.getField(Runtime.getField(camp, "state", 67859985, true), "stateId", 912399436, true)) != "research"))
				return;
			DynamicObject state = new DynamicObject();
			Reflect.setField(state, "stateId", stateId);
			Reflect.setField(state, "startTime", startTime);
			Reflect.setField(state, "endTime", endTime);
			context.mapStorage.setMapItemState(camp, state);
		}

		public virtual void finishUpgrade(string kind, double time, string defId)
		{
			if (!isUpgrading(kind, defId))
				throw HaxeException.wrap("not in upgrade state");
			// Finishing before endTime throws, while endTime equal to time is allowed. An upgrade
			// started at 100 with duration 60 can be finished from time 160 on.
			if (Runtime.toDouble(Runtime.getField(getItem(kind, defId), "endTime", 790726024, true)) > time)
				throw HaxeException.wrap("wrong time to upgrade");
			complete(kind, time, defId);
		}

		public virtual void speedUpUpgrade(string kind, double time, string defId)
		{
			if (!isUpgrading(kind, defId))
				throw HaxeException.wrap("not in upgrade state");
			object upgrade = getUpgradeDef(kind, defId);
			// The remaining time is truncated to int before exchange, and exchangeTime also
			// receives the full duration. For example, 30.7 left of 60 passes (30, 60).
			double remain = Runtime.toDouble(Runtime.getField(getItem(kind, defId), "endTime", 790726024, true)) - time;
			int real = context.modules.resourceExchange.exchangeTime((int)remain, Runtime.toInt(Runtime.getField(upgrade, "duration", 344854356, true)));
			context.modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", real), ResourceChangeReason.ResearchSpeedup(defId), null);
			complete(kind, time, defId);
		}

		/// <summary>
		/// Stops an upgrade before its end and gives back half of its cost.
		/// </summary>
		public virtual void abortUpgrade(string kind, double time, string defId)
		{
			if (!isUpgrading(kind, defId))
				throw HaxeException.wrap("not in upgrade state");
			// Abort must come strictly before endTime; at or after it, only finishUpgrade or
			// speedUpUpgrade applies.
			if (Runtime.toDouble(Runtime.getField(getItem(kind, defId), "endTime", 790726024, true)) <= time)
				throw HaxeException.wrap("can't abort, already upgraded");
			object upgrade = getUpgradeDef(kind, defId);
			// The refund is the current level's upgrade cost times 0.5 through ResourceTools.mul.
			// That is the cost charged at start, because the level cannot change while upgrading.
			context.modules.player.addResources(ResourceTools.mul(Runtime.getField(upgrade, "cost", 1103412813, true), 0.5), ResourceChangeReason.ResearchAbort(defId));
			// endTime 0 marks the idle state, the same value complete writes.
			setState(kind, defId, "idle", time, 0);
			setCampState("idle", time, 0);
		}

		private void complete(string kind, double time, string defId)
		{
			// The upgrade definition is read before the level is raised, so the exp awarded comes
			// from the level just finished.
			object upgrade = getUpgradeDef(kind, defId);
			int level = getLevel(kind, defId) + 1;
			DynamicObject item = new DynamicObject();
			Reflect.setField(item, "level", level);
			Reflect.setField(item, "stateId", "idle");
			Reflect.setField(item, "startTime", time);
			Reflect.setField(item, "endTime", 0);
			// The item is built here rather than through setState, because setState would write
			// back the old level read from storage.
			context.storage._set(new Array(new object[] { "self", kind, defId }), item);
			setCampState("idle", time, 0);
			context.modules.player.addExp(Runtime.toInt(Runtime.getField(upgrade, "exp", 5049501, false)), ResourceChangeReason.ResearchComplete(defId));
			// The event is pushed last, after storage, camp and exp are updated.
			context.commandEvents.events.push(Event.ResearchComplete);
		}

		public virtual void startUpgradeUnit(double time, string defId, bool instantly, bool spendReal) { startUpgrade("units", time, defId, instantly, spendReal); }

		public virtual void finishUpgradeUnit(double time, string defId) { finishUpgrade("units", time, defId); }

		public virtual void speedUpUpgradeUnit(double time, string defId) { speedUpUpgrade("units", time, defId); }

		public virtual void abortUpgradeUnit(double time, string defId) { abortUpgrade("units", time, defId); }

		public virtual void startUpgradeAction(double time, string defId, bool instantly, bool spendReal) { startUpgrade("actions", time, defId, instantly, spendReal); }

		public virtual void finishUpgradeAction(double time, string defId) { finishUpgrade("actions", time, defId); }

		public virtual void speedUpUpgradeAction(double time, string defId) { speedUpUpgrade("actions", time, defId); }

		public virtual void abortUpgradeAction(double time, string defId) { abortUpgrade("actions", time, defId); }

		public virtual void startUpgradeMine(double time, string defId, bool instantly, bool spendReal) { startUpgrade("mines", time, defId, instantly, spendReal); }

		public virtual void finishUpgradeMine(double time, string defId) { finishUpgrade("mines", time, defId); }

		public virtual void speedUpUpgradeMine(double time, string defId) { speedUpUpgrade("mines", time, defId); }

		public virtual void abortUpgradeMine(double time, string defId) { abortUpgrade("mines", time, defId); }
	}
}
