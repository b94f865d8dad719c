/*
 * Function object of one argument that reads the argument's "weight" field and returns it
 * truncated to a whole number.
 */
using haxe.lang;
namespace rambo.modules{
	public class ChestsModule_chooseRewardCategory_227__Fun : haxe.lang.Function {
		public static rambo.modules.ChestsModule_chooseRewardCategory_227__Fun __hx_current;
		public    ChestsModule_chooseRewardCategory_227__Fun() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// An undefined dynamic slot means the argument arrived unboxed in the float slot.
			object __temp_item151 = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined)) ? (((object) (__fn_float1) )) : (((object) (__fn_dyn1) ));
			// The int cast truncates toward zero, so a weight of 2.7 yields 2.
			return ((int) (global::haxe.lang.Runtime.getField_f(__temp_item151, "weight", 27685240, true)) );
		}
		
	}
}
