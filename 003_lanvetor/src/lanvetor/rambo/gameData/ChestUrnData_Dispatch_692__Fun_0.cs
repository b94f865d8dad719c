/*
 * Provides the Func<string, string> used when ChestUrnData.Dispatch rebuilds contents; Delegate
 * gives back its input.
 */
using System;

namespace lanvetor.rambo.gameData
{
	public class ChestUrnData_Dispatch_692__Fun_0 : haxe.lang.Function {
		
		public static global::lanvetor.rambo.gameData.ChestUrnData_Dispatch_692__Fun_0 __hx_current;
		
		public ChestUrnData_Dispatch_692__Fun_0() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// The float argument is only turned into a string when the dynamic argument is
			// undefined.
			string k = global::haxe.lang.Runtime.undefined == __fn_dyn1 ? global::haxe.lang.Runtime.toString(((double) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
	}
}
