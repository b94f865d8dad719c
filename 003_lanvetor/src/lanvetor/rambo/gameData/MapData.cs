/*
 * Holds one map's state, read from a loosely typed object, and keeps it current through path-based
 * change messages. The constructor copies each field present in the source object and builds the
 * items and mine-upgrade dictionaries from nested objects, raising no events. Dispatch then takes
 * a stack of keys naming a field: a one-key path replaces that field and raises its changed event,
 * while a longer path under items or mineUpgrades is passed on to that dictionary's own Dispatch.
 * Two small callables alongside parse a string key into an int and return it as a double.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.gameData {
	public class MapData_Dispatch_692__Fun_2 : haxe.lang.Function {
		
		public  MapData_Dispatch_692__Fun_2() : base(1, 1) {
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			 // When the dynamic argument is undefined, the float argument is turned into a string,
			 // so both inputs reach Delegate as text.
			 string k = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1);
			return global::System.Convert.ToDouble(this.Delegate(k));
		}
		
		
		/// <summary>
		/// For "12", Std.parseInt gives 12, and the invoke method above returns 12.0.
		/// </summary>
		public   int Delegate(string k) {
			return haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k));
		}
		public static MapData_Dispatch_692__Fun_2 __hx_current;
	}
}



namespace lanvetor.rambo.gameData {
	public class MapData_new_692__Fun_2 : haxe.lang.Function {
		
		public  MapData_new_692__Fun_2() : base(1, 1) {
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			 // Same input handling as the class above: the float argument is stringified only when
			 // the dynamic one is undefined.
			 string k = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1);
			return global::System.Convert.ToDouble(this.Delegate(k));
		}
		
		
		public   int Delegate(string k) {
			return haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k));
		}
		public static MapData_new_692__Fun_2 __hx_current;
	}
}


namespace lanvetor.rambo.gameData {
	/// <summary>
	/// The map shown: its id and owner, its items (made through ChildClassFactory) and builders.
	/// </summary>
	public class MapData : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// Fields absent from value keep their defaults: null for the strings, mineLevel, builders
		/// and mineUpgrades, and 0 for lastItemId.
		/// </summary>
		public MapData(object value) {
			if (global::haxe.root.Reflect.hasField(value, "id")) {
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "owner")) {
				this._owner = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "owner", 947296307, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "cellId")) {
				this._cellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "cellId", 75664925, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "clanId")) {
				this._clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "clanId", 84724049, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "lastItemId")) {
				// lastItemId is a plain int, so a map without this field reports 0 rather than
				// null.
				this._lastItemId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "lastItemId", 1407488708, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "mineLevel")) {
				this._mineLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "mineLevel", 206537201, true));
			}
			// items is read without a hasField check, so it is built on every construction; string
			// keys are parsed to int ("7" becomes 7), and each value object becomes a MapItem
			// through ChildClassFactory, which is given the type name as a string.
			this._items = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "items", 1108126720, true), (string k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.MapItem>(x, o => global::lanvetor.ChildClassFactory.create<global::lanvetor.rambo.gameData.MapItem>("lanvetor.rambo.gameData.MapItem", o)), default(global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.MapItem, global::lanvetor.rambo.gameData.MapItem>));
			if (global::haxe.root.Reflect.hasField(value, "builders")) {
				// Stored as a nullable int, so a missing field (null) stays distinct from a count
				// of 0.
				this._builders = ((global::System.Nullable<int>) (int) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "builders", 1405410552, true)) );
			}
			if (global::haxe.root.Reflect.hasField(value, "mineUpgrades")) {
				// Keys are kept as strings unchanged, and each value is wrapped directly in a
				// MineUpgrades with no factory step.
				this._mineUpgrades = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "mineUpgrades", 1962387978, true), (string k) => k, (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.MineUpgrades>(x, o => new global::lanvetor.rambo.gameData.MineUpgrades(o)), default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MineUpgrades, global::lanvetor.rambo.gameData.MineUpgrades>));
			}
		}
		
		
		/// <summary>
		/// Within this class the protected backing fields are written only by the constructor and
		/// Dispatch, and the public properties have no setters, so outside code changes state only
		/// by dispatching.
		/// </summary>
		protected string _id;
		
		/// <summary>
		/// Each changed event fires only from Dispatch, after its field has been updated, with the
		/// new value as the argument; it is skipped when no handler is attached.
		/// </summary>
		public event global::System.Action<string> idChanged;
		
		public string id {
			get {
				return this._id;
			}
		}
		
		
		protected string _owner;
		
		public event global::System.Action<string> ownerChanged;
		
		public string owner {
			get {
				return this._owner;
			}
		}
		
		
		protected string _cellId;
		
		public event global::System.Action<string> cellIdChanged;
		
		public string cellId {
			get {
				return this._cellId;
			}
		}
		
		
		protected string _clanId;
		
		public event global::System.Action<string> clanIdChanged;
		
		public string clanId {
			get {
				return this._clanId;
			}
		}
		
		
		protected int? _mineLevel;
		
		public event global::System.Action<int?> mineLevelChanged;
		
		/// <summary>
		/// The level of the mine this map is, null on other maps.
		/// </summary>
		public int? mineLevel {
			get {
				return this._mineLevel;
			}
		}
		
		
		protected int _lastItemId;
		
		public event global::System.Action<int> lastItemIdChanged;
		
		public int lastItemId {
			get {
				return this._lastItemId;
			}
		}
		
		
		/// <summary>
		/// A one-key items path replaces this whole dictionary, so a handler still holding the old
		/// instance will not see later nested changes, which are forwarded to the current one.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.MapItem, global::lanvetor.rambo.gameData.MapItem> _items;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.MapItem, global::lanvetor.rambo.gameData.MapItem>> itemsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.MapItem, global::lanvetor.rambo.gameData.MapItem> items {
			get {
				return this._items;
			}
		}
		
		
		protected global::System.Nullable<int> _builders;
		
		public event global::System.Action<global::System.Nullable<int>> buildersChanged;
		
		public global::System.Nullable<int> builders {
			get {
				return this._builders;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MineUpgrades, global::lanvetor.rambo.gameData.MineUpgrades> _mineUpgrades;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MineUpgrades, global::lanvetor.rambo.gameData.MineUpgrades>> mineUpgradesChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MineUpgrades, global::lanvetor.rambo.gameData.MineUpgrades> mineUpgrades {
			get {
				return this._mineUpgrades;
			}
		}
		
		
		/// <summary>
		/// Returns true when the top key names one of this map's fields and false otherwise; a
		/// scalar field reached with keys still left below it throws instead of returning.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// Popping first lets the number of remaining keys decide whether this key is the last
			// step. For a stack with "items" on top of "7", popping "items" leaves one key, so
			// final is false and the change is forwarded.
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "id": {
					if (final) {
						this._id = global::haxe.lang.Runtime.toString(value);
						if (this.idChanged != null) {
							this.idChanged(this._id);
						}
					}
					else {
						// Scalar fields have no children, so any deeper path is rejected with an
						// exception naming the field.
						throw new global::System.Exception("Invalid change dispatch: id");
					}
					return true;
				}
				
				case "owner": {
					if (final) {
						this._owner = global::haxe.lang.Runtime.toString(value);
						if (this.ownerChanged != null) {
							this.ownerChanged(this._owner);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: owner");
					}
					return true;
				}
				
				case "cellId": {
					if (final) {
						this._cellId = global::haxe.lang.Runtime.toString(value);
						if (this.cellIdChanged != null) {
							this.cellIdChanged(this._cellId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: cellId");
					}
					return true;
				}
				
				case "clanId": {
					if (final) {
						this._clanId = global::haxe.lang.Runtime.toString(value);
						if (this.clanIdChanged != null) {
							this.clanIdChanged(this._clanId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: clanId");
					}
					return true;
				}
				
				case "mineLevel": {
					if (final) {
						this._mineLevel = global::lanvetor.ViewTools.toNullableInt(value);
						if (this.mineLevelChanged != null) {
							this.mineLevelChanged(this._mineLevel);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: mineLevel");
					}
					return true;
				}
				
				case "lastItemId": {
					if (final) {
						// A null value resets lastItemId to 0 instead of being passed to the int
						// conversion.
						this._lastItemId = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.lastItemIdChanged != null) {
							this.lastItemIdChanged(this._lastItemId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: lastItemId");
					}
					return true;
				}
				
				case "items": {
					if (final) {
						// Rebuilds the dictionary with the same key parsing and item factory as
						// the constructor, so the two places must be kept in step when either
						// changes.
						this._items = global::lanvetor.ViewTools.toDict(value, (string k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.MapItem>(x, o => global::lanvetor.ChildClassFactory.create<global::lanvetor.rambo.gameData.MapItem>("lanvetor.rambo.gameData.MapItem", o)), default(global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.MapItem, global::lanvetor.rambo.gameData.MapItem>));
						if (this.itemsChanged != null) {
							this.itemsChanged(this._items);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._items)).Dispatch(path, value);
					}
					// The forwarded call's result is not checked: true is returned whether or not
					// the dictionary accepted the rest of the path, and itemsChanged does not fire
					// for nested changes.
					return true;
				}
				
				case "builders": {
					if (final) {
						// A null value clears builders back to null, unlike lastItemId, which
						// falls back to 0.
						this._builders = ( value == null ? default(global::System.Nullable<int>) : ((global::System.Nullable<int>) (int) global::haxe.lang.Runtime.toInt(value)) );
						if (this.buildersChanged != null) {
							this.buildersChanged(this._builders);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: builders");
					}
					return true;
				}
				
				case "mineUpgrades": {
					if (final) {
						// Mirrors the constructor's conversion: string keys kept as they are, and
						// each value wrapped in a new MineUpgrades.
						this._mineUpgrades = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.MineUpgrades>(x, o => new global::lanvetor.rambo.gameData.MineUpgrades(o)), default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MineUpgrades, global::lanvetor.rambo.gameData.MineUpgrades>));
						if (this.mineUpgradesChanged != null) {
							this.mineUpgradesChanged(this._mineUpgrades);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._mineUpgrades)).Dispatch(path, value);
					}
					// As with items, the nested result is ignored and mineUpgradesChanged fires
					// only when the whole dictionary is replaced.
					return true;
				}
				
				default: {
					// Pushing the popped key back leaves the stack as the caller passed it, so
					// after a false result the same path can be offered to another dispatcher.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
