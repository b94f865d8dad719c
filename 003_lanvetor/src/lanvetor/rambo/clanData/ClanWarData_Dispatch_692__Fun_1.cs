/*
 * Value converter for the deadHeroes dictionary rebuilt by ClanWarData.Dispatch, turning each raw
 * value into a bool with Runtime.toBool.
 */
using System;
using elravan.clientapi;
using lanvetor.rambo.clanData;
using haxe.lang;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.clanData
{
	public class ClanWarData_Dispatch_692__Fun_1 : global::haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_1 __hx_current;
		
		public ClanWarData_Dispatch_692__Fun_1() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v = global::haxe.lang.Runtime.undefined == ( ( object ) ( __fn_dyn1 ) ) ? ( ( object ) ( __fn_float1 ) ) : __fn_dyn1;
			// The bool result is boxed again because the dynamic entry point must return object.
			return ( ( bool ) (this.Delegate(v)) );
		}
		
		
		public  bool Delegate(object v)
		{
			return global::haxe.lang.Runtime.toBool(((object) (v) ));
		}
		
		
	}
}
