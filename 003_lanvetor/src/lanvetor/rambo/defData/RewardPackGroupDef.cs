/*
 * One weighted reward group: an optional nested reward and a required integer weight, read once
 * and exposed read-only.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class RewardPackGroupDef
	{
		public RewardPackGroupDef(Object value)
		{
			// With no reward field the reward stays null, while the weight is still read.
			if (haxe.root.Reflect.hasField(value, "reward"))
			{
				this._reward = new lanvetor.rambo.defData.RewardPackGroupDef_reward(haxe.lang.Runtime.getField(value, "reward", 186260335, true));
			}
			
			// The weight is truncated to an int, so 2.5 becomes 2.
			this._weight = ((int) (haxe.lang.Runtime.getField_f(value, "weight", 27685240, true)) );
		}
		
		
		protected lanvetor.rambo.defData.RewardPackGroupDef_reward _reward;
		
		protected int _weight;
		
		public int weight
		{
			get
			{
				return this._get_weight();
			}
		}
		
		
		public lanvetor.rambo.defData.RewardPackGroupDef_reward reward
		{
			get
			{
				return this._get_reward();
			}
		}
		
		
		protected lanvetor.rambo.defData.RewardPackGroupDef_reward _get_reward()
		{
			return this._reward;
		}
		
		
		protected int _get_weight()
		{
			return this._weight;
		}
		
		
	}
}
