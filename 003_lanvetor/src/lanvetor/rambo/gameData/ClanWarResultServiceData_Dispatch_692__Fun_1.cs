/*
 * A one-argument function object for dictionary keys that turns its argument into a string and
 * returns it unchanged, so keys keep their text.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Key converter: map keys stay text.
	/// </summary>
	public class ClanWarResultServiceData_Dispatch_692__Fun_1 : global::haxe.lang.Function {
		
		public static ClanWarResultServiceData_Dispatch_692__Fun_1 __hx_current;
		
		
		public ClanWarResultServiceData_Dispatch_692__Fun_1() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// An argument passed in the float slot is marked by undefined in the dynamic slot; in
			// that case the number is turned into text, otherwise the dynamic value is.
			string k = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(__fn_float1) : global::haxe.lang.Runtime.toString(__fn_dyn1) );
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
	}
}
