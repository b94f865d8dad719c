/*
 * Supplies the Func<string, string> passed when the BlackMarketState constructor builds items; its
 * Delegate returns the input string.
 */
using System;

namespace lanvetor.rambo.gameData
{
	public class BlackMarketState_new_692__Fun_0 : haxe.lang.Function {
		
		public static global::lanvetor.rambo.gameData.BlackMarketState_new_692__Fun_0 __hx_current;
		
		public BlackMarketState_new_692__Fun_0() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// Falls back to the float argument when the dynamic argument is undefined.
			string k = global::haxe.lang.Runtime.undefined == __fn_dyn1 ? global::haxe.lang.Runtime.toString(((double) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
	}
}
