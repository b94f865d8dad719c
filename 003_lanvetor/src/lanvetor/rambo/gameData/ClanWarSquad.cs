/*
 * Extends Squad with two optional flags, deployed and unused. They are read from the raw object at
 * construction and replaced later through Dispatch, which raises the matching Changed event after
 * each set. Dispatch lets the base class try the path first, so only names it rejects reach the
 * switch here. An unknown name is pushed back, which leaves the caller's stack as it was.
 */
using System;
using System.Collections.Generic;
using elravan.clientapi;

namespace lanvetor.rambo.gameData {
	public class ClanWarSquad : Squad, IDispatcher {
		public    ClanWarSquad(object value) : base(value) {
			// Each flag is read only if the raw object has that field, so a missing field leaves
			// the nullable at null rather than false.
			if (haxe.root.Reflect.hasField(value, "deployed")) {
				this._deployed = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "deployed", 10901062, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "unused")) {
				this._unused = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "unused", 1803720982, true));
			}
			
		}
		
		
		/// <summary>
		/// Because these events are declared with new, they hide the inherited members of the same
		/// name. A handler attached through a Squad-typed reference subscribes to the base member
		/// instead of these.
		/// </summary>
		public new   event global::System.Action<global::System.Nullable<global::System.Boolean>> unusedChanged;
		
		public new   event global::System.Action<global::System.Nullable<global::System.Boolean>> deployedChanged;
		
		public new    global::System.Nullable<global::System.Boolean> unused {
			get {
				return this._get_unused();
			}
		}
		
		
		public new    global::System.Nullable<global::System.Boolean> deployed {
			get {
				return this._get_deployed();
			}
		}
		
		
		protected   global::System.Nullable<global::System.Boolean> _get_deployed() {
			return this._deployed;
		}
		
		
		protected   global::System.Nullable<global::System.Boolean> _get_unused() {
			return this._unused;
		}
		
		
		/// <summary>
		/// Returns true when the base or this class applied the change. Returns false with the
		/// popped name restored.
		/// </summary>
		public override   bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			if (base.Dispatch(path, value)) {
				return true;
			}
			
			string current = path.Pop();
			// nested is true when names remain under the popped one; both flags are leaves, so any
			// deeper path throws.
			bool nested = path.Count > 0;
			switch (current) {
				case "deployed":
				{
					if (! nested) {
						// A null value resets the flag to null; any other value goes through
						// Runtime.toBool, and handlers then receive the stored result.
						this._deployed = ((value == null) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value))) );
						if (this.deployedChanged != null) {
							this.deployedChanged(this._deployed);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: deployed");
					}
					
					break;
				}
				
				
				case "unused":
				{
					if (! nested) {
						this._unused = ((value == null) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value))) );
						if (this.unusedChanged != null) {
							this.unusedChanged(this._unused);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: unused");
					}
					
					break;
				}
				
				
				default:
				{
					// Restore the popped name so the stack is unchanged when nothing matched.
					path.Push(current);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		protected   global::System.Nullable<bool> _deployed;
		
		protected   global::System.Nullable<bool> _unused;
		
		private static global::System.Collections.Generic.Dictionary<string, int> fields;
	}
}
