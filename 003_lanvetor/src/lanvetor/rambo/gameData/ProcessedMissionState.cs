/*
 * Holds one finished mission's fields, read once from a loosely typed object and then updated one
 * field at a time through Dispatch. The constructor always reads defId and currentStageIndex. It
 * reads the other three fields only when they are present, so a missing one stays null or false.
 * Dispatch takes a stack of field names whose top names a field of this class. A path of one name
 * replaces that field and raises its changed event. A longer path is accepted only for
 * questStates, which passes the rest of the path to the nested dictionary. An unknown name is
 * pushed back and reported as false.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// A mission done with, as kept for its results.
	/// </summary>
	public class ProcessedMissionState : global::elravan.clientapi.IDispatcher {
		public ProcessedMissionState(object value) {
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			this._currentStageIndex = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "currentStageIndex", 1754951949, true));
			if (global::haxe.root.Reflect.hasField(value, "currentStageReputationType")) {
				this._currentStageReputationType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "currentStageReputationType", 857092664, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "questStates")) {
				// Keys are kept as given and each value is converted with toInt, so the dictionary
				// maps each quest name to a whole number.
				this._questStates = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "questStates", 1097330372, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			if (global::haxe.root.Reflect.hasField(value, "isCompleted")) {
				this._isCompleted = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isCompleted", 767121473, true));
			}
		}
		
		
		protected string _defId;
		
		public event global::System.Action<string> defIdChanged;
		
		public string defId {
			get {
				return this._defId;
			}
		}
		
		
		protected int _currentStageIndex;
		
		public event global::System.Action<int> currentStageIndexChanged;
		
		public int currentStageIndex {
			get {
				return this._currentStageIndex;
			}
		}
		
		
		protected string _currentStageReputationType;
		
		public event global::System.Action<string> currentStageReputationTypeChanged;
		
		public string currentStageReputationType {
			get {
				return this._currentStageReputationType;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _questStates;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> questStatesChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> questStates {
			get {
				return this._questStates;
			}
		}
		
		
		protected bool _isCompleted;
		
		public event global::System.Action<bool> isCompletedChanged;
		
		public bool isCompleted {
			get {
				return this._isCompleted;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// Pop throws if the stack is empty, so a caller must pass at least one name.
			string key = path.Pop();
			// With the path ["questStates", "q1"] and "questStates" on top, one name is left after
			// the pop, so final is false and "q1" goes on to the dictionary.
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
				
				case "currentStageIndex": {
					if (final) {
						// A null value resets the index to 0 instead of being passed to toInt.
						this._currentStageIndex = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.currentStageIndexChanged != null) {
							this.currentStageIndexChanged(this._currentStageIndex);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: currentStageIndex");
					}
					return true;
				}
				
				case "currentStageReputationType": {
					if (final) {
						this._currentStageReputationType = global::haxe.lang.Runtime.toString(value);
						if (this.currentStageReputationTypeChanged != null) {
							this.currentStageReputationTypeChanged(this._currentStageReputationType);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: currentStageReputationType");
					}
					return true;
				}
				
				case "questStates": {
					// A final change replaces the whole dictionary, so handlers attached to the
					// old instance no longer see later per-key changes.
					if (final) {
						this._questStates = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.questStatesChanged != null) {
							this.questStatesChanged(this._questStates);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._questStates)).Dispatch(path, value);
					}
					return true;
				}
				
				case "isCompleted": {
					if (final) {
						// A null value sets the flag to false instead of being passed to toBool.
						this._isCompleted = ( value == null ? default(bool) : global::haxe.lang.Runtime.toBool(value) );
						if (this.isCompletedChanged != null) {
							this.isCompletedChanged(this._isCompleted);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: isCompleted");
					}
					return true;
				}
				
				default: {
					// Pushing the key back leaves the stack as it was passed in, so a caller that
					// gets false can hand the same path to another dispatcher.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
