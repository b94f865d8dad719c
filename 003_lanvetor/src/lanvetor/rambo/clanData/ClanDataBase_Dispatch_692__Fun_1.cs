/*
 * Factory for the heroes dictionary that ClanDataBase.Dispatch rebuilds: each raw entry becomes a
 * new Hero. The dynamic entry takes the number slot when the object slot holds the undefined
 * marker.
 */
using System;

namespace lanvetor.rambo.clanData
{
	public class ClanDataBase_Dispatch_692__Fun_1 : haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun_1 __hx_current;
		
		public ClanDataBase_Dispatch_692__Fun_1() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return new lanvetor.rambo.gameData.Hero(((object) (v) ));
		}
		
		
		public lanvetor.rambo.gameData.Hero Delegate(object v)
		{
			return new lanvetor.rambo.gameData.Hero(((object) (v) ));
		}
		
		
	}
}
