using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// A chest on sale: its prices for one and for a pack, and the pack size.
	/// </summary>
	public class ChestSaleDef {
		public ChestSaleDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "buyCost")) {
				this._buyCost = global::haxe.lang.Runtime.getField(value, "buyCost", 185780403, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "packCost")) {
				this._packCost = global::haxe.lang.Runtime.getField(value, "packCost", 629580230, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "packAmount")) {
				this._packAmount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "packAmount", 396330385, true));
			}
		}
		
		
		protected object _buyCost;
		
		public object buyCost {
			get {
				return this._buyCost;
			}
		}
		
		
		protected object _packCost;
		
		public object packCost {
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
