/*
 * Compares two integers for an ascending sort by returning a minus b: the result is negative when
 * a comes first and zero when they are equal.
 */
using System;

namespace rambo.modules {
	/// <summary>
	/// Orders health points from lowest to highest.
	/// </summary>
	public class BattleModule_calcPointsForCarrierDamage_170__Fun : global::haxe.lang.Function {
		
		public static global::rambo.modules.BattleModule_calcPointsForCarrierDamage_170__Fun __hx_current;
		
		
		public BattleModule_calcPointsForCarrierDamage_170__Fun() : base(2, 1) {
		}
		
		
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			// Each argument arrives either as a plain double or as an object. Undefined in the
			// object slot means the double slot holds the value.
			int a = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((int) (__fn_float1) ) : global::haxe.lang.Runtime.toInt(__fn_dyn1) );
			int b = ( (__fn_dyn2 == global::haxe.lang.Runtime.undefined) ? ((int) (__fn_float2) ) : global::haxe.lang.Runtime.toInt(__fn_dyn2) );
			return ((double) (( a - b )) );
		}
		
		
	}
}
