/*
 * Holds the list of users read from the required users array of a dynamic object. Dispatch can
 * replace that whole list and notify listeners through usersChanged. Single users cannot be
 * dispatched to individually.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo.gameData;

#pragma warning disable 109


namespace lanvetor.rambo.gameData {
	public class InvitersServiceData : elravan.clientapi.IDispatcher {
		public InvitersServiceData(object value) {
			unchecked 
			{
				// users is required: the cast result is read for length at once, so the object
				// must carry an array under that key.
				global::haxe.root.Array userArray = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "users", 707948488, true)) );
				string[] userList = new string[userArray.length];
				// Fills from the last index down with each slot taking the same index, keeping the
				// source order. Each entry is converted with Runtime.toString.
				for (int i = userList.Length - 1; i >= 0; i--) {
					userList[i] = global::haxe.lang.Runtime.toString(userArray.__get(i));
				}
				
				this._users = userList;
			}
			
		}
		
		
		public event global::System.Action<string[]> usersChanged;
		
		
		public string[] users {
			get {
				return this._get_users();
			}
		}
		
		
		protected string[] _users;
		
		
		protected string[] _get_users() {
			return this._users;
		}
		
		
		/// <summary>
		/// A path ending at users rebuilds the whole array from value, a longer path throws, and
		/// any other name is pushed back with false.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			{
				string fieldName = path.Pop();
				bool isLast = path.Count > 0;
				if (string.Equals(fieldName, "users")) {
					if (!isLast) {
						// There is no null branch here, so value must be a Haxe array; the length
						// read below needs a non-null object.
						global::haxe.root.Array userArray = ((global::haxe.root.Array) (value) );
						string[] v = new string[userArray.length];
						for (int i = v.Length - 1; i >= 0; i--) {
							v[i] = global::haxe.lang.Runtime.toString(userArray.__get(i));
						}
						
						this._users = v;
						if (this.usersChanged != null) {
							this.usersChanged(this._users);
						}
						
						
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: users");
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
