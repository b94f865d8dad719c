/*
 * Four single-argument function objects each turn one dynamic argument into an integer and hand it
 * back as a double through haxe.lang.Function's float-returning invoke. The two "_Fun_0" classes
 * treat the argument as text and parse it with Std.parseInt, while the two "_Fun" classes convert
 * the value directly with Runtime.toInt. The Dispatch and new pairs have identical bodies.
 */
using System;

namespace lanvetor.rambo.gameData {
	
	
	public class ProcessedMissionState_Dispatch_692__Fun_0 : global::haxe.lang.Function {
		
		public static ProcessedMissionState_Dispatch_692__Fun_0 __hx_current;
		
		
		public ProcessedMissionState_Dispatch_692__Fun_0() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		/// <summary>
		/// Runtime.undefined in the dynamic slot means the argument arrived as a number in the
		/// float slot, so that number is boxed and turned into text first. Either way Delegate
		/// always receives a string.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				string k = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ( global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) ) : global::haxe.lang.Runtime.toString(__fn_dyn1) );
				// Delegate yields an int, so it is widened to double to fit this invoke path's
				// return type.
				return ((double) (this.Delegate(k)) );
			}
		}
		
		
		/// <summary>
		/// Std.parseInt reads an integer from the key text, and Runtime.toInt turns that result
		/// into a plain int.
		/// </summary>
		public int Delegate(string k) {
			unchecked {
				return global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k));
			}
		}
		
	}
	
	
	public class ProcessedMissionState_Dispatch_692__Fun : global::haxe.lang.Function {
		
		public static ProcessedMissionState_Dispatch_692__Fun __hx_current;
		
		
		public ProcessedMissionState_Dispatch_692__Fun() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		/// <summary>
		/// The argument is taken from the float slot only when the dynamic slot holds
		/// Runtime.undefined, and there is no text step. For example, a float 3 arriving with an
		/// undefined dynamic slot is boxed and converted to 3, then returned as 3.0.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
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
	
	
	public class ProcessedMissionState_new_692__Fun_0 : global::haxe.lang.Function {
		
		public static ProcessedMissionState_new_692__Fun_0 __hx_current;
		
		
		public ProcessedMissionState_new_692__Fun_0() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// This is the same key selection as in the Dispatch variant, so the float slot is
				// stringified when the dynamic slot is undefined.
				string k = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ( global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) ) : global::haxe.lang.Runtime.toString(__fn_dyn1) );
				return ((double) (this.Delegate(k)) );
			}
		}
		
		
		public int Delegate(string k) {
			unchecked {
				return global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k));
			}
		}
		
	}
	
	
	public class ProcessedMissionState_new_692__Fun : global::haxe.lang.Function {
		
		public static ProcessedMissionState_new_692__Fun __hx_current;
		
		
		public ProcessedMissionState_new_692__Fun() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// The value is picked exactly as in the Dispatch variant and passed on without
				// parsing.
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
