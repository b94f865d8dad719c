/*
 * Wraps a one-argument Haxe function that turns its argument into an int through the runtime,
 * reached through the float-returning invoke, which widens that int back to double.
 */
using System;
using global::haxe.io;
namespace lanvetor.rambo.clanData
{
	public class ClanData_Dispatch_692__Fun_8 : global::haxe.lang.Function
	{
		public static global::lanvetor.rambo.clanData.ClanData_Dispatch_692__Fun_8 __hx_current;
		
		public ClanData_Dispatch_692__Fun_8() : base(1, 1)
		{
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			// Callers pass a plain number in the float slot and leave the dynamic slot undefined,
			// so that number is boxed and used instead.
			object v1 = (((object) (__fn_dyn1) == global::haxe.lang.Runtime.undefined)?((object) (__fn_float1) ):((object) (__fn_dyn1) ));
			return this.Delegate(v1);
		}
		
		
		public  int Delegate(object v1)
		{
			return global::haxe.lang.Runtime.toInt(v1);
		}
		
		
	}
}
