/*
 * Keeps a mine's map level on top of the global map cell fields and applies change dispatches to
 * it. The constructor reads mineLevel from the initial object when it is present. Dispatch handles
 * a path whose top segment is mineLevel, stores the new value and raises mineLevelChanged. Every
 * other path goes to the base cell with its key restored. The two function classes wrap the
 * runtime's integer conversion as one-argument callables.
 */
using System;

namespace lanvetor.rambo.gameData
{
	public class MineMapCell_Dispatch_692__Fun : haxe.lang.Function
{
	public  MineMapCell_Dispatch_692__Fun() : base(1, 1) {
	}
	
	
	public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		// When the dynamic argument is the runtime's undefined marker, the value came in the float
		// slot, so that is boxed and used instead.
		object a = (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		return ((double) (this.Delegate(a)) );
	}
	
	
	public  int Delegate(object v) {
		return haxe.lang.Runtime.toInt(v);
	}
	
	public static MineMapCell_Dispatch_692__Fun __hx_current;
}

}


namespace lanvetor.rambo.gameData
{
	public class MineMapCell_new_692__Fun : haxe.lang.Function
{
	public  MineMapCell_new_692__Fun() : base(1, 1) {
	}
	
	
	public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		object a = (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		return ((double) (this.Delegate(a)) );
	}
	
	
	public  int Delegate(object v) {
		return haxe.lang.Runtime.toInt(v);
	}
	
	public static MineMapCell_new_692__Fun __hx_current;
}

}


namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Global map cell of a mine: its base fields and the level of the mine's map.
	/// </summary>
	public class MineMapCell : global::lanvetor.rambo.gameData.GlobalMapCell, global::elravan.clientapi.IDispatcher {
		
		public MineMapCell(object value) : base(value) {
			if (haxe.root.Reflect.hasField(value, "mineLevel")) {
				// Without the field the level stays null rather than zero.
				this._mineLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "mineLevel", 206537201, true));
			}
		}
		
		
		protected int? _mineLevel;
		
		public event System.Action<int?> mineLevelChanged;
		
		public int? mineLevel {
			get {
				return this._mineLevel;
			}
		}
		
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			if (key == "mineLevel") {
				// mineLevel is a leaf, so a longer path such as mineLevel/x cannot address
				// anything and is rejected before any state changes.
				if (path.Count != 0) {
					throw new global::System.Exception("Invalid change dispatch: mineLevel");
				}
				
				// A null value clears the level instead of being converted to 0.
				this._mineLevel = (value == null) ? default(int?) : global::haxe.lang.Runtime.toInt(value);
				if (this.mineLevelChanged != null) {
					this.mineLevelChanged(this._mineLevel);
				}
				
				return true;
			}
			
			// Pushing the popped key back leaves the path as it arrived, so the base class can pop
			// and match it itself.
			path.Push(key);
			return base.Dispatch(path, value);
		}
		
	}
}
