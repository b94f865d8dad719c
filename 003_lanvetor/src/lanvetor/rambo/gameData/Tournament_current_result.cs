/*
 * Holds an ended tournament's outcome: the player's position, the total count and an optional
 * chest id. Dispatch replaces one field at a time and then fires the field's event.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// The player's place in an ended tournament out of the total, and the chest it won if any.
	/// </summary>
	public class Tournament_current_result : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// position and total are always read. chestId is read only when present and stays null
		/// when no chest was won.
		/// </summary>
		public Tournament_current_result(object value) {
			this._position = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "position", 1257939113, true));
			this._total = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "total", 338842564, true));
			if (global::haxe.root.Reflect.hasField(value, "chestId")) {
				this._chestId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "chestId", 499046652, true));
			}
		}
		
		
		protected int _position;
		
		public event global::System.Action<int> positionChanged;
		
		public int position {
			get {
				return this._position;
			}
		}
		
		
		protected int _total;
		
		public event global::System.Action<int> totalChanged;
		
		public int total {
			get {
				return this._total;
			}
		}
		
		
		protected string _chestId;
		
		public event global::System.Action<string> chestIdChanged;
		
		public string chestId {
			get {
				return this._chestId;
			}
		}
		
		
		/// <summary>
		/// Every field here is a scalar, so any path that goes deeper than its key throws.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "position": {
					if (final) {
						// A null position becomes 0, and total follows the same rule.
						this._position = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.positionChanged != null) {
							this.positionChanged(this._position);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: position");
					}
					return true;
				}
				
				case "total": {
					if (final) {
						this._total = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.totalChanged != null) {
							this.totalChanged(this._total);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: total");
					}
					return true;
				}
				
				case "chestId": {
					if (final) {
						// The chest id is stored through toString. No null-to-default rule is
						// applied here.
						this._chestId = global::haxe.lang.Runtime.toString(value);
						if (this.chestIdChanged != null) {
							this.chestIdChanged(this._chestId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: chestId");
					}
					return true;
				}
				
				default: {
					// Unknown keys are put back and reported with false.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
