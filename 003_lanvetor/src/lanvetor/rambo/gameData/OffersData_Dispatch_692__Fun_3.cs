/*
 * Runtime function object that wraps one argument in a DispatchingDictionary with string keys and
 * string[] values. Delegate fetches two converter objects, OffersData_Dispatch_692__Fun_5 for keys
 * and OffersData_Dispatch_692__Fun_4 for values. It passes their Delegate methods and the raw
 * argument to the dictionary constructor.
 */
using System;

namespace lanvetor.rambo.gameData {
	public class OffersData_Dispatch_692__Fun_3 : global::haxe.lang.Function {
		public static OffersData_Dispatch_692__Fun_3 __hx_current;
		public OffersData_Dispatch_692__Fun_3() : base(1, 0) {}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object v = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			return this.Delegate(v);
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, string[], string[]> Delegate(object v) {
			// Each converter is taken from its class's static __hx_current. On first use one is
			// created and stored there, so later calls share one converter object instead of
			// allocating a new one each time.
			OffersData_Dispatch_692__Fun_5 k__hx_run_dispatch_arg_0;
			if (OffersData_Dispatch_692__Fun_5.__hx_current != null) {
				k__hx_run_dispatch_arg_0 = OffersData_Dispatch_692__Fun_5.__hx_current;
			}
			else {
				k__hx_run_dispatch_arg_0 = new OffersData_Dispatch_692__Fun_5();
				global::lanvetor.rambo.gameData.OffersData_Dispatch_692__Fun_5.__hx_current = k__hx_run_dispatch_arg_0;
			}
			OffersData_Dispatch_692__Fun_4 v__hx_run_dispatch_arg_0;
			if (OffersData_Dispatch_692__Fun_4.__hx_current != null) {
				v__hx_run_dispatch_arg_0 = OffersData_Dispatch_692__Fun_4.__hx_current;
			}
			else {
				v__hx_run_dispatch_arg_0 = new OffersData_Dispatch_692__Fun_4();
				global::lanvetor.rambo.gameData.OffersData_Dispatch_692__Fun_4.__hx_current = v__hx_run_dispatch_arg_0;
			}
			return new global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>(new Func<string, string>(k__hx_run_dispatch_arg_0.Delegate), new Func<object, string[]>(v__hx_run_dispatch_arg_0.Delegate), v);
		}
		
	}
}
