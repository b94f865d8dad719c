/*
 * Holds two function objects with the same one-argument int conversion. __hx_invoke1_f takes the
 * boxed float when the dynamic argument equals Runtime.undefined, and the dynamic argument
 * otherwise. Delegate returns Runtime.toInt of that value.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.clanData
{
	public class DonateLog_Dispatch_692__Fun : haxe.lang.Function
	{
		public static DonateLog_Dispatch_692__Fun __hx_current;
		
		public  DonateLog_Dispatch_692__Fun() : base(1, 1)
		{
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			return this.Delegate(((object) (((__fn_dyn1 == global::haxe.lang.Runtime.undefined)) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)))));
		}
		
		
		public int Delegate(object v)
		{
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
		
	}
	
	
	public class DonateLog_new_692__Fun : haxe.lang.Function
	{
		public static DonateLog_new_692__Fun __hx_current;
		
		public  DonateLog_new_692__Fun() : base(1, 1)
		{
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			return this.Delegate(((object) (((__fn_dyn1 == global::haxe.lang.Runtime.undefined)) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)))));
		}
		
		
		/// <summary>
		/// This Delegate is the same as the one above, so both classes give the same int for the
		/// same input.
		/// </summary>
		public int Delegate(object v)
		{
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
		
	}
	
	
}
