/*
 * Keeps one integer, lastCommandId. It is read from a loosely typed object when present and is
 * updated afterward by Dispatch, which raises lastCommandIdChanged on each change.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Per-player bookkeeping: the id of the last command run.
	/// </summary>
	public class PlayerOptions : global::elravan.clientapi.IDispatcher {
		public PlayerOptions(object value) {
			if (global::haxe.root.Reflect.hasField(value, "lastCommandId")) {
				this._lastCommandId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "lastCommandId", 1256043728, true));
			}
		}
		
		
		protected int _lastCommandId;
		
		public event global::System.Action<int> lastCommandIdChanged;
		
		public int lastCommandId {
			get {
				return this._lastCommandId;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "lastCommandId": {
					if (final) {
						// A null value sets 0. A path that goes past lastCommandId throws, and an
						// unknown field name is pushed back and reported with false.
						this._lastCommandId = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.lastCommandIdChanged != null) {
							this.lastCommandIdChanged(this._lastCommandId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: lastCommandId");
					}
					return true;
				}
				
				default: {
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
