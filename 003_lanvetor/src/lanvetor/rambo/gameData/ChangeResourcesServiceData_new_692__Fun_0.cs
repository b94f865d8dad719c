/*
 * Supplies the Func<string, string> used when the ChangeResourcesServiceData constructor builds
 * resources; Delegate returns its input.
 */
using System;

namespace lanvetor.rambo.gameData
{
	public class ChangeResourcesServiceData_new_692__Fun_0 : haxe.lang.Function {
		
		public static global::lanvetor.rambo.gameData.ChangeResourcesServiceData_new_692__Fun_0 __hx_current;
		
		public ChangeResourcesServiceData_new_692__Fun_0() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// Uses the float slot only when the dynamic slot is undefined, converting either one
			// to a string.
			string k = global::haxe.lang.Runtime.undefined == __fn_dyn1 ? global::haxe.lang.Runtime.toString(((double) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
	}
}
