/*
 * Holds a single required userId read from a dynamic object and lets it be replaced by path
 * dispatch. Replacing it raises userIdChanged, the same pattern the other game-data classes use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo.gameData;

#pragma warning disable 109


namespace lanvetor.rambo.gameData {
	public class InviteLevelRewardServiceData : elravan.clientapi.IDispatcher {
		public InviteLevelRewardServiceData(object value) {
			{
				this._userId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "userId", 1106197254, true));
			}
			
		}
		
		
		public event global::System.Action<string> userIdChanged;
		
		
		public string userId {
			get {
				return this._get_userId();
			}
		}
		
		
		protected string _userId;
		
		
		protected string _get_userId() {
			return this._userId;
		}
		
		
		/// <summary>
		/// Handles only the userId segment. If the path ends there, the value is stored through
		/// Runtime.toString and the event fires. A deeper path throws, and any other name is pushed
		/// back with false.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			{
				string fieldName = path.Pop();
				bool isLast = path.Count > 0;
				// string.Equals stands in for a switch because there is only one field.
				if (string.Equals(fieldName, "userId")) {
					if (!isLast) {
						string v = global::haxe.lang.Runtime.toString(value);
						this._userId = v;
						if (this.userIdChanged != null) {
							this.userIdChanged(this._userId);
						}
						
						
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: userId");
					}
					
				}
				 else {
					path.Push(fieldName);
					return false;
				}
				
			}
			
			return true;
		}
		
	}
}
