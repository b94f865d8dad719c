/*
 * Builds a DispatchingDictionary with string keys and int values from a dynamic value, and exposes
 * that construction as a one-argument Haxe function object.
 */
using elravan.clientapi;
using System;

namespace lanvetor.rambo.gameData
{
	public class ClanWarResultServiceData_Dispatch_692__Fun : haxe.lang.Function
	{
		public ClanWarResultServiceData_Dispatch_692__Fun() : 
				base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v = (object) ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? __fn_float1 : __fn_dyn1);
			return this.Delegate(v);
		}
		
		
		public  DispatchingDictionary<string,int, Nullable<int>> Delegate(object v1)
		{
			// The key and value converter function objects are created on first use and stored in
			// their static __hx_current fields, so later calls reuse the same instances.
			ClanWarResultServiceData_Dispatch_692__Fun_1 keyFun = ClanWarResultServiceData_Dispatch_692__Fun_1.__hx_current;
			if (keyFun == null)
			{
				keyFun = new ClanWarResultServiceData_Dispatch_692__Fun_1();
				ClanWarResultServiceData_Dispatch_692__Fun_1.__hx_current = keyFun;
			}
			ClanWarResultServiceData_Dispatch_692__Fun_0 valueFun = ClanWarResultServiceData_Dispatch_692__Fun_0.__hx_current;
			if (valueFun == null)
			{
				valueFun = new ClanWarResultServiceData_Dispatch_692__Fun_0();
				ClanWarResultServiceData_Dispatch_692__Fun_0.__hx_current = valueFun;
			}
			// The key converter maps string to string and the value converter maps object to int,
			// and the raw value is passed through as the initial contents.
			return new elravan.clientapi.DispatchingDictionary<string, int, Nullable<int>>(new System.Func<string, string>(keyFun.Delegate), new System.Func<object, int>(valueFun.Delegate), v1);
		}
		
		
		public static ClanWarResultServiceData_Dispatch_692__Fun __hx_current;
	}


}
