/*
 * Reads the tiers array of a dynamic source and builds one tier element per entry, kept at the
 * same index and exposed read-only.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class ResourceExchange
	{
		public ResourceExchange(Object value)
		{
			global::haxe.root.Array a = ((global::haxe.root.Array) (haxe.lang.Runtime.getField(value, "tiers", 271563025, true)) );
			int b = a.length;
			lanvetor.rambo.defData.ResourceExchange_tiers_element[] c = new lanvetor.rambo.defData.ResourceExchange_tiers_element[b];
			
			// The countdown loop writes indexes from length-1 down to 0. With no tiers, the array
			// stays empty rather than null.
			while (b-- > 0)
			{
				c[b] = new lanvetor.rambo.defData.ResourceExchange_tiers_element(a.__get(b));
			}
			
			this._tiers = c;
		}
		
		
		protected lanvetor.rambo.defData.ResourceExchange_tiers_element[] _tiers;
		
		public lanvetor.rambo.defData.ResourceExchange_tiers_element[] tiers
		{
			get
			{
				return this._get_tiers();
			}
		}
		
		
		protected lanvetor.rambo.defData.ResourceExchange_tiers_element[] _get_tiers()
		{
			return this._tiers;
		}
		
		
	}
}
