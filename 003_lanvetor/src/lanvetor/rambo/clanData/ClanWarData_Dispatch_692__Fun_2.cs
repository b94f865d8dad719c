/*
 * Key converter for the deadHeroes dictionary rebuilt by ClanWarData.Dispatch; Delegate returns
 * its string argument unchanged.
 */
using System;
using elravan.clientapi;
using lanvetor.rambo.clanData;
using haxe.lang;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.clanData
{
	public class ClanWarData_Dispatch_692__Fun_2 : global::haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_2 __hx_current;
		
		public ClanWarData_Dispatch_692__Fun_2() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// The object slot is used unless it is Runtime.undefined, in which case the double
			// argument is converted to a string instead.
			string k = global::haxe.lang.Runtime.undefined == ( ( object ) ( __fn_dyn1 ) ) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) ));
			return this.Delegate(k);
		}
		
		
		public  string Delegate(string k)
		{
			return k;
		}
		
		
	}
}
