/*
 * Subclass of the storage base that overrides level building with the same steps, producing
 * factory-made ResourceStorageLevelDef entries in source order.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class ResourceStorageDef : global::lanvetor.rambo.defData.ResourceStorageBaseDef
	{
		public ResourceStorageDef(Object value) : base(value)
		{
		}
		
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value)
		{
			global::haxe.root.Array a = ((global::haxe.root.Array) (value) );
			int b = a.length;
			lanvetor.rambo.defData.ResourceStorageLevelDef[] c = new lanvetor.rambo.defData.ResourceStorageLevelDef[b];
			
			while (b-- > 0)
			{
				// The cast fails with InvalidCastException if the factory returns a different type
				// for this name.
				c[b] = ((lanvetor.rambo.defData.ResourceStorageLevelDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.ResourceStorageLevelDef", a.__get(b))) );
			}
			
			return ((lanvetor.rambo.defData.MapItemLevelDef[]) (c) );
		}
		
		
	}
}
