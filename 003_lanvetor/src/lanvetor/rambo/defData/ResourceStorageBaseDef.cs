/*
 * Map item definition that builds its level array as resource storage levels, each created by the
 * factory from the type name.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class ResourceStorageBaseDef : global::lanvetor.rambo.defData.MapItemDef
	{
		public ResourceStorageBaseDef(Object value) : base(value)
		{
		}
		
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value)
		{
			global::haxe.root.Array a = ((global::haxe.root.Array) (value) );
			int b = a.length;
			lanvetor.rambo.defData.ResourceStorageLevelDef[] c = new lanvetor.rambo.defData.ResourceStorageLevelDef[b];
			
			while (b-- > 0)
			{
				c[b] = ((lanvetor.rambo.defData.ResourceStorageLevelDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.ResourceStorageLevelDef", a.__get(b))) );
			}
			
			// The returned array is still a ResourceStorageLevelDef array, so storing another
			// MapItemLevelDef subtype in it later throws ArrayTypeMismatchException.
			return ((lanvetor.rambo.defData.MapItemLevelDef[]) (c) );
		}
		
		
	}
}
