/*
 * Defines nine one-argument function objects for the Haxe runtime, and each one turns a single
 * dynamic value into an int. A caller invokes __hx_invoke1_f with a float slot and a dynamic slot.
 * The method picks whichever slot holds the argument and hands it to Delegate, which converts it
 * with haxe.lang.Runtime.toInt. The int comes back widened to double. The classes share no state,
 * and their bodies are identical, so any change to the conversion must be repeated in all nine to
 * keep them alike.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Wraps the int conversion as a haxe.lang.Function, so it can be passed wherever the runtime
	/// expects a one-argument callable.
	/// </summary>
	public class BattleRewardAtStake_Dispatch_692__Fun : haxe.lang.Function {
		
		/// <summary>
		/// Static slot of this class's own type, shared by all instances; as a reference field it
		/// is null until assigned.
		/// </summary>
		public static BattleRewardAtStake_Dispatch_692__Fun __hx_current;
		
		public BattleRewardAtStake_Dispatch_692__Fun() : base(1, 1) {
			{
			}
			
		}
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// A number may arrive unboxed in __fn_float1, with __fn_dyn1 set to Runtime.undefined;
			// otherwise the argument is in __fn_dyn1 and the float slot is ignored. Boxing the
			// float here gives Delegate a single object path, so a call with 3.7 and undefined
			// yields v1 as boxed 3.7.
			object v1 = (   (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			// The int from Delegate widens to double with no loss, because every int fits exactly
			// in a double.
			return Delegate(v1);
		}
		
		
		public   int Delegate(object v1) {
			{
			}
			
			
			// For a boxed double, toInt truncates toward zero, so 3.7 becomes 3 and -2.5 becomes
			// -2.
			return ((int) (global::haxe.lang.Runtime.toInt(v1)) );
		}
		
	}
}

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same conversion as the class above, with the parameter named v; slot choice and truncation
	/// behave identically.
	/// </summary>
	public class BattleRewardAtStake_new_692__Fun_1 : haxe.lang.Function {
		
		public static BattleRewardAtStake_new_692__Fun_1 __hx_current;
		
		public BattleRewardAtStake_new_692__Fun_1() : base(1, 1) {
			{
			}
			
		}
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v = (   (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			return Delegate(v);
		}
		
		
		public   int Delegate(object v) {
			{
			}
			
			
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
	}
}

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Only the class name differs from the two classes above, so for a given argument all three
	/// return the same result.
	/// </summary>
	public class BattleRewardAtStake_new_692__Fun : haxe.lang.Function {
		
		public static BattleRewardAtStake_new_692__Fun __hx_current;
		
		public BattleRewardAtStake_new_692__Fun() : base(1, 1) {
			{
			}
			
		}
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v1 = (   (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			return Delegate(v1);
		}
		
		
		public   int Delegate(object v1) {
			{
			}
			
			
			return ((int) (global::haxe.lang.Runtime.toInt(v1)) );
		}
		
	}
}

namespace lanvetor.rambo.gameData {
	public class BlackMarketState_Dispatch_692__Fun : haxe.lang.Function {
		
		public static BlackMarketState_Dispatch_692__Fun __hx_current;
		
		public BlackMarketState_Dispatch_692__Fun() : base(1, 1) {
			{
			}
			
		}
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// If __fn_dyn1 holds a boxed int such as 5, it is used as is and the float slot is
			// never read.
			object v = (   (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			return Delegate(v);
		}
		
		
		/// <summary>
		/// Can be called directly when the caller already holds a boxed value, which skips the slot
		/// check in __hx_invoke1_f.
		/// </summary>
		public   int Delegate(object v) {
			{
			}
			
			
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
	}
}

namespace lanvetor.rambo.gameData {
	public class BlackMarketState_new_692__Fun : haxe.lang.Function {
		
		public static BlackMarketState_new_692__Fun __hx_current;
		
		public BlackMarketState_new_692__Fun() : base(1, 1) {
			{
			}
			
		}
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v = (   (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			return Delegate(v);
		}
		
		
		public   int Delegate(object v) {
			{
			}
			
			
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
	}
}

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Another copy of the same conversion, kept separate so each owning type has its own function
	/// class and static slot.
	/// </summary>
	public class ChangeResourcesServiceData_Dispatch_692__Fun : haxe.lang.Function {
		
		public static ChangeResourcesServiceData_Dispatch_692__Fun __hx_current;
		
		public ChangeResourcesServiceData_Dispatch_692__Fun() : base(1, 1) {
			{
			}
			
		}
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v = (   (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			return Delegate(v);
		}
		
		
		public   int Delegate(object v) {
			{
			}
			
			
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
	}
}

namespace lanvetor.rambo.gameData {
	public class ChangeResourcesServiceData_new_692__Fun : haxe.lang.Function {
		
		public static ChangeResourcesServiceData_new_692__Fun __hx_current;
		
		public ChangeResourcesServiceData_new_692__Fun() : base(1, 1) {
			{
			}
			
		}
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v = (   (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			return Delegate(v);
		}
		
		
		/// <summary>
		/// Returns int, while __hx_invoke1_f returns double; callers that need an int should call
		/// this method directly and avoid converting back.
		/// </summary>
		public   int Delegate(object v) {
			{
			}
			
			
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
	}
}

namespace lanvetor.rambo.gameData {
	public class ChestUrnData_Dispatch_692__Fun : haxe.lang.Function {
		
		public static ChestUrnData_Dispatch_692__Fun __hx_current;
		
		public ChestUrnData_Dispatch_692__Fun() : base(1, 1) {
			{
			}
			
		}
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v = (   (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			return Delegate(v);
		}
		
		
		public   int Delegate(object v) {
			{
			}
			
			
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
	}
}

namespace lanvetor.rambo.gameData {
	public class ChestUrnData_new_692__Fun : haxe.lang.Function {
		
		public static ChestUrnData_new_692__Fun __hx_current;
		
		public ChestUrnData_new_692__Fun() : base(1, 1) {
			{
			}
			
		}
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// For a call with the float slot 0 and __fn_dyn1 undefined, v is boxed 0.0, and
			// Delegate returns 0.
			object v = (   (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			return Delegate(v);
		}
		
		
		public   int Delegate(object v) {
			{
			}
			
			
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
	}
}
