/*
 * Keeps the black market's stock in storage and changes it through two operations. refreshItems
 * rebuilds the whole state: a fresh count for every lot and a new autoRefreshTime, with a charge
 * when forced early. buyItem checks the stored stock and the player's reputation, charges the
 * lot's resources, grants the item through the heroes or chests module and lowers the stored
 * count. Buying only works once a refresh has filled items.
 */
using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// The black market: a set of lots (blackMarketLots) offered for a while
	/// (blackMarketSettings.refreshPeriod); a refresh before its time costs "real" (blackMarketSettings.forceRefreshCosts by self.blackMarketState.refreshNumber). Lots on sale are
	/// kept under self.blackMarketState.items with the count left. A lot (BlackMarketLotDef) sells its id's
	/// consumable, hero part or chest for its resourcesCost, to a player holding its reputationCost.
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
			// No stored time means the first refresh, which is always due and free.
			bool due = next == null || time >= Runtime.toDouble(next);
			if (!due && !force)
				throw HaxeException.wrap("wrong time to refresh");
			object count = context.storage._get(new Array(new object[] { "self", "blackMarketState", "refreshNumber" }));
			// n counts paid refreshes. The rebuild below carries it over, so here it only grows.
			int n = count == null ? 0 : Runtime.toInt(count);
			if (!due)
			{
				Array costs = (Array)Reflect.field(settings, "forceRefreshCosts");
				// Past the end of the table the last cost repeats: with costs [10, 20, 50], the
				// fourth paid refresh (n = 3) costs 50.
				object cost = costs.__get(n < costs.length ? n : costs.length - 1);
				// If this charge throws, none of the writes below have run, so the stored state
				// stays as it was.
				context.modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", cost), ResourceChangeReason.BlackMarketRefresh(Std.@string(n + 1)), null);
				n++;
			}
			// Every refresh makes the whole state anew, which the views take as one object.
			context.storage._set(new Array(new object[] { "self", "blackMarketState" }), haxe.root._DynamicObject.DynamicObject_Impl_.make("refreshNumber", n));
			object lots = context.defs._get(new Array(new object[] { "blackMarketLots" }));
			DynamicObject items = new DynamicObject();
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(lots);
			for (int i = 0; i < ids.length; i++)
			{
				string id = Runtime.toString(ids.__get(i));
				// Each lot restarts at its def count; unsold stock is not carried over.
				Reflect.setField(items, id, Reflect.field(Reflect.field(lots, id), "count"));
			}
			context.storage._set(new Array(new object[] { "self", "blackMarketState", "items" }), items);
			// The next free refresh is measured from this call's time, forced or not, so a forced
			// refresh also postpones the automatic one.
			context.storage._set(new Array(new object[] { "self", "blackMarketState", "autoRefreshTime" }), time + Runtime.toDouble(Reflect.field(settings, "refreshPeriod")));
		}

		public virtual void buyItem(double time, string id, int count, bool spendReal)
		{
			object left = context.storage._get(new Array(new object[] { "self", "blackMarketState", "items", id }));
			// A missing entry, as before any refresh, counts as nothing left.
			if (left == null || Runtime.toInt(left) < count)
				throw HaxeException.wrap("Not enough items on the market");
			object lot = context.defs._get(new Array(new object[] { "blackMarketLots", id }));
			object reputationCost = Reflect.field(lot, "reputationCost");
			// A lot without reputationCost needs no reputation. Otherwise every listed type must
			// be held at least at its amount, and a missing stored value fails.
			Array types = reputationCost == null ? new Array() : Reflect.fields(reputationCost);
			for (int i = 0; i < types.length; i++)
			{
				object have = context.storage._get(new Array(new object[] { "self", "reputation", types.__get(i) }));
				if (have == null || Runtime.toInt(have) < Runtime.toInt(Reflect.field(reputationCost, Runtime.toString(types.__get(i)))))
					throw HaxeException.wrap("Not enough reputation");
			}
			object resourcesCost = Reflect.field(lot, "resourcesCost");
			if (resourcesCost != null)
				context.modules.player.spendResources(ResourceTools.mul(resourcesCost, count), ResourceChangeReason.BlackMarketBuying(id), spendReal);
			object item = Reflect.field(lot, "id");
			// Only the first matching kind is granted, tried in the order consumable, heroPart,
			// chest.
			if (Reflect.hasField(item, "consumable"))
				context.modules.heroes.addHeroBoostConsumables(Runtime.toString(Reflect.field(item, "consumable")), count);
			else if (Reflect.hasField(item, "heroPart"))
				context.modules.heroes.addHeroParts(Runtime.toString(Reflect.field(item, "heroPart")), count);
			else if (Reflect.hasField(item, "chest"))
				context.modules.chests.addChests(Runtime.toString(Reflect.field(item, "chest")), count, ChestAddReason.BlackMarketBuying);
			// Writes from the value read at the start, so 5 left with 2 bought leaves 3.
			context.storage._set(new Array(new object[] { "self", "blackMarketState", "items", id }), Runtime.toInt(left) - count);
		}
	}
}
