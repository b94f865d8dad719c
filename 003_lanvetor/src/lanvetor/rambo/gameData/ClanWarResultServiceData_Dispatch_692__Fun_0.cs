/*
 * A one-argument function object for dictionary values that converts whatever it receives to an
 * int with the runtime's toInt. __hx_invoke1_f returns that int widened to a double.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Value converter: map values become whole numbers.
	/// </summary>
	public class ClanWarResultServiceData_Dispatch_692__Fun_0 : global::haxe.lang.Function {
		
		public static ClanWarResultServiceData_Dispatch_692__Fun_0 __hx_current;
		
		
		public ClanWarResultServiceData_Dispatch_692__Fun_0() : base(1, 1) {
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// When the dynamic slot holds the runtime's undefined marker, the argument came in the
			// float slot, so that number is boxed and converted instead.
			object v = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			return ((double) (this.Delegate(v)) );
		}
		
		
		public int Delegate(object v) {
			return global::haxe.lang.Runtime.toInt(v);
		}
		
	}
}
