/*
 * Holds a mine's upgrades as two dictionaries from map item id to level, newItems and
 * upgradedItems, and keeps them current from change dispatches. The constructor builds each
 * dictionary from the initial object through ViewTools.toDict when that field exists. It keeps
 * keys as they are and converts each value with a cached runtime integer converter. Dispatch pops
 * the top path segment. If that was the last segment, the whole dictionary is rebuilt from the
 * value and its change event fires. Otherwise the rest of the path goes to the dictionary itself.
 * Unknown keys are pushed back and reported as not handled.
 */
using System;

namespace lanvetor.rambo.gameData
{
	public class MineUpgrades_Dispatch_692__Fun_1 : haxe.lang.Function
{
	public  MineUpgrades_Dispatch_692__Fun_1() : base(1, 1) {
	}
	
	
	/// <summary>
	/// A value passed as undefined in the dynamic slot is taken from the float slot instead, then
	/// converted to int and widened to double.
	/// </summary>
	public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		object a = (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		return ((double) (this.Delegate(a)) );
	}
	
	
	public  int Delegate(object v) {
		return haxe.lang.Runtime.toInt(v);
	}
	
	/// <summary>
	/// Filled lazily by the first caller that needs a converter; later callers reuse the same
	/// instance.
	/// </summary>
	public static MineUpgrades_Dispatch_692__Fun_1 __hx_current;
}

}


namespace lanvetor.rambo.gameData
{
	public class MineUpgrades_Dispatch_692__Fun : haxe.lang.Function
{
	public  MineUpgrades_Dispatch_692__Fun() : base(1, 1) {
	}
	
	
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
	/// Upgrades of a mine's defence after its capture: map item id to level, for the items the
	/// upgrade added (newItems) and for those whose level it raised (upgradedItems).
	/// </summary>
	public class MineUpgrades : global::elravan.clientapi.IDispatcher {
		public MineUpgrades(object value) {
			if (global::haxe.root.Reflect.hasField(value, "newItems")) {
				// Keys pass through unchanged, and each value goes through the cached converter's
				// Delegate, so a raw 3.0 from the payload is stored as 3.
				this._newItems = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "newItems", 1700196224, true), (string k) => k, new global::System.Func<object, int>((global::lanvetor.rambo.gameData.MineUpgrades_new_692__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.MineUpgrades_new_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.MineUpgrades_new_692__Fun())).Delegate), default(global::elravan.clientapi.DispatchingDictionary<string, int, int?>));
			}
			if (global::haxe.root.Reflect.hasField(value, "upgradedItems")) {
				this._upgradedItems = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "upgradedItems", 493830808, true), (string k) => k, new global::System.Func<object, int>((global::lanvetor.rambo.gameData.MineUpgrades_new_692__Fun_1.__hx_current ?? (global::lanvetor.rambo.gameData.MineUpgrades_new_692__Fun_1.__hx_current = new global::lanvetor.rambo.gameData.MineUpgrades_new_692__Fun_1())).Delegate), default(global::elravan.clientapi.DispatchingDictionary<string, int, int?>));
			}
		}
		
		
		/// <summary>
		/// Stays null when the initial object has no newItems field.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _newItems;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> newItemsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> newItems {
			get {
				return this._newItems;
			}
		}
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _upgradedItems;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> upgradedItemsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> upgradedItems {
			get {
				return this._upgradedItems;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			// True when the path named the field itself, meaning the value is a whole replacement
			// map rather than a change inside it.
			bool final = path.Count == 0;
			switch (key) {
				case "newItems": {
					if (final) {
						// This assigns a new dictionary object, so code holding the previous one
						// keeps the old contents; newItemsChanged is the signal to pick up the
						// replacement.
						this._newItems = global::lanvetor.ViewTools.toDict(value, (string k) => k, new global::System.Func<object, int>((global::lanvetor.rambo.gameData.MineUpgrades_Dispatch_692__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.MineUpgrades_Dispatch_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.MineUpgrades_Dispatch_692__Fun())).Delegate), default(global::elravan.clientapi.DispatchingDictionary<string, int, int?>));
						if (this.newItemsChanged != null) {
							this.newItemsChanged(this._newItems);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._newItems)).Dispatch(path, value);
					}
					// Reports the key as handled whatever the nested dictionary's Dispatch
					// returned.
					return true;
				}
				
				case "upgradedItems": {
					if (final) {
						// Same full replacement as for newItems, using its own cached converter.
						this._upgradedItems = global::lanvetor.ViewTools.toDict(value, (string k) => k, new global::System.Func<object, int>((global::lanvetor.rambo.gameData.MineUpgrades_Dispatch_692__Fun_1.__hx_current ?? (global::lanvetor.rambo.gameData.MineUpgrades_Dispatch_692__Fun_1.__hx_current = new global::lanvetor.rambo.gameData.MineUpgrades_Dispatch_692__Fun_1())).Delegate), default(global::elravan.clientapi.DispatchingDictionary<string, int, int?>));
						if (this.upgradedItemsChanged != null) {
							this.upgradedItemsChanged(this._upgradedItems);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._upgradedItems)).Dispatch(path, value);
					}
					// As with newItems, the nested result is not passed on.
					return true;
				}
				
				default: {
					// The key is restored so a caller trying other dispatchers still sees the full
					// path. Returning false signals that nothing here matched.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
