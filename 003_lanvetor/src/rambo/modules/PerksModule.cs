using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Perk bonuses. A perk of the definitions (perks.&lt;id&gt;) has a type, a value and maybe a
	/// target (map item, resource or unit); the perks a player holds are counted under
	/// self.perks.&lt;id&gt;, those of the visited map's owner under owner.perks.
	/// </summary>
	public class PerksModule : HxObject
	{
		public Context context;

		public PerksModule(EmptyObject empty)
		{
		}

		public PerksModule(Context context)
		{
			this.context = context;
		}

		private double sum(object owned, string type, object target)
		{
			if (owned == null)
				return 0;
			double total = 0;
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(owned);
			for (int i = 0; i < ids.length; i++)
			{
				string id = Runtime.toString(ids.__get(i));
				object def = context.defs._get(new Array(new object[] { "perks", id }));
				if (def == null || Runtime.toString(Reflect.field(def, "type")) != type)
					continue;
				if (target != null)
				{
					string t = Runtime.toString(Reflect.field(def, "targetMapItem") ?? Reflect.field(def, "targetResource") ?? Reflect.field(def, "targetUnit"));
					if (t != null && t != Runtime.toString(target))
						continue;
				}
				total += Runtime.toDouble(Reflect.field(def, "value")) * Runtime.toInt(Reflect.field(owned, id));
			}
			return total;
		}

		public virtual double getPerksValueFromSelf(string type, object target)
		{
			return sum(context.storage._get(new Array(new object[] { "self", "perks" })), type, target);
		}

		public virtual double getPerksValueFromOwner(string type, object target)
		{
			return sum(context.storage._get(new Array(new object[] { "owner", "perks" })), type, target);
		}

		/// <summary>
		/// The bonus that applies on the current map: the player's own on the own base, else the
		/// owner's.
		/// </summary>
		public virtual double getPerksValue(string type, object target)
		{
			return context.mapStorage.isPrimaryOwnedMap() ? getPerksValueFromSelf(type, target) : getPerksValueFromOwner(type, target);
		}
	}
}
