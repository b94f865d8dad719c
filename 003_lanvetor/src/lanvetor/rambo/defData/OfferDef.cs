/*
 * Parses a shop offer: an optional hidden flag, an int profit, an optional RestrictionsDef, a
 * required OfferRewardDef and a tier string.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class OfferDef
	{
		public OfferDef(object value)
		{
			// hidden is a nullable bool, so a missing key stays null; callers decide what null
			// means.
			if (Reflect.hasField(value, "hidden"))
			{
				_hidden = Runtime.toBool(Runtime.getField(value, "hidden", 1284898666, true));
			}
			_profit = (int) (Runtime.getField_f(value, "profit", 894630852, true));
			if (Reflect.hasField(value, "restriction"))
			{
				_restriction = new RestrictionsDef(Runtime.getField(value, "restriction", 996864012, true));
			}
			// rewards is required, and its whole reward structure is parsed here.
			_rewards = new OfferRewardDef(Runtime.getField(value, "rewards", 733865508, true));
			_tier = Runtime.toString(Runtime.getField(value, "tier", 1291633954, true));
		}

		public string tier
		{
			get { return _get_tier();}
		}

		public OfferRewardDef rewards
		{
			get { return _get_rewards();}
		}

		public RestrictionsDef restriction
		{
			get { return _get_restriction();}
		}

		public int profit
		{
			get { return _get_profit();}
		}

		public bool ? hidden
		{
			get { return _get_hidden();}
		}

		protected bool ? _hidden;

		protected int _profit;

		protected RestrictionsDef _restriction;

		protected OfferRewardDef _rewards;

		protected string _tier;

		protected bool ? _get_hidden()
		{
			return _hidden;
		}

		protected int _get_profit()
		{
			return _profit;
		}

		protected RestrictionsDef _get_restriction()
		{
			return _restriction;
		}

		protected OfferRewardDef _get_rewards()
		{
			return _rewards;
		}

		protected string _get_tier()
		{
			return _tier;
		}
	}
}
