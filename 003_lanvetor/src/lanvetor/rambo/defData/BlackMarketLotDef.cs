using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// A lot of the black market: what it gives, its price and how many are offered.
	/// </summary>
	public class BlackMarketLotDef {
		public BlackMarketLotDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "id")) {
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "resources")) {
				this._resources = global::haxe.lang.Runtime.getField(value, "resources", 967890917, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "cost")) {
				this._cost = global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "resourcesCost")) {
				this._resourcesCost = global::haxe.lang.Runtime.getField(value, "resourcesCost", 2143885522, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "reputationCost")) {
				this._reputationCost = global::haxe.lang.Runtime.getField(value, "reputationCost", 1278667558, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "count")) {
				this._count = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true));
			}
		}
		
		
		protected string _id;
		
		public string id {
			get {
				return this._id;
			}
		}
		
		
		protected object _resources;
		
		public object resources {
			get {
				return this._resources;
			}
		}
		
		
		protected object _cost;
		
		public object cost {
			get {
				return this._cost;
			}
		}
		
		
		protected object _resourcesCost;
		
		public object resourcesCost {
			get {
				return this._resourcesCost;
			}
		}
		
		
		protected object _reputationCost;
		
		public object reputationCost {
			get {
				return this._reputationCost;
			}
		}
		
		
		protected int _count;
		
		public int count {
			get {
				return this._count;
			}
		}
		
		
	}
}
