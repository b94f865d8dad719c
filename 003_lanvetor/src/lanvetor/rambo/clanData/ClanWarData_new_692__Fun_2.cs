/*
 * Key converter used by the ClanWarData constructor for deadHeroes, returning its string argument
 * unchanged.
 */
using System;
using elravan.clientapi;
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	public class ClanWarData_new_692__Fun_2 : global::haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanWarData_new_692__Fun_2 __hx_current;
		
		public ClanWarData_new_692__Fun_2() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// If the object slot is Runtime.undefined, the argument arrived as a double, which is
			// converted to a string instead.
			string k = global::haxe.lang.Runtime.undefined == ( ( object ) ( __fn_dyn1 ) ) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) ));
			return this.Delegate(k);
		}
		
		
		public  string Delegate(string k)
		{
			return k;
		}
		
		
	}
}
