/*
 * A chest reference by id with a count, both required, read from a dynamic object and exposed
 * read-only.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class RewardPackGroupDef_reward_chest
	{
		public RewardPackGroupDef_reward_chest(Object value)
		{
			// The count is truncated to an int, so 3.7 becomes 3.
			this._count = ((int) (haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)) );
			this._id = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "id", 23515, true));
		}
		
		
		protected int _count;
		
		protected string _id;
		
		public string id
		{
			get
			{
				return this._get_id();
			}
		}
		
		
		public int count
		{
			get
			{
				return this._get_count();
			}
		}
		
		
		protected int _get_count()
		{
			return this._count;
		}
		
		
		protected string _get_id()
		{
			return this._id;
		}
		
		
	}
}
