/*
 * Builds a dictionary typed with string keys and int values from one raw entry. It uses the cached
 * ClanData_Dispatch_692__Fun_9 as the key function and ClanData_Dispatch_692__Fun_8 as the value
 * function. The dynamic entry resolves the undefined marker and then calls Delegate, so both
 * routes build the same structure.
 */
using System;

namespace lanvetor.rambo.clanData
{
	public class ClanData_Dispatch_692__Fun_7 : haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanData_Dispatch_692__Fun_7 __hx_current;
		
		public ClanData_Dispatch_692__Fun_7() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v);
		}
		
		
		public elravan.clientapi.DispatchingDictionary<string, int, System.Nullable<int>> Delegate(object v)
		{
			// Both helper instances are created on the first call and reused by every later call.
			if (lanvetor.rambo.clanData.ClanData_Dispatch_692__Fun_9.__hx_current == null)
			{
				lanvetor.rambo.clanData.ClanData_Dispatch_692__Fun_9.__hx_current = new lanvetor.rambo.clanData.ClanData_Dispatch_692__Fun_9();
			}
			
			if (lanvetor.rambo.clanData.ClanData_Dispatch_692__Fun_8.__hx_current == null)
			{
				lanvetor.rambo.clanData.ClanData_Dispatch_692__Fun_8.__hx_current = new lanvetor.rambo.clanData.ClanData_Dispatch_692__Fun_8();
			}
			
			return new elravan.clientapi.DispatchingDictionary<string, int, System.Nullable<int>>(new System.Func<string, string>(lanvetor.rambo.clanData.ClanData_Dispatch_692__Fun_9.__hx_current.Delegate), new System.Func<object, int>(lanvetor.rambo.clanData.ClanData_Dispatch_692__Fun_8.__hx_current.Delegate), v);
		}
		
		
	}
}
