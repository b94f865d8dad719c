/*
 * Describes the hero of a battle-report squad: its definition id, its level, a fusion counter and
 * an optional dead position held as a Vector view. The constructor reads whichever fields are
 * present. Dispatch replaces one field, or sends a deeper path into the Vector. Change events fire
 * after whole-field replacements only.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// The hero of a squad in a battle report: its definition, level and fusion, and where it fell (null while it lives).
	/// </summary>
	public class SquadReport_hero : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// All four fields are optional. A missing dead field leaves _dead null, while missing
		/// numbers stay 0.
		/// </summary>
		public SquadReport_hero(object value) {
			if (global::haxe.root.Reflect.hasField(value, "defId")) {
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "level")) {
				this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "fusionCounter")) {
				this._fusionCounter = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "fusionCounter", 245947224, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "dead")) {
				// The position is wrapped by ViewTools.toView with a factory that builds a Vector
				// from the raw object.
				this._dead = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.vector.Vector>(global::haxe.lang.Runtime.getField(value, "dead", 1114001060, true), o => new global::lanvetor.rambo.vector.Vector(o));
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
		
		
		protected int _fusionCounter;
		
		public event global::System.Action<int> fusionCounterChanged;
		
		public int fusionCounter {
			get {
				return this._fusionCounter;
			}
		}
		
		
		protected global::lanvetor.rambo.vector.Vector _dead;
		
		public event global::System.Action<global::lanvetor.rambo.vector.Vector> deadChanged;
		
		public global::lanvetor.rambo.vector.Vector dead {
			get {
				return this._dead;
			}
		}
		
		
		/// <summary>
		/// Pops the field name, and final tells whether the path ends there. Only "dead" accepts a
		/// deeper path, and the other fields throw on one.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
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
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
					return true;
				}
				
				case "level": {
					if (final) {
						// A null level becomes 0, and fusionCounter below follows the same rule.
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
				
				case "fusionCounter": {
					if (final) {
						this._fusionCounter = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.fusionCounterChanged != null) {
							this.fusionCounterChanged(this._fusionCounter);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: fusionCounter");
					}
					return true;
				}
				
				// A final path swaps in a new Vector view and fires deadChanged. A deeper path,
				// such as one of the position's own fields, goes to the existing Vector through
				// IDispatcher without raising deadChanged, and true is returned either way.
				case "dead": {
					if (final) {
						this._dead = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.vector.Vector>(value, o => new global::lanvetor.rambo.vector.Vector(o));
						if (this.deadChanged != null) {
							this.deadChanged(this._dead);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._dead)).Dispatch(path, value);
					}
					return true;
				}
				
				default: {
					// An unknown key is restored and false is returned, so the path can be tried
					// on another object.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
