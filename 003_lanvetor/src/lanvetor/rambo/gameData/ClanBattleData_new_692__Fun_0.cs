/*
 * Wraps a key converter as a haxe.lang.Function that turns text keys into whole numbers.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Key converter: map keys are parsed as whole numbers.
	/// </summary>
	public class ClanBattleData_new_692__Fun_0 : global::haxe.lang.Function {
		
		public static ClanBattleData_new_692__Fun_0 __hx_current;
		
		
		public ClanBattleData_new_692__Fun_0() : base(1, 1) {
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// The key is taken as a string from whichever slot carries it. Delegate's int is then
			// returned as a double, so the key "7" gives 7.0.
			string k = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(__fn_float1) : global::haxe.lang.Runtime.toString(__fn_dyn1) );
			return ((double) (this.Delegate(k)) );
		}
		
		
		public int Delegate(string k) {
			// Std.parseInt parses the text, and Runtime.toInt turns the result into an int.
			return global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k));
		}
		
	}
}
