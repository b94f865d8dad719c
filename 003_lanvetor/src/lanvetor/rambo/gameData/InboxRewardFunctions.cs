/*
 * Four function objects, each taking one argument and returning it converted to an int through
 * haxe.lang.Runtime.toInt. A call enters through __hx_invoke1_f, which picks the real argument
 * from its float and dynamic slots and hands it to Delegate, whose int result widens back to
 * double. The four classes have identical bodies.
 */
using System;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.gameData {
	[Serializable] public class InboxReward_new_692__Fun_1 : haxe.lang.Function {
		
		public static InboxReward_new_692__Fun_1 __hx_current;
		
		public InboxReward_new_692__Fun_1(): base(1, 1) {
			
		}
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// The dynamic slot wins unless it holds Runtime.undefined; a call passing 3.0 with
			// undefined boxes the 3.0 instead.
			object v = __fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			return this.Delegate(v);
		}
		
		/// <summary>
		/// Can be called directly with any object, which skips the slot selection.
		/// </summary>
		public int Delegate(object v) {
			return haxe.lang.Runtime.toInt(v);
		}
		
		#line default
	}
	
	[Serializable] public class InboxReward_new_692__Fun : haxe.lang.Function {
		
		public static InboxReward_new_692__Fun __hx_current;
		
		public InboxReward_new_692__Fun(): base(1, 1) {
			
		}
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v1 = __fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			// Same slot rule as the other classes; the int comes back as a double.
			return this.Delegate(v1);
		}
		
		public int Delegate(object v1) {
			return haxe.lang.Runtime.toInt(v1);
		}
		
		#line default
	}
	
	[Serializable] public class InboxReward_Dispatch_692__Fun_1 : haxe.lang.Function {
		
		public static InboxReward_Dispatch_692__Fun_1 __hx_current;
		
		public InboxReward_Dispatch_692__Fun_1(): base(1, 1) {
			
		}
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v = __fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			return this.Delegate(v);
		}
		
		public int Delegate(object v) {
			return haxe.lang.Runtime.toInt(v);
		}
		
		#line default
	}
	
	[Serializable] public class InboxReward_Dispatch_692__Fun : haxe.lang.Function {
		
		public static InboxReward_Dispatch_692__Fun __hx_current;
		
		public InboxReward_Dispatch_692__Fun(): base(1, 1) {
			
		}
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// Same selection; when the dynamic argument is not undefined, the float slot is
			// ignored entirely.
			object v1 = __fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			return this.Delegate(v1);
		}
		
		public int Delegate(object v1) {
			return haxe.lang.Runtime.toInt(v1);
		}
		
		#line default
	}
}
