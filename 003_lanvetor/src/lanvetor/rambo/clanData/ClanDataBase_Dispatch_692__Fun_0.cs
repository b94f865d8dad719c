/*
 * Key function for the members dictionary that ClanDataBase.Dispatch rebuilds. Delegate returns
 * its key unchanged, and the dynamic entry first converts its argument to a string.
 */
using System;

namespace lanvetor.rambo.clanData
{
	public class ClanDataBase_Dispatch_692__Fun_0 : haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun_0 __hx_current;
		
		public ClanDataBase_Dispatch_692__Fun_0() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k1 = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return k1;
		}
		
		
		public string Delegate(string k1)
		{
			return k1;
		}
		
		
	}
}
