/*
 * Six function objects that each take one argument and turn it into an integer through
 * haxe.lang.Runtime.toInt. A caller invokes __hx_invoke1_f with either a number in the float slot
 * or a value in the object slot, and the object slot wins unless it holds Runtime.undefined.
 * Delegate does the conversion, and its int result is widened to double on return. The classes
 * share no state and have identical bodies, so they can be called in any order.
 */
using System;
namespace lanvetor.rambo.clanData {
	public class ClanData_Dispatch_692__Fun_3 : haxe.lang.Function {
		
		public static ClanData_Dispatch_692__Fun_3 __hx_current;
		
		public ClanData_Dispatch_692__Fun_3() : base(1, 1) {
			
		}
		
		
		/// <summary>
		/// When the object slot is Runtime.undefined, the float is boxed and used instead, so a
		/// call passing 3.0 with undefined hands Delegate a boxed 3.0. Any other object is passed
		/// on as is.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(( (((__fn_dyn1) == (global::haxe.lang.Runtime.undefined))) ? (((object) (__fn_float1) )) : (((object) (__fn_dyn1) )) ));
		}
		
		
		/// <summary>
		/// The int-to-double-to-int casts return the same value for every int, because a double
		/// holds every int exactly. The result is therefore whatever Runtime.toInt yields, so an
		/// input that converts to 7 comes back as 7.
		/// </summary>
		public int Delegate(object v3) {
			return unchecked((int) (((double) (((int) (global::haxe.lang.Runtime.toInt(v3)) )) )));
		}
		
		
	}
	
	
	/// <summary>
	/// Same argument selection and conversion as the class above; only the parameter name differs.
	/// </summary>
	public class ClanData_Dispatch_692__Fun_1 : haxe.lang.Function {
		
		public static ClanData_Dispatch_692__Fun_1 __hx_current;
		
		public ClanData_Dispatch_692__Fun_1() : base(1, 1) {
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(( (((__fn_dyn1) == (global::haxe.lang.Runtime.undefined))) ? (((object) (__fn_float1) )) : (((object) (__fn_dyn1) )) ));
		}
		
		
		public int Delegate(object v4) {
			return unchecked((int) (((double) (((int) (global::haxe.lang.Runtime.toInt(v4)) )) )));
		}
		
		
	}
	
	
	public class ClanData_Dispatch_692__Fun : haxe.lang.Function {
		
		public static ClanData_Dispatch_692__Fun __hx_current;
		
		public ClanData_Dispatch_692__Fun() : base(1, 1) {
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(( (((__fn_dyn1) == (global::haxe.lang.Runtime.undefined))) ? (((object) (__fn_float1) )) : (((object) (__fn_dyn1) )) ));
		}
		
		
		public int Delegate(object v5) {
			return unchecked((int) (((double) (((int) (global::haxe.lang.Runtime.toInt(v5)) )) )));
		}
		
		
	}
	
	
	/// <summary>
	/// Same argument selection and conversion as the other classes, independent of them.
	/// </summary>
	public class ClanData_new_692__Fun_8 : haxe.lang.Function {
		
		public static ClanData_new_692__Fun_8 __hx_current;
		
		public ClanData_new_692__Fun_8() : base(1, 1) {
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(( (((__fn_dyn1) == (global::haxe.lang.Runtime.undefined))) ? (((object) (__fn_float1) )) : (((object) (__fn_dyn1) )) ));
		}
		
		
		public int Delegate(object v1) {
			return unchecked((int) (((double) (((int) (global::haxe.lang.Runtime.toInt(v1)) )) )));
		}
		
		
	}
	
	
	public class ClanData_new_692__Fun_3 : haxe.lang.Function {
		
		public static ClanData_new_692__Fun_3 __hx_current;
		
		public ClanData_new_692__Fun_3() : base(1, 1) {
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(( (((__fn_dyn1) == (global::haxe.lang.Runtime.undefined))) ? (((object) (__fn_float1) )) : (((object) (__fn_dyn1) )) ));
		}
		
		
		public int Delegate(object v3) {
			return unchecked((int) (((double) (((int) (global::haxe.lang.Runtime.toInt(v3)) )) )));
		}
		
		
	}
	
	
	public class ClanData_new_692__Fun_1 : haxe.lang.Function {
		
		public static ClanData_new_692__Fun_1 __hx_current;
		
		public ClanData_new_692__Fun_1() : base(1, 1) {
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(( (((__fn_dyn1) == (global::haxe.lang.Runtime.undefined))) ? (((object) (__fn_float1) )) : (((object) (__fn_dyn1) )) ));
		}
		
		
		public int Delegate(object v4) {
			return unchecked((int) (((double) (((int) (global::haxe.lang.Runtime.toInt(v4)) )) )));
		}
		
		
	}
	
	
	public class ClanData_new_692__Fun : haxe.lang.Function {
		
		public static ClanData_new_692__Fun __hx_current;
		
		public ClanData_new_692__Fun() : base(1, 1) {
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(( (((__fn_dyn1) == (global::haxe.lang.Runtime.undefined))) ? (((object) (__fn_float1) )) : (((object) (__fn_dyn1) )) ));
		}
		
		
		/// <summary>
		/// The toInt result is returned unchanged, and callers of __hx_invoke1_f receive it as a
		/// double, so 5 comes back as 5.0.
		/// </summary>
		public int Delegate(object v5) {
			return unchecked((int) (((double) (((int) (global::haxe.lang.Runtime.toInt(v5)) )) )));
		}
		
		
	}
	
	
}
