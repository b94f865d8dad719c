/*
 * Identity key function: any single argument is turned into a string by Runtime.toString, and
 * Delegate returns that string unchanged.
 */
using System;
using elravan.clientapi;
using haxe.lang;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.clanData
{
	public class ClanDataBase_new_692__Fun_0 : global::haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanDataBase_new_692__Fun_0 __hx_current;
		
		public ClanDataBase_new_692__Fun_0() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// A number arriving in the double slot, marked by an undefined object slot, is
			// converted to its string form instead.
			string k1 = global::haxe.lang.Runtime.undefined == ( ( object ) ( __fn_dyn1 ) ) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) ));
			return this.Delegate(k1);
		}
		
		
		public  string Delegate(string k1)
		{
			return k1;
		}
		
		
	}
}
