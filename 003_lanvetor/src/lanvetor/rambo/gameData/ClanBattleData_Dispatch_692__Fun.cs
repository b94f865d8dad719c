/*
 * Wraps the building of a Squad from a dynamic value in a one-argument Haxe function object, for
 * callers that expect a haxe.lang.Function.
 */
using System;

namespace lanvetor.rambo.gameData
{
	public class ClanBattleData_Dispatch_692__Fun : haxe.lang.Function
	{
		public ClanBattleData_Dispatch_692__Fun() : 
				base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// If the dynamic argument is undefined, the numeric argument is used as the value.
			object v = (object) ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? __fn_float1 : __fn_dyn1);
			return this.Delegate(v);
		}
		
		
		public  Squad Delegate(object v)
		{
			return (Squad) ChildClassFactory.create<object>("lanvetor.rambo.gameData.Squad", v);
		}
		
		
		public static ClanBattleData_Dispatch_692__Fun __hx_current;
	}


}
