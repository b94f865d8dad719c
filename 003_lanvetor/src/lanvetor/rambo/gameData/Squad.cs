/*
 * Holds a read-only view of a squad record: it is built from a dynamic object and then kept
 * current through Dispatch. The constructor copies only the fields the object actually has, so any
 * absent field stays null. Dispatch takes a change path as a stack whose top is the next key. A
 * complete path replaces a field and raises its event, while a longer path under units is passed
 * on to the SquadUnits view.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// A squad of the player: its hero and its units.
	/// </summary>
	public class Squad : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// No change events are raised here; they fire only from Dispatch.
		/// </summary>
		public Squad(object value) {
			if (global::haxe.root.Reflect.hasField(value, "defId")) {
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "heroId")) {
				this._heroId = global::lanvetor.ViewTools.toNullableInt(global::haxe.lang.Runtime.getField(value, "heroId", 138734197, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "units")) {
				this._units = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.SquadUnits>(global::haxe.lang.Runtime.getField(value, "units", 652700015, true), o => new global::lanvetor.rambo.gameData.SquadUnits(o));
			}
		}
		
		
		protected string _defId;
		
		public event global::System.Action<string> defIdChanged;
		
		public string defId {
			get {
				return this._defId;
			}
		}
		
		
		protected global::System.Nullable<int> _heroId;
		
		public event global::System.Action<global::System.Nullable<int>> heroIdChanged;
		
		public global::System.Nullable<int> heroId {
			get {
				return this._heroId;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.SquadUnits _units;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.SquadUnits> unitsChanged;
		
		public global::lanvetor.rambo.gameData.SquadUnits units {
			get {
				return this._units;
			}
		}
		
		
		/// <summary>
		/// Returns false when the first key is not one of this type's fields, with the stack left
		/// as it was passed in; known keys return true.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			// final means the popped key was the last one, so the value is meant for this field
			// itself.
			bool final = path.Count == 0;
			switch (key) {
				case "defId": {
					if (final) {
						this._defId = global::haxe.lang.Runtime.toString(value);
						if (this.defIdChanged != null) {
							this.defIdChanged(this._defId);
						}
					}
					else {
						// defId holds a plain string, so a deeper path cannot be applied to it.
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
					return true;
				}
				
				case "heroId": {
					if (final) {
						this._heroId = global::lanvetor.ViewTools.toNullableInt(value);
						if (this.heroIdChanged != null) {
							this.heroIdChanged(this._heroId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: heroId");
					}
					return true;
				}
				
				case "units": {
					// A deeper path, such as units followed by one more key, goes to _units with
					// the rest of the stack; unitsChanged is not raised then, and the inner result
					// is ignored.
					if (final) {
						this._units = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.SquadUnits>(value, o => new global::lanvetor.rambo.gameData.SquadUnits(o));
						if (this.unitsChanged != null) {
							this.unitsChanged(this._units);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._units)).Dispatch(path, value);
					}
					return true;
				}
				
				default: {
					// Pushing the key back restores the stack for the caller.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
