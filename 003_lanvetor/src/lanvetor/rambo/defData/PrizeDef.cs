/*
 * Describes one prize entry: two flags, a random weight and a nested reward. All are read from a
 * dynamic object in the constructor and then only read back through properties.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class PrizeDef
	{
		public PrizeDef(Object value)
		{
			// Both flags are read with no presence check and converted with the runtime's boolean
			// conversion.
			this._isGuaranteed = global::haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "isGuaranteed", 885132262, true));
			this._isHidden = global::haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "isHidden", 620731124, true));
			// The weight is truncated to an int, so 7.6 becomes 7.
			this._randomWeight = ((int) (haxe.lang.Runtime.getField_f(value, "randomWeight", 1502604251, true)) );
			// The nested reward object is handed to the PrizeReward constructor, which parses it
			// further.
			this._reward = new lanvetor.rambo.prizeReward.PrizeReward(haxe.lang.Runtime.getField(value, "reward", 186260335, true));
		}
		
		
		protected bool _isGuaranteed;
		
		protected bool _isHidden;
		
		protected int _randomWeight;
		
		protected lanvetor.rambo.prizeReward.PrizeReward _reward;
		
		public lanvetor.rambo.prizeReward.PrizeReward reward
		{
			get
			{
				return this._get_reward();
			}
		}
		
		
		public int randomWeight
		{
			get
			{
				return this._get_randomWeight();
			}
		}
		
		
		public bool isHidden
		{
			get
			{
				return this._get_isHidden();
			}
		}
		
		
		public bool isGuaranteed
		{
			get
			{
				return this._get_isGuaranteed();
			}
		}
		
		
		protected bool _get_isGuaranteed()
		{
			return this._isGuaranteed;
		}
		
		
		protected bool _get_isHidden()
		{
			return this._isHidden;
		}
		
		
		protected int _get_randomWeight()
		{
			return this._randomWeight;
		}
		
		
		protected lanvetor.rambo.prizeReward.PrizeReward _get_reward()
		{
			return this._reward;
		}
		
		
	}
}
