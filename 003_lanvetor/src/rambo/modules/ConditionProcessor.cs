using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Evaluates a condition of the definitions (achievements, quests, contracts) against the
	/// events of the running command. A condition names an event in camel case (buildMapItem for
	/// BuildMapItem) and may narrow it by the event's first value (one id or a list of ids); each
	/// matching event adds 1, or its amount for gains and donations. haveRating and level set
	/// the count to the player's rating or level. The callback gets each result and returns
	/// false to stop.
	/// </summary>
	public class ConditionProcessor : HxObject
	{
		public Context context;

		public ConditionProcessor(EmptyObject empty)
		{
		}

		public ConditionProcessor(Context context)
		{
			this.context = context;
		}

		private static bool matches(object filter, object v)
		{
			if (filter == null || filter is bool)
				return filter == null || (bool)filter;
			Array list = filter as Array;
			if (list != null)
				return list.length == 0 || list.indexOf(v, null) >= 0;
			if (filter is DynamicObject)
				return true;
			return Runtime.eq(filter, v);
		}

		public virtual void processCondition(object condition, Function callback)
		{
			if (condition == null)
				return;
			if (Reflect.hasField(condition, "haveRating"))
			{
				object rating = context.storage._get(new Array(new object[] { "self", "player", "rating" }));
				callback.__hx_invoke1_o(0.0, ConditionResult.Set(Runtime.toInt(rating)));
				return;
			}
			if (Reflect.hasField(condition, "level"))
			{
				object exp = context.storage._get(new Array(new object[] { "self", "player", "exp" }));
				callback.__hx_invoke1_o(0.0, ConditionResult.Set(context.modules.player.getLevel(Runtime.toInt(exp))));
				return;
			}
			Array events = context.commandEvents.events;
			for (int i = 0; i < events.length; i++)
			{
				Event e = (Event)events.__get(i);
				string tag = e.getTag();
				string key = char.ToLowerInvariant(tag[0]) + tag.Substring(1);
				if (!Reflect.hasField(condition, key))
					continue;
				Array ps = e.getParams();
				if (!matches(Reflect.field(condition, key), ps.length > 0 ? ps.__get(0) : null))
					continue;
				int amount = 1;
				if ((tag == "GainResource" || tag == "GainReputation" || tag == "DonateClanResource" || tag == "GainHeroBoostConsumables") && ps.length > 1)
					amount = Runtime.toInt(ps.__get(1));
				if (!Runtime.toBool(callback.__hx_invoke1_o(0.0, ConditionResult.Add(amount))))
					return;
			}
		}
	}
}
