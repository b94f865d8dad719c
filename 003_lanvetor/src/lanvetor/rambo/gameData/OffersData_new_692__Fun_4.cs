/*
 * Runtime function object that copies an array argument into a new string[] of the same length,
 * converting each element with Runtime.toString.
 */
using System;

namespace lanvetor.rambo.gameData {
	public class OffersData_new_692__Fun_4 : global::haxe.lang.Function {
		public static OffersData_new_692__Fun_4 __hx_current;
		public OffersData_new_692__Fun_4() : base(1, 0) {}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object v1 = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			return this.Delegate(v1);
		}
		
		
		public string[] Delegate(object v1) {
			global::haxe.root.Array _g = ((global::haxe.root.Array) (v1) );
			int _this_length = _g.length;
			string[] _this_arr = new string[_this_length];
			// Walks the indices from last to first. For a length of 2, tmp_1 is 2, so index 1 is
			// written; then tmp_1 is 1, so index 0 is written; then 0 ends the loop. An empty
			// array yields an empty string[].
			while (true) {
				int i1 = 0;
				int tmp_1 = _this_length;
				int tmp = tmp_1 - 1;
				_this_length = tmp;
				i1 = tmp_1;
				if ((i1 <= 0)) {
					break;
				}
				_this_arr[_this_length] = global::haxe.lang.Runtime.toString(_g.__get(_this_length));
			}
			return _this_arr;
		}
		
	}
}
