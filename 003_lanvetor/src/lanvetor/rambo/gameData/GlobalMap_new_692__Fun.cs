/*
 * Runtime function object that turns one argument into a GlobalMapCell. __hx_invoke1_o chooses
 * between the double and object slots, and Delegate creates the cell through ChildClassFactory by
 * type name.
 */
using System;
namespace lanvetor.rambo.gameData {
	public class GlobalMap_new_692__Fun : haxe.lang.Function {
		
		
		public GlobalMap_new_692__Fun() : base(1, 0) {
			{
			}
			
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object v = default(object);
			// An undefined object slot means the caller passed the value as a double, which is
			// boxed before being handed on.
			if (__fn_dyn1 == haxe.lang.Runtime.undefined) {
				v = ((object) (__fn_float1) );
			}
			else {
				v = ((object) (__fn_dyn1) );
			}
			
			return this.Delegate(((object) (v) ));
		}
		
		
		public GlobalMapCell Delegate(object v) {
			return ((GlobalMapCell) (((GlobalMapCell) (ChildClassFactory.create<object>("lanvetor.rambo.gameData.GlobalMapCell", v))) ));
		}
		
		
		public static GlobalMap_new_692__Fun __hx_current = null;
		
	}
}
