/*
 * Builds a read-only black market lot from a dynamic object, copying each field only when
 * Reflect.hasField finds it, so absent fields keep their defaults. The id becomes a
 * BlackMarketLotDef_id view, while resources and cost are kept raw. toCounts flattens the two
 * price fields into name-to-amount dictionaries. After construction nothing changes; the getters
 * return what the constructor stored.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// A lot of the black market: what it gives, its price and how many are offered.
	/// </summary>
	public class BlackMarketLotDef {
		public BlackMarketLotDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "id")) {
				this._id = new global::lanvetor.rambo.defData.BlackMarketLotDef_id(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "resources")) {
				this._resources = global::haxe.lang.Runtime.getField(value, "resources", 967890917, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "cost")) {
				this._cost = global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "resourcesCost")) {
				// Both price fields go through toCounts, so each ends up as a new Dictionary owned
				// by this lot, filled with int amounts rather than references into the source
				// object.
				this._resourcesCost = toCounts(global::haxe.lang.Runtime.getField(value, "resourcesCost", 2143885522, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "reputationCost")) {
				this._reputationCost = toCounts(global::haxe.lang.Runtime.getField(value, "reputationCost", 1278667558, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "count")) {
				// An absent count leaves 0, which callers cannot tell apart from an explicit zero.
				this._count = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true));
			}
		}
		
		
		protected global::lanvetor.rambo.defData.BlackMarketLotDef_id _id;
		
		public global::lanvetor.rambo.defData.BlackMarketLotDef_id id {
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
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _resourcesCost;
		
		public global::System.Collections.Generic.Dictionary<string, int> resourcesCost {
			get {
				return this._resourcesCost;
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _reputationCost;
		
		public global::System.Collections.Generic.Dictionary<string, int> reputationCost {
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
		
		
		/// <summary>
		/// Reads a resource or reputation price object into amounts by name.
		/// </summary>
		protected static global::System.Collections.Generic.Dictionary<string, int> toCounts(object value) {
			// Every field of the price object becomes one entry, its value converted with
			// Runtime.toInt; for example { a: 3, b: 10 } gives a→3 and b→10, and an object with no
			// fields gives an empty dictionary.
			global::System.Collections.Generic.Dictionary<string, int> counts = new global::System.Collections.Generic.Dictionary<string, int>();
			global::haxe.root.Array keys = global::haxe.root.Reflect.fields(value);
			int index = 0;
			while (index < keys.length) {
				string key = global::haxe.lang.Runtime.toString(keys.__get(index));
				index++;
				// Add throws ArgumentException on a repeated key; the keys come from the field
				// names of a single object.
				counts.Add(key, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(value, key)));
			}
			return counts;
		}
		
		
	}
}
