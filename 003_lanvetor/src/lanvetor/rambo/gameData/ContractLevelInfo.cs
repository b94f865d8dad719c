/*
 * Holds one level of a contract, built from a dynamic server object in which every field is
 * optional. Absent ints stay 0, and an absent cost, baseReward or optionalRewards stays null.
 * level, cost and duration raise a Changed event when Dispatch writes them; baseReward and
 * optionalRewards are replaced without any event. Dispatch pops one key and writes the field when
 * it was the last key, or forwards the remaining path into cost or baseReward. optionalRewards
 * accepts only a whole replacement, and an unknown key is pushed back with false returned.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// The level of a contract: its cost and duration.
	/// </summary>
	public class ContractLevelInfo : global::elravan.clientapi.IDispatcher {
		public ContractLevelInfo(object value) {
			if (global::haxe.root.Reflect.hasField(value, "level")) {
				this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "cost")) {
				// cost becomes a string-to-int dictionary, with each value converted by toInt.
				this._cost = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			if (global::haxe.root.Reflect.hasField(value, "duration")) {
				this._duration = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "duration", 344854356, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "baseReward")) {
				// baseReward is wrapped in a ContractRewardResult built from the raw nested
				// object.
				this._baseReward = new global::lanvetor.rambo.gameData.ContractRewardResult(global::haxe.lang.Runtime.getField(value, "baseReward", 1665817184, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "optionalRewards")) {
				// Each element of the raw array is wrapped in its own ContractRewardResult.
				this._optionalRewards = global::lanvetor.ViewTools.toArray<global::lanvetor.rambo.gameData.ContractRewardResult>(global::haxe.lang.Runtime.getField(value, "optionalRewards", 1609273956, true), x => new global::lanvetor.rambo.gameData.ContractRewardResult(x));
			}
		}
		
		
		protected int _level;
		
		public event global::System.Action<int> levelChanged;
		
		public int level {
			get {
				return this._level;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _cost;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> costChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> cost {
			get {
				return this._cost;
			}
		}
		
		
		protected int _duration;
		
		public event global::System.Action<int> durationChanged;
		
		public int duration {
			get {
				return this._duration;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			// The key is popped before the count is checked, so a one-key path such as duration
			// gives final true.
			bool final = path.Count == 0;
			switch (key) {
				case "level": {
					if (final) {
						// A null value resets level to 0, and levelChanged fires even when the
						// value did not change.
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
				
				case "cost": {
					if (final) {
						// A final cost path builds a new dictionary and raises costChanged. A
						// longer path is handed to the existing dictionary and raises no
						// costChanged.
						this._cost = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.costChanged != null) {
							this.costChanged(this._cost);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._cost)).Dispatch(path, value);
					}
					return true;
				}
				
				case "duration": {
					if (final) {
						// duration follows the same rule as level: null becomes 0 and the event
						// always fires.
						this._duration = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.durationChanged != null) {
							this.durationChanged(this._duration);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: duration");
					}
					return true;
				}
				
				case "baseReward": {
					if (final) {
						// A null value clears baseReward. This field has no event, so readers see
						// the change only by reading the property again.
						this._baseReward = value == null ? null : new global::lanvetor.rambo.gameData.ContractRewardResult(value);
					}
					else {
						// A path with more keys, such as baseReward then one field of it, goes to
						// the current reward's own Dispatch, and true is returned afterwards.
						this._baseReward.Dispatch(path, value);
					}
					return true;
				}
				
				case "optionalRewards": {
					if (final) {
						// The whole array is rebuilt, or cleared on null. Single elements cannot
						// be addressed, so any deeper path throws.
						this._optionalRewards = value == null ? null : global::lanvetor.ViewTools.toArray<global::lanvetor.rambo.gameData.ContractRewardResult>(value, x => new global::lanvetor.rambo.gameData.ContractRewardResult(x));
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: optionalRewards");
					}
					return true;
				}
				
				default: {
					// The popped key is pushed back so the stack is unchanged when false is
					// returned.
					path.Push(key);
					return false;
				}
			}
		}
		
		protected global::lanvetor.rambo.gameData.ContractRewardResult _baseReward;
		
		public global::lanvetor.rambo.gameData.ContractRewardResult baseReward {
			get {
				return this._baseReward;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.ContractRewardResult[] _optionalRewards;
		
		public global::lanvetor.rambo.gameData.ContractRewardResult[] optionalRewards {
			get {
				return this._optionalRewards;
			}
		}
		
		
	}
}
