using haxe.ds;
using haxe.io;
using haxe.lang;
namespace rambo.modules{
	public class GlobalMapModule_selectCohort_132__Fun : haxe.lang.Function {
		public static rambo.modules.GlobalMapModule_selectCohort_132__Fun __hx_current;
		public GlobalMapModule_selectCohort_132__Fun() : base(1, 1) {
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object /*{ weight : Int, table : Dynamic }*/ __fn_dyn1) {
			/*{ weight : Int, table : Dynamic }*/object row = __fn_dyn1 == haxe.lang.Runtime.undefined ? ((/*{ weight : Int, table : Dynamic }*/object) (__fn_float1)) : ((/*{ weight : Int, table : Dynamic }*/object) (__fn_dyn1));
			// Weight is truncated toward zero, so 2.9 yields 2.
			return ((int) (global::haxe.lang.Runtime.getField_f(row, "weight", 27685240, true)) );
		}
		
	}

}
