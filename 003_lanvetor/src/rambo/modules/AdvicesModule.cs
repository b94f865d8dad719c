/*
 * Picks the advice to show by reading the player's storage. chooseAdvice walks the advices
 * definitions in order and skips map-bound conditions while the current map is not the player's
 * primary owned one. For the rest it asks checkCondition, which counts map items through
 * countItems or reads the headquarters level and the open cells. The first met condition wins, so
 * list order sets priority.
 */
using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Advices shown to the player (advices: a list, each with a condition). A condition names
	/// what the player has not done yet (build or upgrade a map item, upgrade the headquarters,
	/// open a cell, ...); it is met while that is still to do.
	/// </summary>
	public class AdvicesModule : HxObject
	{
		public Context context;

		public AdvicesModule(EmptyObject empty)
		{
		}

		public AdvicesModule(Context context)
		{
			this.context = context;
		}

		/// <summary>
		/// Counts stored map items with this defId at level minLevel or above; with no map.items in
		/// storage the count is 0, and a minLevel of 0 counts every level.
		/// </summary>
		private int countItems(string defId, int minLevel)
		{
			object items = context.storage._get(new Array(new object[] { "map", "items" }));
			int n = 0;
			Array ids = items == null ? new Array<object>() : haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			for (int i = 0; i < ids.length; i++)
			{
				object item = Reflect.field(items, Runtime.toString(ids.__get(i)));
				if (Runtime.toString(Reflect.field(item, "defId")) == defId && Runtime.toInt(Reflect.field(item, "level")) >= minLevel)
					n++;
			}
			return n;
		}

		public virtual ConditionResult checkCondition(object condition, string data)
		{
			if (condition == null)
				return ConditionResult.Met;
			// Only the first of these fields found, in this order, is checked; for example
			// buildMapItem "x" stays met while zero items of x exist.
			if (Reflect.hasField(condition, "buildMapItem"))
				return countItems(Runtime.toString(Reflect.field(condition, "buildMapItem")), 0) == 0 ? ConditionResult.Met : ConditionResult.NotMet;
			if (Reflect.hasField(condition, "upgradeMapItem"))
			{
				object c = Reflect.field(condition, "upgradeMapItem");
				// For example, level 3 is met while no item of that defId has reached level 3.
				return countItems(Runtime.toString(Reflect.field(c, "defId")), Runtime.toInt(Reflect.field(c, "level"))) == 0 ? ConditionResult.Met : ConditionResult.NotMet;
			}
			if (Reflect.hasField(condition, "upgradeHq"))
			{
				object level = context.storage._get(new Array(new object[] { "self", "levels", "headquarters" }));
				return Runtime.toInt(level) < Runtime.toInt(Reflect.field(condition, "upgradeHq")) ? ConditionResult.Met : ConditionResult.NotMet;
			}
			if (Reflect.hasField(condition, "openCell"))
			{
				// A non-null data replaces the cell id named in the condition.
				string cellId = data ?? Runtime.toString(Reflect.field(condition, "openCell"));
				return context.storage._get(new Array(new object[] { "self", "globalMap", "openCells", cellId })) == null ? ConditionResult.Met : ConditionResult.NotMet;
			}
			return ConditionResult.NotMet;
		}

		public virtual bool conditionRequiresPrimaryMap(object condition)
		{
			return condition != null && (Reflect.hasField(condition, "buildMapItem") || Reflect.hasField(condition, "upgradeMapItem") || Reflect.hasField(condition, "upgradeHq"));
		}

		/// <summary>
		/// The first advice whose condition is met, as { adviceId }, or null.
		/// </summary>
		public virtual object chooseAdvice()
		{
			Array advices = (Array)context.defs._get(new Array(new object[] { "advices" }));
			for (int i = 0; advices != null && i < advices.length; i++)
			{
				object condition = Reflect.field(advices.__get(i), "condition");
				if (conditionRequiresPrimaryMap(condition) && !context.mapStorage.isPrimaryOwnedMap())
					continue;
				// Index 0 is Met; Set, Add and NotMet all count as not met here.
				if (checkCondition(condition, null).index == 0)
				{
					DynamicObject r = new DynamicObject();
					// adviceId is the advice's position in the list, not a field of the advice.
					Reflect.setField(r, "adviceId", i);
					return r;
				}
			}
			return null;
		}
	}
}
