/*
 * Holds the optional joinClanSuccess flag of a clan lookup as a Nullable<bool>, set from the
 * payload only when the field is present. Dispatch handles only that key, as a single-segment
 * path, and raises joinClanSuccessChanged with the new value, including null.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using elravan.clientapi;

namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Flags that say why a clan was fetched; joinClanSuccess is null when the payload lacks it.
	/// </summary>
	public class GetClanServiceData_purpose : global::elravan.clientapi.IDispatcher{
		public GetClanServiceData_purpose(object value){
			if (global::haxe.root.Reflect.hasField(value, "joinClanSuccess")){
				this._joinClanSuccess = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "joinClanSuccess", 1441899715, true))) );
			}
			
		}
		
		public event global::System.Action<global::System.Nullable<bool>> joinClanSuccessChanged;
		
		protected global::System.Nullable<bool> _joinClanSuccess;
		
		public global::System.Nullable<bool> joinClanSuccess{
			get{
				return this._get_joinClanSuccess();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_joinClanSuccess(){
			return this._joinClanSuccess;
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			// The key is popped before the check, so the else branch pushes it back to leave the
			// caller's stack unchanged.
			string key = path.Pop();
			bool isLast = path.Count == 0;
			if (string.Equals(key, "joinClanSuccess")){
				if (isLast){
					// Null stays distinct from false, so "not set" is never read as a failed join.
					this._joinClanSuccess = ((value == null) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) ));
					if (((global::System.Action<global::System.Nullable<bool>>) (this.joinClanSuccessChanged) != null)){
						((global::System.Action<global::System.Nullable<bool>>) (this.joinClanSuccessChanged) )( this._joinClanSuccess );
					}
					
				}
				else{
					// The flag is a leaf, so a path that goes below it throws instead of being
					// ignored.
					throw new global::System.Exception("Invalid change dispatch: joinClanSuccess");
				}
				
			}
			else{
				path.Push(key);
				return false;
			}
			
			return true;
		}
		
	}
}
