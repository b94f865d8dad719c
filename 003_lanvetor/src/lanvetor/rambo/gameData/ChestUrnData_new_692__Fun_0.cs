/*
 * Provides the string identity delegate for the contents map built in the ChestUrnData
 * constructor.
 */
using System;

namespace lanvetor.rambo.gameData
{
	public class ChestUrnData_new_692__Fun_0 : haxe.lang.Function {
		
		public static global::lanvetor.rambo.gameData.ChestUrnData_new_692__Fun_0 __hx_current;
		
		public ChestUrnData_new_692__Fun_0() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// An undefined dynamic argument makes the float argument the source of the string.
			string k = global::haxe.lang.Runtime.undefined == __fn_dyn1 ? global::haxe.lang.Runtime.toString(((double) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
	}
}
