/*
 * Holds one item on a map as built from a server object. itemId, defId, level, coords and state
 * are always read; slotId and damageState are read only when present, so an absent damageState
 * stays null. coords, state and damageState are nested views that also take dispatches, so
 * Dispatch either writes a leaf field or routes the rest of the path into one of them. Writes made
 * here raise the matching Changed event, while changes routed into a nested view raise only that
 * view's events. Unknown keys are pushed back and false is returned.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// One item of a map; the views of special items derive from it.
	/// </summary>
	public class MapItem : global::elravan.clientapi.IDispatcher {
		public MapItem(object value) {
			this._itemId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "itemId", 151629774, true));
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			// toView builds the view through the given factory; state and damageState below follow
			// the same pattern with their own types.
			this._coords = global::lanvetor.ViewTools.toView<lanvetor.rambo.vector.Vector>(global::haxe.lang.Runtime.getField(value, "coords", 1216652318, true), o => new lanvetor.rambo.vector.Vector(o));
			this._state = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.MapItemState>(global::haxe.lang.Runtime.getField(value, "state", 67859985, true), o => new global::lanvetor.rambo.gameData.MapItemState(o));
			if (global::haxe.root.Reflect.hasField(value, "slotId")) {
				// slotId stays null when the key is absent.
				this._slotId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "slotId", 1946687865, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "damageState")) {
				this._damageState = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.MapItemDamageState>(global::haxe.lang.Runtime.getField(value, "damageState", 1684497186, true), o => new global::lanvetor.rambo.gameData.MapItemDamageState(o));
			}
		}
		
		
		protected int _itemId;
		
		public event global::System.Action<int> itemIdChanged;
		
		public int itemId {
			get {
				return this._itemId;
			}
		}
		
		
		protected string _defId;
		
		public event global::System.Action<string> defIdChanged;
		
		public string defId {
			get {
				return this._defId;
			}
		}
		
		
		protected int _level;
		
		public event global::System.Action<int> levelChanged;
		
		public int level {
			get {
				return this._level;
			}
		}
		
		
		protected lanvetor.rambo.vector.Vector _coords;
		
		public event global::System.Action<lanvetor.rambo.vector.Vector> coordsChanged;
		
		public lanvetor.rambo.vector.Vector coords {
			get {
				return this._coords;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.MapItemState _state;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.MapItemState> stateChanged;
		
		public global::lanvetor.rambo.gameData.MapItemState state {
			get {
				return this._state;
			}
		}
		
		
		protected string _slotId;
		
		public event global::System.Action<string> slotIdChanged;
		
		public string slotId {
			get {
				return this._slotId;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.MapItemDamageState _damageState;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.MapItemDamageState> damageStateChanged;
		
		public global::lanvetor.rambo.gameData.MapItemDamageState damageState {
			get {
				return this._damageState;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			// final is true when the popped key was the last on the stack.
			bool final = path.Count == 0;
			switch (key) {
				case "itemId": {
					if (final) {
						// A null value resets itemId to 0, and itemIdChanged fires even when the
						// value did not change.
						this._itemId = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.itemIdChanged != null) {
							this.itemIdChanged(this._itemId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: itemId");
					}
					return true;
				}
				
				case "defId": {
					if (final) {
						// defId stores whatever toString returns, with no null default.
						this._defId = global::haxe.lang.Runtime.toString(value);
						if (this.defIdChanged != null) {
							this.defIdChanged(this._defId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
					return true;
				}
				
				case "level": {
					if (final) {
						// level follows the itemId rule: null becomes 0 and the event always
						// fires.
						this._level = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.levelChanged != null) {
							this.levelChanged(this._level);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: level");
					}
					return true;
				}
				
				case "coords": {
					if (final) {
						// A final coords path creates a new Vector and raises coordsChanged with
						// it. A longer path is dispatched into the current Vector without raising
						// coordsChanged here.
						this._coords = global::lanvetor.ViewTools.toView<lanvetor.rambo.vector.Vector>(value, o => new lanvetor.rambo.vector.Vector(o));
						if (this.coordsChanged != null) {
							this.coordsChanged(this._coords);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._coords)).Dispatch(path, value);
					}
					return true;
				}
				
				case "state": {
					if (final) {
						// For example, the path state then stateId pops state with one key left.
						// MapItemState.Dispatch then writes stateId and raises stateIdChanged,
						// while stateChanged stays silent.
						this._state = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.MapItemState>(value, o => new global::lanvetor.rambo.gameData.MapItemState(o));
						if (this.stateChanged != null) {
							this.stateChanged(this._state);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._state)).Dispatch(path, value);
					}
					return true;
				}
				
				case "slotId": {
					if (final) {
						// slotId is replaced as text, and slotIdChanged fires.
						this._slotId = global::haxe.lang.Runtime.toString(value);
						if (this.slotIdChanged != null) {
							this.slotIdChanged(this._slotId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: slotId");
					}
					return true;
				}
				
				case "damageState": {
					if (final) {
						// A final path replaces damageState and raises damageStateChanged. A
						// longer path goes into the current MapItemDamageState.
						this._damageState = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.MapItemDamageState>(value, o => new global::lanvetor.rambo.gameData.MapItemDamageState(o));
						if (this.damageStateChanged != null) {
							this.damageStateChanged(this._damageState);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._damageState)).Dispatch(path, value);
					}
					return true;
				}
				
				default: {
					// The key is restored so the caller gets back the stack it passed in.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
