/*
 * Six one-argument callables, each turning a dynamic value into an int for Haxe-style calls that
 * return a float. Every class takes the same route. __hx_invoke1_f picks the argument from the
 * dynamic slot, or from the boxed float slot when the dynamic slot holds the undefined marker. It
 * hands the value to Delegate, which converts it with haxe.lang.Runtime.toInt, and the int comes
 * back widened to double. The classes differ only in name and parameter name, so a change to one
 * conversion should be mirrored in the others.
 */
namespace lanvetor.rambo.gameData {
	public class BattleReport_Dispatch_692__Fun_3 : haxe.lang.Function {
		public static BattleReport_Dispatch_692__Fun_3 __hx_current;
		
		/// <summary>
		/// Passes 1 and 1 to the haxe.lang.Function base constructor, the same pair every class in
		/// this file uses.
		/// </summary>
		public BattleReport_Dispatch_692__Fun_3() : base(1, 1) {
			
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// A numeric argument may arrive boxed in __fn_dyn1 or unboxed in __fn_float1. The
			// undefined marker in the dynamic slot means the float slot holds the real value, so a
			// call with 5.0 and undefined yields a boxed 5.0.
			object a = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1 );
			return this.Delegate(a);
		}
		
		
		/// <summary>
		/// Converts with Runtime.toInt, so a boxed 5.0 gives 5, which the caller receives as 5.0.
		/// </summary>
		public  int Delegate(object v) {
			return haxe.lang.Runtime.toInt(v);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	public class BattleReport_Dispatch_692__Fun_1 : haxe.lang.Function {
		public static BattleReport_Dispatch_692__Fun_1 __hx_current;
		
		public BattleReport_Dispatch_692__Fun_1() : base(1, 1) {
			
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object a = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1 );
			return this.Delegate(a);
		}
		
		
		public  int Delegate(object v1) {
			return haxe.lang.Runtime.toInt(v1);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	public class BattleReport_Dispatch_692__Fun : haxe.lang.Function {
		public static BattleReport_Dispatch_692__Fun __hx_current;
		
		public BattleReport_Dispatch_692__Fun() : base(1, 1) {
			
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object a = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1 );
			return this.Delegate(a);
		}
		
		
		public  int Delegate(object v2) {
			return haxe.lang.Runtime.toInt(v2);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	public class BattleReport_new_692__Fun_3 : haxe.lang.Function {
		public static BattleReport_new_692__Fun_3 __hx_current;
		
		public BattleReport_new_692__Fun_3() : base(1, 1) {
			
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object a = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1 );
			return this.Delegate(a);
		}
		
		
		public  int Delegate(object v) {
			return haxe.lang.Runtime.toInt(v);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	public class BattleReport_new_692__Fun_1 : haxe.lang.Function {
		public static BattleReport_new_692__Fun_1 __hx_current;
		
		public BattleReport_new_692__Fun_1() : base(1, 1) {
			
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object a = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1 );
			return this.Delegate(a);
		}
		
		
		public  int Delegate(object v1) {
			return haxe.lang.Runtime.toInt(v1);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same slot choice and conversion as the Dispatch callables above, with no added steps.
	/// </summary>
	public class BattleReport_new_692__Fun : haxe.lang.Function {
		public static BattleReport_new_692__Fun __hx_current;
		
		public BattleReport_new_692__Fun() : base(1, 1) {
			
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object a = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1 );
			return this.Delegate(a);
		}
		
		
		public  int Delegate(object v2) {
			return haxe.lang.Runtime.toInt(v2);
		}
		
		
	}
}
