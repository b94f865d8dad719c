/*
 * Runtime function object that returns its argument as a string, unchanged. __hx_invoke1_o
 * converts the dynamic argument to a string first, or the double instead when the dynamic slot is
 * Runtime.undefined.
 */
using System;

namespace lanvetor.rambo.gameData {
	public class OffersData_Dispatch_692__Fun_2 : global::haxe.lang.Function {
		public static OffersData_Dispatch_692__Fun_2 __hx_current;
		public OffersData_Dispatch_692__Fun_2() : base(1, 0) {}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			string k2 = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((string) (global::haxe.lang.Runtime.toString(__fn_float1))) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			return this.Delegate(k2);
		}
		
		
		public string Delegate(string k2) {
			return k2;
		}
		
	}
}
