/*
 * Four one-argument callables that convert a dynamic value to an int. Two pass the value as an
 * object to haxe.lang.Runtime.toInt; the other two first turn it into a string and parse it with
 * Std.parseInt. In each, __hx_invoke1_f reads the float slot only when the dynamic slot holds the
 * undefined marker, calls Delegate, and returns the int as a double.
 */
namespace lanvetor.rambo.gameData {
	public class BattleResult_Dispatch_692__Fun_0 : haxe.lang.Function {
		public static BattleResult_Dispatch_692__Fun_0 __hx_current;
		
		public BattleResult_Dispatch_692__Fun_0() : base(1, 1) {
			
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// Both slots are turned into text here, so a numeric argument is parsed back from its
			// string form.
			string a = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (haxe.lang.Runtime.toString(( __fn_float1 ))) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(a);
		}
		
		
		public  int Delegate(string k) {
			// Parses the text, then normalises the result with toInt; for "17" the caller gets
			// 17.0.
			return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k));
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	public class BattleResult_Dispatch_692__Fun : haxe.lang.Function {
		public static BattleResult_Dispatch_692__Fun __hx_current;
		
		public BattleResult_Dispatch_692__Fun() : base(1, 1) {
			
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
	public class BattleResult_new_692__Fun_0 : haxe.lang.Function {
		public static BattleResult_new_692__Fun_0 __hx_current;
		
		public BattleResult_new_692__Fun_0() : base(1, 1) {
			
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
	public class BattleResult_new_692__Fun : haxe.lang.Function {
		public static BattleResult_new_692__Fun __hx_current;
		
		public BattleResult_new_692__Fun() : base(1, 1) {
			
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// Unlike the _0 variant, there is no string step: the value goes straight to toInt.
			object a = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1 );
			return this.Delegate(a);
		}
		
		
		public  int Delegate(object v) {
			return haxe.lang.Runtime.toInt(v);
		}
		
		
	}
}
