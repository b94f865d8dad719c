/*
 * Wraps integer conversion as callable one-argument function objects, and both classes behave the
 * same. A call enters through __hx_invoke1_f, which picks the argument and passes it to Delegate.
 * It then returns the Runtime.toInt result, widened to double.
 */
#pragma warning disable CS0109

namespace lanvetor.rambo.gameData {
	public class Player_Dispatch_692__Fun : global::haxe.lang.Function {
		public    Player_Dispatch_692__Fun() : base(1, 1) {
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// When the dynamic slot holds the undefined marker, the float slot carries the
			// argument, so (3.0, undefined) boxes 3.0.
			object v = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ( (object) (__fn_float1) ) : __fn_dyn1);
			return this.Delegate(v);
		}
		
		
		public static new global::lanvetor.rambo.gameData.Player_Dispatch_692__Fun __hx_current;
		
		public     int Delegate(object v) {
			return global::haxe.lang.Runtime.toInt(v);
		}
	}
}


namespace lanvetor.rambo.gameData {
	public class Player_new_692__Fun : global::haxe.lang.Function {
		public    Player_new_692__Fun() : base(1, 1) {
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ( (object) (__fn_float1) ) : __fn_dyn1);
			return this.Delegate(v);
		}
		
		
		public static new global::lanvetor.rambo.gameData.Player_new_692__Fun __hx_current;
		
		public     int Delegate(object v) {
			return global::haxe.lang.Runtime.toInt(v);
		}
	}
}
