/*
 * Wraps a contents object as a one-argument function. The argument, passed either as a number or
 * as a dynamic value, becomes a string key, and the call returns that field's value truncated to
 * an integer, or 0 when the field is absent.
 */
using haxe.root;

namespace rambo.modules {
	public class ChestsModule_chooseRewardCategory_202__Fun : haxe.lang.Function {
		public   object contents;
		public   ChestsModule_chooseRewardCategory_202__Fun(object contents) : base(1, 1) {
			this.contents = contents;
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			string chance = ( ( __fn_dyn1 == haxe.lang.Runtime.undefined ) ? ( global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) ) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			if (global::haxe.root.Reflect.hasField(this.contents, chance)) {
				return ((double) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(this.contents, chance))) );
			}
			
			return 0.0;
		}
		
		
	}
	
	
}
