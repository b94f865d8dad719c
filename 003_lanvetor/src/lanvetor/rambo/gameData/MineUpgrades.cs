using System;

namespace lanvetor.rambo.gameData
{
	public class MineUpgrades_Dispatch_692__Fun_1 : haxe.lang.Function
{
	public  MineUpgrades_Dispatch_692__Fun_1() : base(1, 1) {
	}
	
	
	/// <summary>
	/// An undefined object slot marks a float-slot call; boxing the double lets one conversion path
	/// handle both number and object input.
	/// </summary>
	public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		object a = (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		// The whole-number result is returned as a double because that is this invoke path's
		// return type.
		return ((double) (this.Delegate(a)) );
	}
	
	
	public  int Delegate(object v) {
		return haxe.lang.Runtime.toInt(v);
	}
	
	public static MineUpgrades_Dispatch_692__Fun_1 __hx_current;
}

}


namespace lanvetor.rambo.gameData
{
	public class MineUpgrades_Dispatch_692__Fun : haxe.lang.Function
{
	public  MineUpgrades_Dispatch_692__Fun() : base(1, 1) {
	}
	
	
	/// <summary>
	/// Same slot selection as above: the object slot wins unless it holds undefined.
	/// </summary>
	public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		object a = (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		return ((double) (this.Delegate(a)) );
	}
	
	
	public  int Delegate(object v1) {
		return haxe.lang.Runtime.toInt(v1);
	}
	
	public static MineUpgrades_Dispatch_692__Fun __hx_current;
}

}


namespace lanvetor.rambo.gameData
{
	public class MineUpgrades_new_692__Fun_1 : haxe.lang.Function
{
	public  MineUpgrades_new_692__Fun_1() : base(1, 1) {
	}
	
	
	/// <summary>
	/// Either slot yields one whole number, which is then widened to double.
	/// </summary>
	public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		object a = (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		return ((double) (this.Delegate(a)) );
	}
	
	
	public  int Delegate(object v) {
		return haxe.lang.Runtime.toInt(v);
	}
	
	public static MineUpgrades_new_692__Fun_1 __hx_current;
}

}


namespace lanvetor.rambo.gameData
{
	public class MineUpgrades_new_692__Fun : haxe.lang.Function
{
	public  MineUpgrades_new_692__Fun() : base(1, 1) {
	}
	
	
	public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		object a = (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		return ((double) (this.Delegate(a)) );
	}
	
	
	public  int Delegate(object v1) {
		return haxe.lang.Runtime.toInt(v1);
	}
	
	public static MineUpgrades_new_692__Fun __hx_current;
}

}


namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Upgrades of a mine's defence: the items added by them.
	/// </summary>
	public class MineUpgrades : global::elravan.clientapi.IDispatcher {
		public MineUpgrades(object value) {
			if (global::haxe.root.Reflect.hasField(value, "newItems")) {
				this._newItems = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "newItems", 1700196224, true), (string k) => k, (object x) => x, default(global::elravan.clientapi.DispatchingDictionary<string, object, object>));
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, object, object> _newItems;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, object, object>> newItemsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, object, object> newItems {
			get {
				return this._newItems;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "newItems": {
					if (final) {
						this._newItems = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => x, default(global::elravan.clientapi.DispatchingDictionary<string, object, object>));
						if (this.newItemsChanged != null) {
							this.newItemsChanged(this._newItems);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._newItems)).Dispatch(path, value);
					}
					return true;
				}
				
				default: {
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
