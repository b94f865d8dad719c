using System;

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
