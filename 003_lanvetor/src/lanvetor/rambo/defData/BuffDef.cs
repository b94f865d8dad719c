/*
 * Reads a buff definition from a dynamic object into typed, read-only fields. name, icon, type and
 * duration are read without a presence check. desc, buyCost and cost are copied only when present
 * and otherwise stay null. buyCost is wrapped by ViewTools.toDict in a DispatchingDictionary keyed
 * by the raw field names, with values converted by Runtime.toInt; cost is kept as the raw object.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// A buff: names and art, type, duration and price.
	/// </summary>
	public class BuffDef {
		public BuffDef(object value) {
			this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			if (global::haxe.root.Reflect.hasField(value, "desc")) {
				this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			}
			this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			this._duration = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "duration", 344854356, true));
			if (global::haxe.root.Reflect.hasField(value, "buyCost")) {
				// The identity key function keeps the price names unchanged. The final
				// default(...) argument is null and only lets the compiler infer the dictionary's
				// third type argument.
				this._buyCost = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "buyCost", 185780403, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			if (global::haxe.root.Reflect.hasField(value, "cost")) {
				this._cost = global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true);
			}
		}
		
		
		protected string _name;
		
		public string name {
			get {
				return this._name;
			}
		}
		
		
		protected string _desc;
		
		public string desc {
			get {
				return this._desc;
			}
		}
		
		
		protected string _icon;
		
		public string icon {
			get {
				return this._icon;
			}
		}
		
		
		protected string _type;
		
		public string type {
			get {
				return this._type;
			}
		}
		
		
		protected double _duration;
		
		public double duration {
			get {
				return this._duration;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _buyCost;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> buyCost {
			get {
				return this._buyCost;
			}
		}
		
		
		protected object _cost;
		
		public object cost {
			get {
				return this._cost;
			}
		}
		
		
	}
}
