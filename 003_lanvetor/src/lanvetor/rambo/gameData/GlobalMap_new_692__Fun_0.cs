/*
 * Runtime function object that returns its single argument as a string. __hx_invoke1_o takes
 * whichever slot is filled and converts it with Runtime.toString, and Delegate returns the result
 * unchanged.
 */
using System;
namespace lanvetor.rambo.gameData {
	public class GlobalMap_new_692__Fun_0 : haxe.lang.Function {
		
		
		public GlobalMap_new_692__Fun_0() : base(1, 0) {
			{
			}
			
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			string k = default(string);
			if (__fn_dyn1 == haxe.lang.Runtime.undefined) {
				k = haxe.lang.Runtime.toString(((object) (__fn_float1) ));
			}
			else {
				k = haxe.lang.Runtime.toString(((object) (__fn_dyn1) ));
			}
			
			return this.Delegate(((string) (k) ));
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
		
		public static GlobalMap_new_692__Fun_0 __hx_current = null;
		
	}
}
