/*
 * A one-argument runtime function that converts its argument to a string and returns it unchanged.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.gameData{
	public class GlobalMap_Dispatch_692__Fun_0 : global::haxe.lang.Function{
		public static global::lanvetor.rambo.gameData.GlobalMap_Dispatch_692__Fun_0 __hx_current;
		
		public GlobalMap_Dispatch_692__Fun_0() : base(1, 0){
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			// When the dynamic argument is undefined, the number argument is converted instead.
			string k = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k){
			return k;
		}
		
	}
}
