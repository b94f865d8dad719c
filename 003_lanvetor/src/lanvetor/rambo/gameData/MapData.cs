using System;
using haxe.lang;

namespace lanvetor.rambo.gameData {
	public class MapData_Dispatch_692__Fun_2 : haxe.lang.Function {
		
		public  MapData_Dispatch_692__Fun_2() : base(1, 1) {
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			 // Both branches yield text, so even a numeric argument is formatted and then parsed
			 // back, rather than converted directly.
			 string k = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1);
			return global::System.Convert.ToDouble(this.Delegate(k));
		}
		
		
		public   int Delegate(string k) {
			// A key such as "12" parses to 12 and is returned as 12.0; the key must hold integer
			// text.
			return haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k));
		}
		public static MapData_Dispatch_692__Fun_2 __hx_current;
	}
}



namespace lanvetor.rambo.gameData {
	public class MapData_new_692__Fun_2 : haxe.lang.Function {
		
		public  MapData_new_692__Fun_2() : base(1, 1) {
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			 string k = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1);
			return global::System.Convert.ToDouble(this.Delegate(k));
		}
		
		
		public   int Delegate(string k) {
			return haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k));
		}
		public static MapData_new_692__Fun_2 __hx_current;
	}
}
