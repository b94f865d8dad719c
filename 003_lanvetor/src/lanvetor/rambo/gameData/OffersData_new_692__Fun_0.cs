/*
 * Runtime function object that returns its argument as a string, unchanged. __hx_invoke1_o
 * converts the dynamic argument to a string first, or the double when the dynamic slot holds
 * Runtime.undefined.
 */
using System;

namespace lanvetor.rambo.gameData {
	public class OffersData_new_692__Fun_0 : global::haxe.lang.Function {
		public static OffersData_new_692__Fun_0 __hx_current;
		public OffersData_new_692__Fun_0() : base(1, 0) {}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			string k3 = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((string) (global::haxe.lang.Runtime.toString(__fn_float1))) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			return this.Delegate(k3);
		}
		
		
		public string Delegate(string k3) {
			return k3;
		}
		
	}
}
