/*
 * Converts one argument to a string and returns it as is, whether called through the dynamic
 * invoke or directly through Delegate.
 */
using haxe.lang;
using System;

namespace lanvetor.rambo.gameData
{
	public class PlayerData_Dispatch_692__Fun_60 : global::haxe.lang.Function
	{
		public    static PlayerData_Dispatch_692__Fun_60 __hx_current;
		
		public    PlayerData_Dispatch_692__Fun_60() : base(1, 0)
		{
		}
		
		
		public    override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// The double is used only when the object slot is Runtime.undefined.
			global::System.String k = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? global::haxe.lang.Runtime.toString(( __fn_float1 )) : global::haxe.lang.Runtime.toString(__fn_dyn1) );
			return this.Delegate(k);
		}
		
		
		public    string Delegate(global::System.String k)
		{
			return k;
		}
		
	}
}
