/*
 * Holds an auto-refresh time, a refresh number and an items map with string keys and int values.
 * These are built from a dynamic object and then updated through Dispatch. Dispatch reads a stack
 * of field names: a scalar field is replaced only when its name is the last one, while items is
 * either replaced whole or given the rest of the path to apply itself. Each replacement raises
 * that field's Changed event, but a change applied inside the map does not raise itemsChanged.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData
{
	public class BlackMarketState : global::elravan.clientapi.IDispatcher {
		
		public BlackMarketState(object value) {
			unchecked {
				this._autoRefreshTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(value, "autoRefreshTime", 798162009, true));
				// Both delegate objects are created once and kept in their static __hx_current
				// slots, so later instances reuse them. The Func<string, string> returns each
				// string unchanged.
				this._items = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>((global::lanvetor.rambo.gameData.BlackMarketState_new_692__Fun_0.__hx_current ?? (global::lanvetor.rambo.gameData.BlackMarketState_new_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.BlackMarketState_new_692__Fun_0())).Delegate), new global::System.Func<object, int>((global::lanvetor.rambo.gameData.BlackMarketState_new_692__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.BlackMarketState_new_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.BlackMarketState_new_692__Fun())).Delegate), global::haxe.lang.Runtime.getField(value, "items", 1108126720, true));
				this._refreshNumber = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(value, "refreshNumber", 531966724, true));
			}
		}
		
		
		public event global::System.Action<int> refreshNumberChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> itemsChanged;
		
		public event global::System.Action<double> autoRefreshTimeChanged;
		
		public int refreshNumber {
			get {
				return this._get_refreshNumber();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> items {
			get {
				return this._get_items();
			}
		}
		
		
		public double autoRefreshTime {
			get {
				return this._get_autoRefreshTime();
			}
		}
		
		
		protected double _autoRefreshTime;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _items;
		
		protected int _refreshNumber;
		
		protected double _get_autoRefreshTime() {
			return this._autoRefreshTime;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _get_items() {
			return this._items;
		}
		
		
		protected int _get_refreshNumber() {
			return this._refreshNumber;
		}
		
		
		/// <summary>
		/// Example: with "items" on top of the stack and a key k beneath it, hasSubPath is true, so
		/// items.Dispatch receives the stack with k on top. Calling this with an empty stack throws
		/// from Pop.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			unchecked {
				string key = path.Pop();
				bool hasSubPath = ((int) (path.Count) ) > 0;
				switch (((string) (key) )) {
					case "autoRefreshTime":{
						if ((!hasSubPath)) {
							this._autoRefreshTime = global::haxe.lang.Runtime.toDouble(value);
							if ((this.autoRefreshTimeChanged != null)) {
								this.autoRefreshTimeChanged(this._autoRefreshTime);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: autoRefreshTime");
						}
						break;
					}
					
					
					case "items":{
						if ((!hasSubPath)) {
							// A fresh dictionary replaces the old one, so anyone still holding the
							// earlier items reference keeps the old object; itemsChanged passes
							// the new one.
							this._items = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>((global::lanvetor.rambo.gameData.BlackMarketState_Dispatch_692__Fun_0.__hx_current ?? (global::lanvetor.rambo.gameData.BlackMarketState_Dispatch_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.BlackMarketState_Dispatch_692__Fun_0())).Delegate), new global::System.Func<object, int>((global::lanvetor.rambo.gameData.BlackMarketState_Dispatch_692__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.BlackMarketState_Dispatch_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.BlackMarketState_Dispatch_692__Fun())).Delegate), value);
							if ((this.itemsChanged != null)) {
								this.itemsChanged(this._items);
							}
						}
						 else {
							// The result of items.Dispatch is not checked and itemsChanged is not
							// raised, yet this method still returns true.
							this.items.Dispatch(path, value);
						}
						break;
					}
					
					
					case "refreshNumber":{
						if ((!hasSubPath)) {
							this._refreshNumber = global::haxe.lang.Runtime.toInt(value);
							if ((this.refreshNumberChanged != null)) {
								this.refreshNumberChanged(this._refreshNumber);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: refreshNumber");
						}
						break;
					}
					
					
					default:{
						// Restores the popped name so the caller sees the stack unchanged, then
						// returns false to report that no field here matched.
						path.Push(key);
						return false;
					}
					
				}
				
				return true;
			}
		}
		
	}
}
