using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Prize packs (prizePacks.&lt;name&gt;.prizes): the guaranteed prizes are always won, and one
	/// of the others by its randomWeight. A prize's reward is a choice of a resource or chests
	/// ({"choice": {"resource": {"id", "count"}}}), as the client's PrizeReward reads it.
	/// </summary>
	public class PrizesModule : HxObject
	{
		public Context context;

		public PrizesModule(EmptyObject empty)
		{
		}

		public PrizesModule(Context context)
		{
			this.context = context;
		}

		public virtual object getPrizePack(string name)
		{
			return context.defs._get(new Array(new object[] { "prizePacks", name }));
		}

		public virtual Array PrizePackRewards(string name)
		{
			object pack = getPrizePack(name);
			if (pack == null)
				throw HaxeException.wrap("Unknown prize pack " + name);
			Array prizes = (Array)Reflect.field(pack, "prizes");
			Array<object> rewards = new Array<object>();
			double total = 0;
			for (int i = 0; i < prizes.length; i++)
			{
				object prize = prizes.__get(i);
				if (Runtime.toBool(Reflect.field(prize, "isGuaranteed")))
					rewards.push(Reflect.field(prize, "reward"));
				else
					total += Runtime.toDouble(Reflect.field(prize, "randomWeight"));
			}
			if (total > 0)
			{
				double r = context.modules.random.random() * total;
				for (int i = 0; i < prizes.length; i++)
				{
					object prize = prizes.__get(i);
					if (Runtime.toBool(Reflect.field(prize, "isGuaranteed")))
						continue;
					r -= Runtime.toDouble(Reflect.field(prize, "randomWeight"));
					if (r < 0)
					{
						rewards.push(Reflect.field(prize, "reward"));
						break;
					}
				}
			}
			return rewards;
		}

		public virtual void DropPrizes(Array rewards)
		{
			for (int i = 0; i < rewards.length; i++)
			{
				object choice = Reflect.field(rewards.__get(i), "choice");
				object resource = Reflect.field(choice, "resource");
				if (resource != null)
					context.modules.player.addOneResource(Runtime.toString(Reflect.field(resource, "id")), Runtime.toInt(Reflect.field(resource, "count")), ResourceChangeReason.VideoOfferReward);
				object chest = Reflect.field(choice, "chest");
				if (chest != null)
					context.modules.chests.addChests(Runtime.toString(Reflect.field(chest, "id")), Runtime.toInt(Reflect.field(chest, "count")), ChestAddReason.VideoOffer);
			}
		}

		/// <summary>
		/// Draws the prizes of the pack ahead of time (self.preprocessedPrizes.&lt;name&gt;, where the
		/// client looks); the rewards of a watched video are set by the video offer module.
		/// </summary>
		public virtual void preprocessPrizePack(string name)
		{
			context.storage._set(new Array(new object[] { "self", "preprocessedPrizes", name }), PrizePackRewards(name));
		}
	}
}
