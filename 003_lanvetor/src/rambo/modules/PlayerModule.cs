using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// The player's experience and level, resources, rating and clan donations. Resources live
	/// under self.player.resources; experience under self.player.exp.
	/// </summary>
	public class PlayerModule : HxObject
	{
		public Context context;

		public PlayerChangeHandler changeHandler;

		public PlayerModule(EmptyObject empty)
		{
		}

		public PlayerModule(Context context)
		{
			__hx_ctor_rambo_modules_PlayerModule(this, context);
		}

		public static void __hx_ctor_rambo_modules_PlayerModule(PlayerModule module, Context context)
		{
			module.context = context;
			module.changeHandler = new PlayerChangeHandler();
		}

		/// <summary>
		/// The zero-based level reached with the given experience: the last row of
		/// playerLevelsTable whose exp is not above it.
		/// </summary>
		public virtual int getLevel(int exp)
		{
			Array table = (Array)context.defs._get(new Array(new object[] { "playerLevelsTable" }));
			int level = 0;
			for (int i = 0; i < table.length; i++)
			{
				if (Runtime.toInt(Runtime.getField(table.__get(i), "exp", 5049501, true)) <= exp)
					level = i;
			}
			return level;
		}

		/// <summary>
		/// The experience at which the given level starts; past the table, the last row's.
		/// </summary>
		public virtual int getExpToLevel(int level)
		{
			Array table = (Array)context.defs._get(new Array(new object[] { "playerLevelsTable" }));
			if (level < 0)
				level = 0;
			if (level >= table.length)
				level = table.length - 1;
			return Runtime.toInt(Runtime.getField(table.__get(level), "exp", 5049501, true));
		}

		private int getResource(string res)
		{
			object v = context.storage._get(new Array(new object[] { "self", "player", "resources", res }));
			return v == null ? 0 : Runtime.toInt(v);
		}

		public virtual void addExp(int exp, ResourceChangeReason reason)
		{
			if (exp <= 0)
				return;
			object stored = context.storage._get(new Array(new object[] { "self", "player", "exp" }));
			int oldExp = stored == null ? 0 : Runtime.toInt(stored);
			int oldLevel = getLevel(oldExp);
			context.storage._set(new Array(new object[] { "self", "player", "exp" }), oldExp + exp);
			context.commandEvents.events.push(Event.GainResource("exp", exp, reason));
			int newLevel = getLevel(oldExp + exp);
			for (int level = oldLevel + 1; level <= newLevel; level++)
				changeHandler.levelChanged(level);
		}

		/// <summary>
		/// Adds each resource of the set; storable resources are cut to the free storage capacity.
		/// </summary>
		public virtual void addResources(object resources, ResourceChangeReason reason)
		{
			if (resources == null)
				return;
			Array names = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources);
			for (int i = 0; i < names.length; i++)
			{
				string res = Runtime.toString(names.__get(i));
				addOneResource(res, Runtime.toInt(Reflect.field(resources, res)), reason);
			}
		}

		/// <summary>
		/// Adds what the storage holds of the amount; the part that did not fit comes back.
		/// </summary>
		public virtual int addOneResource(string res, int amount, ResourceChangeReason reason)
		{
			if (res == "exp")
			{
				addExp(amount, reason);
				return 0;
			}
			if (amount <= 0)
				return 0;
			int remain = getRemainStorageCapacity(res);
			int added = amount > remain ? (remain < 0 ? 0 : remain) : amount;
			context.storage._set(new Array(new object[] { "self", "player", "resources", res }), getResource(res) + added);
			context.commandEvents.events.push(Event.GainResource(res, added, reason));
			return amount - added;
		}

		/// <summary>
		/// Takes the resources of the set. When one is short, the command is refused, unless
		/// spendReal is set: then the missing part is bought with "real" at the exchange rates.
		/// </summary>
		public virtual void spendResources(object resources, ResourceChangeReason reason, object spendReal)
		{
			if (resources == null)
				return;
			Array names = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources);
			DynamicObject missing = new DynamicObject();
			bool anyMissing = false;
			for (int i = 0; i < names.length; i++)
			{
				string res = Runtime.toString(names.__get(i));
				int need = Runtime.toInt(Reflect.field(resources, res));
				int have = getResource(res);
				if (need > have && res != "real")
				{
					Reflect.setField(missing, res, need - have);
					anyMissing = true;
				}
			}
			int realNeed = Runtime.toInt(Reflect.field(resources, "real"));
			if (anyMissing)
			{
				if (!Runtime.toBool(spendReal))
					throw HaxeException.wrap("Not enough resources");
				realNeed += context.modules.resourceExchange.getResourcesCost(missing);
			}
			if (realNeed > getResource("real"))
				throw HaxeException.wrap("Not enough real");
			for (int i = 0; i < names.length; i++)
			{
				string res = Runtime.toString(names.__get(i));
				if (res == "real")
					continue;
				int need = Runtime.toInt(Reflect.field(resources, res));
				int have = getResource(res);
				context.storage._set(new Array(new object[] { "self", "player", "resources", res }), need > have ? 0 : have - need);
			}
			if (realNeed > 0)
				context.storage._set(new Array(new object[] { "self", "player", "resources", "real" }), getResource("real") - realNeed);
		}

		/// <summary>
		/// Takes what there is of each resource of the set, down to zero (a plundered base).
		/// </summary>
		public virtual void removeResources(object resources, ResourceChangeReason reason)
		{
			Array names = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources);
			for (int i = 0; i < names.length; i++)
			{
				string res = Runtime.toString(names.__get(i));
				int have = getResource(res);
				int take = Runtime.toInt(Reflect.field(resources, res));
				context.storage._set(new Array(new object[] { "self", "player", "resources", res }), take > have ? 0 : have - take);
			}
		}

		public virtual void changeRating(int delta)
		{
			object stored = context.storage._get(new Array(new object[] { "self", "player", "rating" }));
			int rating = (stored == null ? 0 : Runtime.toInt(stored)) + delta;
			if (rating < 0)
				rating = 0;
			context.storage._set(new Array(new object[] { "self", "player", "rating" }), rating);
			context.commandEvents.events.push(Event.ChangeRating(delta, rating));
		}

		public virtual void addNpcRating(int delta)
		{
			object stored = context.storage._get(new Array(new object[] { "self", "player", "npcRating" }));
			context.storage._set(new Array(new object[] { "self", "player", "npcRating" }), (stored == null ? 0 : Runtime.toInt(stored)) + delta);
		}

		/// <summary>
		/// Adds reputation points by type (self.reputation.&lt;type&gt;).
		/// </summary>
		public virtual void addReputation(object reputation)
		{
			if (reputation == null)
				return;
			Array types = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(reputation);
			for (int i = 0; i < types.length; i++)
			{
				string type = Runtime.toString(types.__get(i));
				int amount = Runtime.toInt(Reflect.field(reputation, type));
				object stored = context.storage._get(new Array(new object[] { "self", "reputation", type }));
				context.storage._set(new Array(new object[] { "self", "reputation", type }), (stored == null ? 0 : Runtime.toInt(stored)) + amount);
				context.commandEvents.events.push(Event.GainReputation(type, amount));
			}
		}

		public virtual int getRemainStorageCapacity(string res)
		{
			return getResourceLimit(res) - getResource(res);
		}

		/// <summary>
		/// The storage capacity for a resource: the capacity of each built item's level summed
		/// (storages and generators). "real" has no limit.
		/// </summary>
		public virtual int getResourceLimit(string res)
		{
			if (res == "real")
				return int.MaxValue;
			return sumOverItems(res, "capacity", 1136329018);
		}

		/// <summary>
		/// Stores the limit of each resource the player holds under self.resourceLimits (where the
		/// client and a battle's reward read them), writing only those that changed. "real" has no
		/// limit and is left out.
		/// </summary>
		public virtual void updateResourceLimits()
		{
			object resources = context.storage._get(new Array(new object[] { "self", "player", "resources" }));
			if (resources == null)
				return;
			Array names = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources);
			for (int i = 0; i < names.length; i++)
			{
				string res = Runtime.toString(names.__get(i));
				if (res == "real")
					continue;
				int limit = getResourceLimit(res);
				object stored = context.storage._get(new Array(new object[] { "self", "resourceLimits", res }));
				if (stored == null || Runtime.toInt(stored) != limit)
					context.storage._set(new Array(new object[] { "self", "resourceLimits", res }), limit);
			}
		}

		/// <summary>
		/// The production rate of a resource summed over the idle generators of the map.
		/// </summary>
		public virtual int getResourceRate(string res)
		{
			return sumOverItems(res, "rate", 1269060320);
		}

		private int sumOverItems(string res, string field, int hash)
		{
			object items = context.storage._get(new Array(new object[] { "map", "items" }));
			if (items == null)
				return 0;
			int total = 0;
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			for (int i = 0; i < ids.length; i++)
			{
				object item = Reflect.field(items, Runtime.toString(ids.__get(i)));
				object state = Runtime.getField(item, "state", 67859985, false);
				if (state != null && Runtime.toString(Runtime.getField(state, "stateId", 912399436, false)) == "building")
					continue;
				object def = context.defs._get(new Array(new object[] { "mapItems", Runtime.toString(Runtime.getField(item, "defId", 1461859584, true)) }));
				if (def == null)
					continue;
				Array levels = (Array)Runtime.getField(def, "levels", 609205871, false);
				if (levels == null)
					continue;
				object levelDef = levels.__get(Runtime.toInt(Runtime.getField(item, "level", 1919096196, false)));
				object v = levelDef == null ? null : Runtime.getField(levelDef, field, hash, false);
				if (v == null)
					continue;
				if (Runtime.isNumber(v))
				{
					if (CastTools.is_ResGeneratorDef(def) ? res == resourceOfGenerator(def) : false)
						total += Runtime.toInt(v);
				}
				else if (Reflect.hasField(v, res))
				{
					total += Runtime.toInt(Reflect.field(v, res));
				}
			}
			return total;
		}

		private static string resourceOfGenerator(object def)
		{
			string type = Runtime.toString(Runtime.getField(def, "type", 1292432058, true));
			return type.EndsWith("Generator") ? type.Substring(0, type.Length - "Generator".Length) : type;
		}

		/// <summary>
		/// The clan donation level reached with the given donation experience (clanDonateLevels).
		/// </summary>
		public virtual int clanDonateExpToLevel(int exp)
		{
			Array levels = (Array)context.defs._get(new Array(new object[] { "clanDonateLevels" }));
			int level = 0;
			for (int i = 0; i < levels.length; i++)
			{
				if (Runtime.toInt(Runtime.getField(levels.__get(i), "exp", 5049501, true)) <= exp)
					level = i;
			}
			return level;
		}

		/// <summary>
		/// The donation experience the resources are worth at the current level's exchange rates.
		/// </summary>
		public virtual int clanDonateResourcesToExp(object resources)
		{
			object levelDef = getClanDonateLevelDef(0);
			object rates = Runtime.getField(levelDef, "resourceToExpExchange", 1754069111, true);
			double exp = 0;
			Array names = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources);
			for (int i = 0; i < names.length; i++)
			{
				string res = Runtime.toString(names.__get(i));
				exp += Runtime.toDouble(Reflect.field(resources, res)) * Runtime.toDouble(Reflect.field(rates, res));
			}
			return (int)exp;
		}

		private object getClanDonateLevelDef(int offset)
		{
			object stored = context.storage._get(new Array(new object[] { "self", "player", "clanDonateExp" }));
			int level = clanDonateExpToLevel(stored == null ? 0 : Runtime.toInt(stored)) + offset;
			Array levels = (Array)context.defs._get(new Array(new object[] { "clanDonateLevels" }));
			return level < levels.length ? levels.__get(level) : null;
		}

		public virtual object clanDonateExpToLevelDef(int exp)
		{
			Array levels = (Array)context.defs._get(new Array(new object[] { "clanDonateLevels" }));
			return levels.__get(clanDonateExpToLevel(exp));
		}

		public virtual object getClanDonateNextLevelDef()
		{
			return getClanDonateLevelDef(1);
		}

		/// <summary>
		/// Pays out the reward the last clan war left for the player (self.clanWarReward).
		/// </summary>
		public virtual void collectClanWarReward()
		{
			object reward = context.storage._get(new Array(new object[] { "self", "clanWarReward" }));
			if (reward == null)
				throw HaxeException.wrap("No clan war reward");
			addResources(reward, ResourceChangeReason.ClanWarReward(null));
			context.storage._delete(new Array(new object[] { "self", "clanWarReward" }));
		}

		/// <summary>
		/// Starts a new donation allowance once clan.clanDonateCooldown has passed since self.clanDonateTime.
		/// </summary>
		public virtual void tryResetClanDonateResourcesLimit(double time)
		{
			object last = context.storage._get(new Array(new object[] { "self", "clanDonateTime" }));
			if (last != null && time - Runtime.toDouble(last) < Runtime.toDouble(context.defs._get(new Array(new object[] { "clan", "clanDonateCooldown" }))))
				return;
			context.storage._delete(new Array(new object[] { "self", "clanDonateTime" }));
			context.storage._delete(new Array(new object[] { "self", "clanDonateResources" }));
		}

		/// <summary>
		/// Resets the donation allowance at once, for "real": clan.clanDonateLimitResetCost by the
		/// count of such resets (self.clanDonateLimitResets), its last price past the end.
		/// </summary>
		public virtual void resetClanDonateResourcesLimitForReal()
		{
			object resets = context.storage._get(new Array(new object[] { "self", "clanDonateLimitResets" }));
			int count = resets == null ? 0 : Runtime.toInt(resets);
			Array costs = (Array)context.defs._get(new Array(new object[] { "clan", "clanDonateLimitResetCost" }));
			object cost = costs.__get(count < costs.length ? count : costs.length - 1);
			spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", cost), ResourceChangeReason.ClanDonate, null);
			context.storage._set(new Array(new object[] { "self", "clanDonateLimitResets" }), count + 1);
			context.storage._delete(new Array(new object[] { "self", "clanDonateTime" }));
			context.storage._delete(new Array(new object[] { "self", "clanDonateResources" }));
		}
	}
}
