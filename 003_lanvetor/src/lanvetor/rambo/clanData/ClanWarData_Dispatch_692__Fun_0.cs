/*
 * Key converter for the members dictionary that ClanWarData.Dispatch builds. Delegate returns its
 * string unchanged, and the dynamic entry point first turns any argument into a string.
 */
using System;
using elravan.clientapi;
using lanvetor.rambo.clanData;
using haxe.lang;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.clanData
{
	public class ClanWarData_Dispatch_692__Fun_0 : global::haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_0 __hx_current;
		
		public ClanWarData_Dispatch_692__Fun_0() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// Numbers arriving in the double slot are converted from that slot.
			string k1 = global::haxe.lang.Runtime.undefined == ( ( object ) ( __fn_dyn1 ) ) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) ));
			return this.Delegate(k1);
		}
		
		
		public  string Delegate(string k1)
		{
			return k1;
		}
		
		
	}
}
