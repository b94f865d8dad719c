/*
 * Runtime function object that builds a PackData from one argument. __hx_invoke1_o forwards the
 * dynamic argument, or the boxed double when that slot is Runtime.undefined, to Delegate, which
 * calls the PackData constructor.
 */
using System;

namespace lanvetor.rambo.gameData {
	public class OffersData_new_692__Fun_1 : global::haxe.lang.Function {
		public static OffersData_new_692__Fun_1 __hx_current;
		public OffersData_new_692__Fun_1() : base(1, 0) {}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object v2 = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			return this.Delegate(v2);
		}
		
		
		public global::lanvetor.rambo.gameData.PackData Delegate(object v2) {
			return new global::lanvetor.rambo.gameData.PackData(v2);
		}
		
	}
}
