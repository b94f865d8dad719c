/*
 * Wraps a one-argument callable that returns a category's weight field truncated to a whole
 * number.
 */
using haxe.io;
using haxe.lang;

namespace rambo.modules {
    public class ContractsModule_chooseContractRewardCategory_421__Fun : haxe.lang.Function {
        
        public static ContractsModule_chooseContractRewardCategory_421__Fun __hx_current;
        
        public ContractsModule_chooseContractRewardCategory_421__Fun() : base(1, 1) {
        }
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            #line default
            // An undefined dynamic argument means the value came in as a plain number, which is
            // then boxed and used as the category.
            object category = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
            // The int cast truncates toward zero, so a weight of 2.7 returns 2.0.
            return ((int) (global::haxe.lang.Runtime.getField_f(category, "weight", 27685240, true)) );
        }
        
    }
}
