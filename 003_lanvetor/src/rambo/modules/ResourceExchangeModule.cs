using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Prices in "real" for time and for resources, from resourceExchangeTable: per resource (and
	/// "time") a list of tiers, each an amount and its price; amounts between tiers are priced
	/// along the line joining them, and past the last tier along the last one.
	/// </summary>
	public class ResourceExchangeModule : HxObject
	{
		public Context context;

		public ResourceExchangeModule(EmptyObject empty)
		{
		}

		public ResourceExchangeModule(Context context)
		{
			this.context = context;
		}

		public virtual int exchange(string res, double amount)
		{
			if (amount <= 0)
				return 0;
			object table = context.defs._get(new Array(new object[] { "resourceExchangeTable", res }));
			if (table == null)
				throw HaxeException.wrap("No exchange rate for " + res);
			Array tiers = (Array)Runtime.getField(table, "tiers", 271563025, true);
			double prevTier = 0, prevValue = 0;
			for (int i = 0; i < tiers.length; i++)
			{
				double tier = Runtime.toDouble(Runtime.getField(tiers.__get(i), "tier", 1291633954, true));
				double value = Runtime.toDouble(Runtime.getField(tiers.__get(i), "value", 834174833, true));
				if (amount <= tier || i == tiers.length - 1)
				{
					double cost = tier == prevTier ? value : prevValue + (amount - prevTier) * (value - prevValue) / (tier - prevTier);
					return (int)System.Math.Ceiling(cost);
				}
				prevTier = tier;
				prevValue = value;
			}
			return 0;
		}

		/// <summary>
		/// The price of the remaining time of a process of the given duration; a remainder within
		/// the free speed-up time costs nothing.
		/// </summary>
		public virtual int exchangeTime(double remainTime, double duration)
		{
			if (remainTime <= getFreeSpeedUpDuration())
				return 0;
			return exchange("time", remainTime);
		}

		public virtual int getResourcesCost(object cost)
		{
			if (cost == null)
				return 0;
			int total = 0;
			Array names = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(cost);
			for (int i = 0; i < names.length; i++)
			{
				string res = Runtime.toString(names.__get(i));
				double amount = Runtime.toDouble(Reflect.field(cost, res));
				total += res == "real" ? (int)amount : exchange(res, amount);
			}
			return total;
		}

		public virtual int getFreeSpeedUpDuration()
		{
			object v = context.defs._get(new Array(new object[] { "commonVariables", "freeSpeedUpDuration" }));
			return v == null ? 0 : Runtime.toInt(v);
		}
	}
}
