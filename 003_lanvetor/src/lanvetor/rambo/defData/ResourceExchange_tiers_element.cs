/*
 * One exchange tier: a tier number and a value, both required, truncated from double to int and
 * read back through properties.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class ResourceExchange_tiers_element
	{
		public ResourceExchange_tiers_element(Object value)
		{
			this._tier = ((int) (haxe.lang.Runtime.getField_f(value, "tier", 1291633954, true)) );
			// Truncation drops any fraction, so a value of 12.99 is stored as 12.
			this._value = ((int) (haxe.lang.Runtime.getField_f(value, "value", 834174833, true)) );
		}
		
		
		protected int _tier;
		
		protected int _value;
		
		public int value
		{
			get
			{
				return this._get_value();
			}
		}
		
		
		public int tier
		{
			get
			{
				return this._get_tier();
			}
		}
		
		
		protected int _get_tier()
		{
			return this._tier;
		}
		
		
		protected int _get_value()
		{
			return this._value;
		}
		
		
	}
}
