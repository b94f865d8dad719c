/*
 * Map item definition whose levels are resource generator levels. It adds no fields and only
 * replaces how the level array is built.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class ResGeneratorDef : global::lanvetor.rambo.defData.MapItemDef
	{
		public ResGeneratorDef(Object value) : base(value)
		{
		}
		
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value)
		{
			global::haxe.root.Array a = ((global::haxe.root.Array) (value) );
			int b = a.length;
			lanvetor.rambo.defData.ResGeneratorLevelDef[] c = new lanvetor.rambo.defData.ResGeneratorLevelDef[b];
			
			while (b-- > 0)
			{
				// Each entry is built by the factory from the type name and then cast. A factory
				// result of another type throws InvalidCastException here.
				c[b] = ((lanvetor.rambo.defData.ResGeneratorLevelDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.ResGeneratorLevelDef", a.__get(b))) );
			}
			
			return ((lanvetor.rambo.defData.MapItemLevelDef[]) (c) );
		}
		
		
	}
}
