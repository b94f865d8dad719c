/*
 * Runtime function object that wraps one argument in a DispatchingDictionary keyed by string with
 * string[] values. Delegate passes two converters together with the raw argument: the key
 * converter from OffersData_new_692__Fun_5, which returns keys as they are, and the value
 * converter from OffersData_new_692__Fun_4, which copies an array into a string[].
 */
using System;

namespace lanvetor.rambo.gameData {
	public class OffersData_new_692__Fun_3 : global::haxe.lang.Function {
		public static OffersData_new_692__Fun_3 __hx_current;
		public OffersData_new_692__Fun_3() : base(1, 0) {}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object v = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			return this.Delegate(v);
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, string[], string[]> Delegate(object v) {
			// Both converters come from their class's static __hx_current. One is created and
			// stored there on first use, so later calls reuse that single instance.
			OffersData_new_692__Fun_5 k__hx_run_source_arg_0;
			if (OffersData_new_692__Fun_5.__hx_current != null) {
				k__hx_run_source_arg_0 = OffersData_new_692__Fun_5.__hx_current;
			}
			else {
				k__hx_run_source_arg_0 = new OffersData_new_692__Fun_5();
				global::lanvetor.rambo.gameData.OffersData_new_692__Fun_5.__hx_current = k__hx_run_source_arg_0;
			}
			OffersData_new_692__Fun_4 v__hx_run_source_arg_0;
			if (OffersData_new_692__Fun_4.__hx_current != null) {
				v__hx_run_source_arg_0 = OffersData_new_692__Fun_4.__hx_current;
			}
			else {
				v__hx_run_source_arg_0 = new OffersData_new_692__Fun_4();
				global::lanvetor.rambo.gameData.OffersData_new_692__Fun_4.__hx_current = v__hx_run_source_arg_0;
			}
			return new global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>(new Func<string, string>(k__hx_run_source_arg_0.Delegate), new Func<object, string[]>(v__hx_run_source_arg_0.Delegate), v);
		}
		
	}
}
