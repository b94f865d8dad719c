/*
 * Wraps a string identity function as a one-argument haxe.lang.Function.
 */
using System;

namespace lanvetor.rambo.gameData
{
	public class BattleRewardAtStake_new_692__Fun_0 : haxe.lang.Function {
		
		public static global::lanvetor.rambo.gameData.BattleRewardAtStake_new_692__Fun_0 __hx_current;
		
		public BattleRewardAtStake_new_692__Fun_0() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// When the dynamic argument is undefined, the float argument is used instead; either
			// way the result is a string that Delegate returns unchanged.
			string k1 = global::haxe.lang.Runtime.undefined == __fn_dyn1 ? global::haxe.lang.Runtime.toString(((double) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			return this.Delegate(k1);
		}
		
		
		public string Delegate(string k1) {
			return k1;
		}
		
	}
}
