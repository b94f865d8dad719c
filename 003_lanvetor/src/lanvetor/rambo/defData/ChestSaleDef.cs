/*
 * Holds a chest's sale prices, for one chest and for a pack, each as a DispatchingDictionary built
 * by ViewTools.toDict, along with the pack size as an int. All three fields are optional and
 * copied only when present, so a missing price stays null and a missing pack size reads as 0.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// A chest on sale: its prices for one and for a pack, and the pack size.
	/// </summary>
	public class ChestSaleDef {
		public ChestSaleDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "buyCost")) {
				// Field names of the price object become keys unchanged and each amount is
				// converted with Runtime.toInt. The trailing default(...) is a null used only to
				// infer the dictionary's third type argument.
				this._buyCost = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "buyCost", 185780403, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			if (global::haxe.root.Reflect.hasField(value, "packCost")) {
				this._packCost = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "packCost", 629580230, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			if (global::haxe.root.Reflect.hasField(value, "packAmount")) {
				this._packAmount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "packAmount", 396330385, true));
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _buyCost;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> buyCost {
			get {
				return this._buyCost;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _packCost;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> packCost {
			get {
				return this._packCost;
			}
		}
		
		
		protected int _packAmount;
		
		public int packAmount {
			get {
				return this._packAmount;
			}
		}
		
		
		
	}
}
