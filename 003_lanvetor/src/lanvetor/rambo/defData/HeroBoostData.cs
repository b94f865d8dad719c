/*
 * Holds a hero's boost level and fusion counter as nullable ints and applies later changes through
 * Dispatch. The constructor sets each value only if it is present. Dispatch then replaces one
 * value by path and raises the matching Changed event, so listeners see each update made after
 * construction.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// A hero's boost: its level and fusion counter, each optional.
	/// </summary>
	public class HeroBoostData : global::elravan.clientapi.IDispatcher {
		public HeroBoostData(object value) {
			if (global::haxe.root.Reflect.hasField(value, "level")) {
				this._level = ((global::System.Nullable<int>) (int) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true)) );
			}
			if (global::haxe.root.Reflect.hasField(value, "fusionCounter")) {
				this._fusionCounter = ((global::System.Nullable<int>) (int) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "fusionCounter", 245947224, true)) );
			}
		}
		
		
		protected global::System.Nullable<int> _level;
		
		public event global::System.Action<global::System.Nullable<int>> levelChanged;
		
		public global::System.Nullable<int> level {
			get {
				return this._level;
			}
		}
		
		
		protected global::System.Nullable<int> _fusionCounter;
		
		public event global::System.Action<global::System.Nullable<int>> fusionCounterChanged;
		
		public global::System.Nullable<int> fusionCounter {
			get {
				return this._fusionCounter;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// The top of the stack names the field; for example, a path holding only "level" with
			// value 5 sets level to 5, raises levelChanged(5) and returns true.
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "level": {
					if (final) {
						// A null value clears the level to null rather than converting it to 0.
						this._level = ( value == null ? default(global::System.Nullable<int>) : ((global::System.Nullable<int>) (int) global::haxe.lang.Runtime.toInt(value)) );
						if (this.levelChanged != null) {
							this.levelChanged(this._level);
						}
					}
					else {
						// A path that goes on past this scalar field cannot be applied, so it
						// throws instead of being ignored.
						throw new global::System.Exception("Invalid change dispatch: level");
					}
					return true;
				}
				
				case "fusionCounter": {
					if (final) {
						this._fusionCounter = ( value == null ? default(global::System.Nullable<int>) : ((global::System.Nullable<int>) (int) global::haxe.lang.Runtime.toInt(value)) );
						if (this.fusionCounterChanged != null) {
							this.fusionCounterChanged(this._fusionCounter);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: fusionCounter");
					}
					return true;
				}
				
				default: {
					// An unknown key is pushed back so the path is left as it was received, and
					// false tells the caller this object did not handle it.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
