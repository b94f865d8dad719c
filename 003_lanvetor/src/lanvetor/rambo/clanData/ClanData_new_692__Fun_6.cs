/*
 * Identity key function: Delegate gives back its string as is. The dynamic entry stringifies the
 * object slot, or the number slot when the object slot is the undefined marker.
 */
using System;

namespace lanvetor.rambo.clanData
{
	public class ClanData_new_692__Fun_6 : haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanData_new_692__Fun_6 __hx_current;
		
		public ClanData_new_692__Fun_6() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k2 = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return k2;
		}
		
		
		public string Delegate(string k2)
		{
			return k2;
		}
		
		
	}
}
