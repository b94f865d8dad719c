/*
 * These callables use the same two conversion routes as the BattleResult callables, repeated for
 * Dispatch and new. The _0 classes turn their argument into a string and parse it as an integer;
 * the others pass it straight to haxe.lang.Runtime.toInt. __hx_invoke1_f chooses between the boxed
 * float slot and the dynamic slot by testing for the undefined marker, and Delegate's int is
 * widened to double on return.
 */
namespace lanvetor.rambo.gameData {
	public class BattleResultServiceData_Dispatch_692__Fun_0 : haxe.lang.Function {
		public static BattleResultServiceData_Dispatch_692__Fun_0 __hx_current;
		
		public BattleResultServiceData_Dispatch_692__Fun_0() : base(1, 1) {
			
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// The float slot is used only when the dynamic slot holds the undefined marker; either
			// way the value becomes a string before parsing.
			string a = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (haxe.lang.Runtime.toString(( __fn_float1 ))) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(a);
		}
		
		
		public  int Delegate(string k) {
			// Std.parseInt reads the text as an integer and toInt turns its result into an int, so
			// "250" gives 250, returned as 250.0.
			return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k));
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	public class BattleResultServiceData_Dispatch_692__Fun : haxe.lang.Function {
		public static BattleResultServiceData_Dispatch_692__Fun __hx_current;
		
		public BattleResultServiceData_Dispatch_692__Fun() : base(1, 1) {
			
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
	public class BattleResultServiceData_new_692__Fun_0 : haxe.lang.Function {
		public static BattleResultServiceData_new_692__Fun_0 __hx_current;
		
		public BattleResultServiceData_new_692__Fun_0() : base(1, 1) {
			
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			string a = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (haxe.lang.Runtime.toString(( __fn_float1 ))) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(a);
		}
		
		
		public  int Delegate(string k) {
			return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k));
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	public class BattleResultServiceData_new_692__Fun : haxe.lang.Function {
		public static BattleResultServiceData_new_692__Fun __hx_current;
		
		public BattleResultServiceData_new_692__Fun() : base(1, 1) {
			
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object a = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1 );
			return this.Delegate(a);
		}
		
		
		/// <summary>
		/// Converts directly with no parsing, so a boxed 3.0 yields 3.
		/// </summary>
		public  int Delegate(object v) {
			return haxe.lang.Runtime.toInt(v);
		}
		
		
	}
}
