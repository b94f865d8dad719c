/*
 * Two callables with identical behaviour: each turns its single argument into an int with
 * Runtime.toInt and hands it back as a double.
 */
using System;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.gameData {
	public class InvitesData_Dispatch_692__Fun : haxe.lang.Function {
		
		public  InvitesData_Dispatch_692__Fun() : base(1, 1) {
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			 // The dynamic argument is used unless it is Runtime.undefined, in which case the
			 // float argument is boxed instead; a float of 3.0 with an undefined dynamic argument
			 // becomes 3 and is returned as 3.0.
			 object a = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) );
			return global::System.Convert.ToDouble(this.Delegate(a));
		}
		
		
		public   int Delegate(object v) {
			return haxe.lang.Runtime.toInt(v);
		}
		public static InvitesData_Dispatch_692__Fun __hx_current;
	}
}



namespace lanvetor.rambo.gameData {
	public class InvitesData_new_692__Fun : haxe.lang.Function {
		
		public  InvitesData_new_692__Fun() : base(1, 1) {
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			 object a = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) );
			return global::System.Convert.ToDouble(this.Delegate(a));
		}
		
		
		public   int Delegate(object v) {
			return haxe.lang.Runtime.toInt(v);
		}
		public static InvitesData_new_692__Fun __hx_current;
	}
}
