using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Purchase offers. The global offer is the one of offerSettings.global running at the time;
	/// the local offer is the player's own (self.offers.local, with its end time). Applying an
	/// offer pack gives its rewards; the last pack bought is remembered by product value.
	/// </summary>
	public class OffersModule : HxObject
	{
		public Context context;

		public OffersModule(EmptyObject empty)
		{
		}

		public OffersModule(Context context)
		{
			this.context = context;
		}

		public virtual object getActiveGlobalOffer(double time)
		{
			object offer = context.defs._get(new Array(new object[] { "offerSettings", "global" }));
			if (offer == null)
				return null;
			if (Runtime.toDouble(Reflect.field(offer, "startTime")) > time || time >= Runtime.toDouble(Reflect.field(offer, "endTime")))
				return null;
			return offer;
		}

		public virtual object getActiveLocalOffer(double time)
		{
			object offer = context.storage._get(new Array(new object[] { "self", "offers", "local" }));
			if (offer == null || !Reflect.hasField(offer, "packs"))
				return null;
			if (Reflect.hasField(offer, "endTime") && Runtime.toDouble(Reflect.field(offer, "endTime")) <= time)
				return null;
			return offer;
		}

		/// <summary>
		/// Gives the rewards of an offer pack (offerPacks.&lt;packId&gt;.rewards: resources).
		/// </summary>
		public virtual void applyOffer(string packId)
		{
			object pack = context.defs._get(new Array(new object[] { "offerPacks", packId }));
			if (pack == null)
				throw HaxeException.wrap("Unknown offer pack " + packId);
			object rewards = Reflect.field(pack, "rewards");
			if (rewards != null && Reflect.hasField(rewards, "resources"))
				context.modules.player.addResources(Reflect.field(rewards, "resources"), ResourceChangeReason.Offer(packId));
		}

		public virtual void clearLastPackBought(string productValueId)
		{
			if (context.storage._get(new Array(new object[] { "self", "offers", "lastPacksBought", productValueId })) != null)
				context.storage._delete(new Array(new object[] { "self", "offers", "lastPacksBought", productValueId }));
		}

		/// <summary>
		/// Compares the prices of two product values: 1 when the first is dearer, -1 when cheaper,
		/// 0 when equal.
		/// </summary>
		public virtual int compareIapPrice(string productValueId1, string productValueId2)
		{
			double p1 = Runtime.toDouble(Std.parseInt(Runtime.toString(context.defs._get(new Array(new object[] { "productValues", productValueId1, "usdPrice" })))));
			double p2 = Runtime.toDouble(Std.parseInt(Runtime.toString(context.defs._get(new Array(new object[] { "productValues", productValueId2, "usdPrice" })))));
			return p1 > p2 ? 1 : (p1 < p2 ? -1 : 0);
		}
	}
}
