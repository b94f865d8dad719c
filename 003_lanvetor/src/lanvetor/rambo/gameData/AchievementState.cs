/*
 * Keeps one achievement's progress. It is first filled from a dynamic object and then kept current
 * through Dispatch, which applies a single-field change addressed by a stack of path keys. count
 * and lastCompleteLevel are required at construction, while lastRewardTime and
 * lastTakenRewardLevel stay null when absent and can be set back to null by a later change. Each
 * accepted change writes the field first and then raises the matching event with the new value, so
 * a handler that reads a property sees the updated state.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using haxe.lang;
namespace lanvetor.rambo.gameData{
	public class AchievementState : global::elravan.clientapi.IDispatcher {
		
		public AchievementState(object value) {
			// The double from getField_f is truncated toward zero by the cast, so 3.8 becomes 3.
			this._count = ((int) (global::haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)) );
			this._lastCompleteLevel = ((int) (global::haxe.lang.Runtime.getField_f(value, "lastCompleteLevel", 1819102677, true)) );
			if (global::haxe.root.Reflect.hasField(value, "lastRewardTime")) {
				this._lastRewardTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "lastRewardTime", 110791954, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lastTakenRewardLevel")) {
				this._lastTakenRewardLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "lastTakenRewardLevel", 223822596, true));
			}
			
		}
		
		
		/// <summary>
		/// These events are raised only from Dispatch, never by the constructor, so initial values
		/// must be read from the properties.
		/// </summary>
		public event global::System.Action<global::System.Nullable<int>> lastTakenRewardLevelChanged;
		
		
		public event global::System.Action<global::System.Nullable<double>> lastRewardTimeChanged;
		
		
		public event global::System.Action<int> lastCompleteLevelChanged;
		
		
		public event global::System.Action<int> countChanged;
		
		
		public global::System.Nullable<int> lastTakenRewardLevel {
			get {
				return this._get_lastTakenRewardLevel();
			}
			
		}
		
		
		public global::System.Nullable<double> lastRewardTime {
			get {
				return this._get_lastRewardTime();
			}
			
		}
		
		
		public int lastCompleteLevel {
			get {
				return this._get_lastCompleteLevel();
			}
			
		}
		
		
		public int count {
			get {
				return this._get_count();
			}
			
		}
		
		
		protected int _get_count() {
			return this._count;
		}
		
		
		protected int _get_lastCompleteLevel() {
			return this._lastCompleteLevel;
		}
		
		
		protected global::System.Nullable<double> _get_lastRewardTime() {
			return this._lastRewardTime;
		}
		
		
		protected global::System.Nullable<int> _get_lastTakenRewardLevel() {
			return this._lastTakenRewardLevel;
		}
		
		
		/// <summary>
		/// Pops the top key from path and returns true when it names one of the four fields. Every
		/// field here is a scalar, so a key with more keys still beneath it throws. An unknown key
		/// is pushed back and false is returned, which leaves path as the caller passed it so
		/// another dispatcher can try.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			// Example: a stack holding only "count" has Count 0 after the pop, so the change is
			// applied. A stack with "count" on top of another key has Count 1 after the pop, so
			// the case throws.
			bool hasNestedPath = ( path.Count > 0 );
			switch (key) {
				case "count":
				{
					if (hasNestedPath) {
						throw new global::System.Exception("Invalid change dispatch: count");
					}
					
					this._count = global::haxe.lang.Runtime.toInt(value);
					// The delegate is copied to a local before the null test, so a handler removed
					// between the test and the call cannot cause a call on null.
					global::System.Action<int> handler = this.countChanged;
					if (( handler != null )) {
						handler(this._count);
					}
					
					break;
				}
				
				case "lastCompleteLevel":
				{
					if (hasNestedPath) {
						throw new global::System.Exception("Invalid change dispatch: lastCompleteLevel");
					}
					
					this._lastCompleteLevel = global::haxe.lang.Runtime.toInt(value);
					global::System.Action<int> handler = this.lastCompleteLevelChanged;
					if (( handler != null )) {
						handler(this._lastCompleteLevel);
					}
					
					break;
				}
				
				case "lastRewardTime":
				{
					if (hasNestedPath) {
						throw new global::System.Exception("Invalid change dispatch: lastRewardTime");
					}
					
					// A null value clears the field to an empty Nullable instead of being
					// converted, so handlers receive null.
					this._lastRewardTime = ( (( value == null )) ? (default(global::System.Nullable<double>)) : (global::haxe.lang.Runtime.toDouble(value)) );
					global::System.Action<global::System.Nullable<double>> handler = this.lastRewardTimeChanged;
					if (( handler != null )) {
						handler(this._lastRewardTime);
					}
					
					break;
				}
				
				case "lastTakenRewardLevel":
				{
					if (hasNestedPath) {
						throw new global::System.Exception("Invalid change dispatch: lastTakenRewardLevel");
					}
					
					this._lastTakenRewardLevel = ( (( value == null )) ? (default(global::System.Nullable<int>)) : (global::haxe.lang.Runtime.toInt(value)) );
					global::System.Action<global::System.Nullable<int>> handler = this.lastTakenRewardLevelChanged;
					if (( handler != null )) {
						handler(this._lastTakenRewardLevel);
					}
					
					break;
				}
				
				default:
				{
					// The popped key is restored before returning false, so the stack matches what
					// the caller passed in.
					path.Push(key);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		 protected int _count;
		
		 protected int _lastCompleteLevel;
		
		 protected global::System.Nullable<double> _lastRewardTime;
		
		 protected global::System.Nullable<int> _lastTakenRewardLevel;
		
		 private static global::System.Collections.Generic.Dictionary<string, int> fieldIndex;
		
	}
}
