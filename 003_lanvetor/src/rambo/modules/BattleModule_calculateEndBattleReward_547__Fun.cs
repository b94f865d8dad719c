/*
 * Wraps a one-argument callback that reads the argument's weight field and returns it truncated to
 * an integer, as a double.
 */
namespace rambo.modules {
	public class BattleModule_calculateEndBattleReward_547__Fun : global::haxe.lang.Function {
		
		public BattleModule_calculateEndBattleReward_547__Fun() : base(1, 1) {
			unchecked {
			}
			
		}
		
		public static global::rambo.modules.BattleModule_calculateEndBattleReward_547__Fun __hx_current;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				#line 547 "BattleModule.hx"
				// The argument comes either as a float or as an object, and the undefined marker
				// shows which slot holds it.
				object a = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (((object) (__fn_dyn1) )) );
				#line 589 "BattleModule.hx"
				// The int cast drops any fraction, so a weight of 2.7 yields 2.
				return ((int) (global::haxe.lang.Runtime.getField_f(((object) (a) ), "weight", ((int) (27685240) ), true)) );
			}
		}
		
	}
}
