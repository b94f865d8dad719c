/*
 * Runtime function object that turns one argument into a string. __hx_invoke1_o uses the dynamic
 * argument, or the boxed double when that slot is Runtime.undefined, and Delegate applies
 * Runtime.toString to it.
 */
using System;

namespace lanvetor.rambo.gameData {
	public class OffersData_Dispatch_692__Fun : global::haxe.lang.Function {
		public static OffersData_Dispatch_692__Fun __hx_current;
		public OffersData_Dispatch_692__Fun() : base(1, 0) {}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object v3 = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			return this.Delegate(v3);
		}
		
		
		public string Delegate(object v3) {
			return global::haxe.lang.Runtime.toString(v3);
		}
		
	}
}
