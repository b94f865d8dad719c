/*
 * Two function objects with identical bodies take one dynamic argument, convert it with
 * Runtime.toInt and return the int as a double through haxe.lang.Function's float-returning
 * invoke. The argument comes from the float slot when the dynamic slot holds Runtime.undefined.
 */
using System;

namespace lanvetor.rambo.gameData {
	
	
	public class ResGenerator_Dispatch_692__Fun : global::haxe.lang.Function {
		
		public static ResGenerator_Dispatch_692__Fun __hx_current;
		
		
		public ResGenerator_Dispatch_692__Fun() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// A float argument is boxed here so Delegate can treat both slots as a single
				// object.
				object v = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
				return ((double) (this.Delegate(v)) );
			}
		}
		
		
		/// <summary>
		/// No parsing step is involved; Runtime.toInt converts the object as given.
		/// </summary>
		public int Delegate(object v) {
			unchecked {
				return global::haxe.lang.Runtime.toInt(v);
			}
		}
		
	}
	
	
	public class ResGenerator_new_692__Fun : global::haxe.lang.Function {
		
		public static ResGenerator_new_692__Fun __hx_current;
		
		
		public ResGenerator_new_692__Fun() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// This selection is the same as in the Dispatch variant, with the float slot used
				// only when the dynamic one is undefined.
				object v = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
				return ((double) (this.Delegate(v)) );
			}
		}
		
		
		public int Delegate(object v) {
			unchecked {
				return global::haxe.lang.Runtime.toInt(v);
			}
		}
		
	}
	
} // end namespace lanvetor.rambo.gameData
