/*
 * Storage definition whose levels are safe box levels, created with their constructor directly
 * instead of the factory used by the storage base.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class SafeBoxDef : global::lanvetor.rambo.defData.ResourceStorageBaseDef
	{
		public SafeBoxDef(Object value) : base(value)
		{
		}
		
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value)
		{
			global::haxe.root.Array a = ((global::haxe.root.Array) (value) );
			int b = a.length;
			lanvetor.rambo.defData.SafeBoxLevelDef[] c = new lanvetor.rambo.defData.SafeBoxLevelDef[b];
			
			while (b-- > 0)
			{
				// Each entry lands at its source index.
				c[b] = new lanvetor.rambo.defData.SafeBoxLevelDef(a.__get(b));
			}
			
			return ((lanvetor.rambo.defData.MapItemLevelDef[]) (c) );
		}
		
		
	}
}
