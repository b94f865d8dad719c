/*
 * Wraps construction of a GlobalMapCell as a one-argument runtime function object. __hx_invoke1_o
 * takes the argument from the double or the object slot, and Delegate asks ChildClassFactory to
 * create the cell by its full type name.
 */
using System;
namespace lanvetor.rambo.gameData {
	public class GlobalMap_Dispatch_692__Fun : haxe.lang.Function {
		
		
		public GlobalMap_Dispatch_692__Fun() : base(1, 0) {
			{
			}
			
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object v = default(object);
			// When the object slot holds Runtime.undefined, the argument came in the double slot,
			// so that double is boxed instead.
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
		
		
		public static GlobalMap_Dispatch_692__Fun __hx_current = null;
		
	}
}
