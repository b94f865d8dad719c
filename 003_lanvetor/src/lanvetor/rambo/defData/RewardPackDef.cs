/*
 * Builds an array of reward groups from the rewards array of a dynamic source, one group per entry
 * at the same index.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class RewardPackDef
	{
		public RewardPackDef(Object value)
		{
			global::haxe.root.Array a = ((global::haxe.root.Array) (haxe.lang.Runtime.getField(value, "rewards", 733865508, true)) );
			int b = a.length;
			lanvetor.rambo.defData.RewardPackGroupDef[] c = new lanvetor.rambo.defData.RewardPackGroupDef[b];
			
			// The array is filled from last to first: for 2 entries, slot 1 and then slot 0 are
			// written. An empty source gives an empty array.
			while (b-- > 0)
			{
				c[b] = new lanvetor.rambo.defData.RewardPackGroupDef(a.__get(b));
			}
			
			this._rewards = c;
		}
		
		
		protected lanvetor.rambo.defData.RewardPackGroupDef[] _rewards;
		
		public lanvetor.rambo.defData.RewardPackGroupDef[] rewards
		{
			get
			{
				return this._get_rewards();
			}
		}
		
		
		protected lanvetor.rambo.defData.RewardPackGroupDef[] _get_rewards()
		{
			return this._rewards;
		}
		
		
	}
}
