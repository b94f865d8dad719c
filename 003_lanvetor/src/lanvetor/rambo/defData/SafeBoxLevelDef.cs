/*
 * Storage level that adds a required protection amount. The base constructor builds the capacity
 * map first, and then protection is truncated to an int.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class SafeBoxLevelDef : global::lanvetor.rambo.defData.ResourceStorageLevelDef
	{
		public SafeBoxLevelDef(Object value) : base(value)
		{
			this._protection = ((int) (haxe.lang.Runtime.getField_f(value, "protection", 1684155417, true)) );
		}
		
		
		protected int _protection;
		
		public int protection
		{
			get
			{
				return this._get_protection();
			}
		}
		
		
		protected int _get_protection()
		{
			return this._protection;
		}
		
		
	}
}
