/*
 * Key converter used by the ClanWarData constructor for members; keys are returned exactly as
 * given once turned into strings.
 */
using System;
using elravan.clientapi;
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	public class ClanWarData_new_692__Fun_0 : global::haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanWarData_new_692__Fun_0 __hx_current;
		
		public ClanWarData_new_692__Fun_0() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// Both slots are routed through Runtime.toString, so the key is always a string.
			string k1 = global::haxe.lang.Runtime.undefined == ( ( object ) ( __fn_dyn1 ) ) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) ));
			return this.Delegate(k1);
		}
		
		
		public  string Delegate(string k1)
		{
			return k1;
		}
		
		
	}
}
