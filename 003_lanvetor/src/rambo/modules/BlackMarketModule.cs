using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// The black market: a set of lots (blackMarketLots) offered for a while
	/// (blackMarketSettings.refreshPeriod); a refresh before its time costs "real" (blackMarketSettings.forceRefreshCosts by self.blackMarketState.refreshNumber). Lots on sale are
	/// kept under self.blackMarketState.items with the count left.
	/// </summary>
	public class BlackMarketModule : HxObject
	{
		public Context context;

		public BlackMarketModule(EmptyObject empty)
		{
		}

		public BlackMarketModule(Context context)
		{
			this.context = context;
		}

		public virtual void refreshItems(double time, bool force)
		{
			object settings = context.defs._get(new Array(new object[] { "blackMarketSettings" }));
			object next = context.storage._get(new Array(new object[] { "self", "blackMarketState", "autoRefreshTime" }));
			bool due = next == null || time >= Runtime.toDouble(next);
			if (!due && !force)
				throw HaxeException.wrap("wrong time to refresh");
			if (!due)
			{
				object count = context.storage._get(new Array(new object[] { "self", "blackMarketState", "refreshNumber" }));
				int n = count == null ? 0 : Runtime.toInt(count);
				Array costs = (Array)Reflect.field(settings, "forceRefreshCosts");
				object cost = costs.__get(n < costs.length ? n : costs.length - 1);
				context.modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", cost), ResourceChangeReason.BlackMarketRefresh(Std.@string(n + 1)), null);
				context.storage._set(new Array(new object[] { "self", "blackMarketState", "refreshNumber" }), n + 1);
			}
			object lots = context.defs._get(new Array(new object[] { "blackMarketLots" }));
			DynamicObject items = new DynamicObject();
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(lots);
			for (int i = 0; i < ids.length; i++)
			{
				string id = Runtime.toString(ids.__get(i));
				Reflect.setField(items, id, Reflect.field(Reflect.field(lots, id), "count"));
			}
			context.storage._set(new Array(new object[] { "self", "blackMarketState", "items" }), items);
			context.storage._set(new Array(new object[] { "self", "blackMarketState", "autoRefreshTime" }), time + Runtime.toDouble(Reflect.field(settings, "refreshPeriod")));
		}

		public virtual void buyItem(double time, string id, int count, bool spendReal)
		{
			object left = context.storage._get(new Array(new object[] { "self", "blackMarketState", "items", id }));
			if (left == null || Runtime.toInt(left) < count)
				throw HaxeException.wrap("Not enough items on the market");
			object lot = context.defs._get(new Array(new object[] { "blackMarketLots", id }));
			context.modules.player.spendResources(ResourceTools.mul(Reflect.field(lot, "cost"), count), ResourceChangeReason.BlackMarketBuying(id), spendReal);
			context.modules.player.addResources(ResourceTools.mul(Reflect.field(lot, "resources"), count), ResourceChangeReason.BlackMarketBuying(id));
			context.storage._set(new Array(new object[] { "self", "blackMarketState", "items", id }), Runtime.toInt(left) - count);
		}
	}
}
