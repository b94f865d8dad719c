/*
 * A one-argument haxe.lang.Function whose Delegate returns its string input as it is.
 */
using System;

namespace lanvetor.rambo.gameData
{
	public class BattleRewardAtStake_new_692__Fun_2 : haxe.lang.Function {
		
		public static global::lanvetor.rambo.gameData.BattleRewardAtStake_new_692__Fun_2 __hx_current;
		
		public BattleRewardAtStake_new_692__Fun_2() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// The float slot is converted only when the dynamic slot holds undefined, and the
			// resulting string passes through Delegate untouched.
			string k = global::haxe.lang.Runtime.undefined == __fn_dyn1 ? global::haxe.lang.Runtime.toString(((double) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
	}
}
