/*
 * Turns the source object's prizes array into an array of PrizeDef, one per entry at the same
 * index, exposed read-only.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class PrizePackDef
	{
		public PrizePackDef(Object value)
		{
			global::haxe.root.Array a = ((global::haxe.root.Array) (haxe.lang.Runtime.getField(value, "prizes", 829087137, true)) );
			int b = a.length;
			lanvetor.rambo.defData.PrizeDef[] c = new lanvetor.rambo.defData.PrizeDef[b];
			
			// Post-decrement fills from the end: for 3 entries, b is tested at 3, 2 and 1, and
			// slots 2, 1 and 0 are written. An empty array skips the loop and leaves an empty
			// result.
			while (b-- > 0)
			{
				c[b] = new lanvetor.rambo.defData.PrizeDef(a.__get(b));
			}
			
			this._prizes = c;
		}
		
		
		protected lanvetor.rambo.defData.PrizeDef[] _prizes;
		
		public lanvetor.rambo.defData.PrizeDef[] prizes
		{
			get
			{
				return this._get_prizes();
			}
		}
		
		
		protected lanvetor.rambo.defData.PrizeDef[] _get_prizes()
		{
			return this._prizes;
		}
		
		
	}
}
