/*
 * Activates, extends and clears timed buffs. activateBuff reads the buff's definition from
 * context.defs, charges its buyCost unless free is truthy, and writes the buff's end time to
 * storage under self.buffs.<id>. Deactivation deletes that entry, either for one id or for every
 * stored id whose definition has a given type. Time left is measured from those stored end times
 * against a time the caller passes in, so every time given here must come from one clock.
 */
using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Timed buffs such as a shield. A buff of the definitions (buffs.&lt;id&gt;) has a type, a
	/// duration and a cost; an active buff is kept under self.buffs.&lt;id&gt; as its end time.
	/// </summary>
	public class BuffsModule : HxObject
	{
		public Context context;

		public BuffsModule(EmptyObject empty)
		{
		}

		public BuffsModule(Context context)
		{
			this.context = context;
		}

		public virtual void activateBuff(string buffId, double time, object free)
		{
			object def = context.defs._get(new Array(new object[] { "buffs", buffId }));
			if (def == null)
				throw HaxeException.wrap("Unknown buff " + buffId);
			if (!Runtime.toBool(free))
				context.modules.player.spendResources(Reflect.field(def, "buyCost"), ResourceChangeReason.BuffActivate(buffId), null);
			double start = time;
			object active = context.storage._get(new Array(new object[] { "self", "buffs", buffId }));
			// Renewing a buff that is still running extends it from its current end. For example,
			// a buff ending at 100, renewed at 40 with duration 30, ends at 130 rather than 70. An
			// entry whose end has passed restarts from time.
			if (active != null && Runtime.toDouble(active) > time)
				start = Runtime.toDouble(active);
			context.storage._set(new Array(new object[] { "self", "buffs", buffId }), start + Runtime.toDouble(Reflect.field(def, "duration")));
		}

		public virtual void deactivateBuff(string buffId)
		{
			if (context.storage._get(new Array(new object[] { "self", "buffs", buffId })) != null)
				context.storage._delete(new Array(new object[] { "self", "buffs", buffId }));
		}

		public virtual void deactivateBuffOfType(string type)
		{
			object buffs = context.storage._get(new Array(new object[] { "self", "buffs" }));
			if (buffs == null)
				return;
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(buffs);
			for (int i = 0; i < ids.length; i++)
			{
				string id = Runtime.toString(ids.__get(i));
				if (buffType(id) == type)
					deactivateBuff(id);
			}
		}

		public virtual double getFirstActiveBuffOfTypeTimeLeft(string type, double time)
		{
			object buffs = context.storage._get(new Array(new object[] { "self", "buffs" }));
			if (buffs == null)
				return 0;
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(buffs);
			for (int i = 0; i < ids.length; i++)
			{
				string id = Runtime.toString(ids.__get(i));
				// Expired entries stay in storage until deactivated, so ids with left ≤ 0 are
				// skipped. The first matching id in orderedKeys order wins, not the one with the
				// most time left.
				double left = Runtime.toDouble(Reflect.field(buffs, id)) - time;
				if (buffType(id) == type && left > 0)
					return left;
			}
			return 0;
		}

		private string buffType(string buffId)
		{
			return Runtime.toString(Reflect.field(context.defs._get(new Array(new object[] { "buffs", buffId })), "type"));
		}
	}
}
