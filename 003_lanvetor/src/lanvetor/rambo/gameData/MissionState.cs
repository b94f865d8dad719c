/*
 * Holds one mission's state. The constructor reads it once from a loosely typed object, and
 * Dispatch then keeps it current from changes that arrive as a key path plus a new value. Each
 * field sits in a protected field, is exposed by a read-only property and is announced by its own
 * Changed event after Dispatch stores the new value. Only questStates accepts a path deeper than
 * one key: the next segment picks a stage and the rest goes to that stage's dictionary, without
 * raising questStatesChanged.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// A current mission: its definition, stage, chosen reputation and the quests of each stage
	/// (one dictionary per stage, keyed by reputation type).
	/// </summary>
	public class MissionState : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// defId and currentStageIndex are read without a hasField check, so the input must carry
		/// them. Every other field is optional and keeps its C# default when absent: null for the
		/// reputation string, the array and endTime, and false for the flags.
		/// </summary>
		public MissionState(object value) {
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			this._currentStageIndex = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "currentStageIndex", 1754951949, true));
			if (global::haxe.root.Reflect.hasField(value, "currentStageReputationType")) {
				this._currentStageReputationType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "currentStageReputationType", 857092664, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "questStates")) {
				// Each element of the incoming array becomes one dictionary whose keys are kept as
				// they are and whose values are wrapped as MissionQuestState, so an element's
				// position in the array is the stage index that Dispatch parses.
				this._questStates = global::lanvetor.ViewTools.toArray<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>>(global::haxe.lang.Runtime.getField(value, "questStates", 1097330372, true), x => global::lanvetor.ViewTools.toDict(x, (string k) => k, (object q) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.MissionQuestState>(q, o => new global::lanvetor.rambo.gameData.MissionQuestState(o)), default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>)));
			}
			if (global::haxe.root.Reflect.hasField(value, "seen")) {
				this._seen = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "seen", 1280345467, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "finished")) {
				this._finished = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "finished", 353276786, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "isCompleted")) {
				this._isCompleted = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isCompleted", 767121473, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "rewardReceived")) {
				this._rewardReceived = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "rewardReceived", 1586013104, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "endTime")) {
				// endTime is nullable, so a mission read without it reports null rather than 0.
				this._endTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true));
			}
		}
		
		
		protected string _defId;
		
		/// <summary>
		/// These events are raised only inside Dispatch and never by the constructor, so listeners
		/// added after construction see changes but not the initial values.
		/// </summary>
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
		
		
		/// <summary>
		/// Null when the constructor input had no questStates; a nested questStates change then has
		/// no stage dictionary to reach until a whole array has been dispatched.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>[] _questStates;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>[]> questStatesChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>[] questStates {
			get {
				return this._questStates;
			}
		}
		
		
		protected bool _seen;
		
		public event global::System.Action<bool> seenChanged;
		
		public bool seen {
			get {
				return this._seen;
			}
		}
		
		
		protected bool _finished;
		
		public event global::System.Action<bool> finishedChanged;
		
		public bool finished {
			get {
				return this._finished;
			}
		}
		
		
		protected bool _isCompleted;
		
		public event global::System.Action<bool> isCompletedChanged;
		
		public bool isCompleted {
			get {
				return this._isCompleted;
			}
		}
		
		
		protected bool _rewardReceived;
		
		public event global::System.Action<bool> rewardReceivedChanged;
		
		public bool rewardReceived {
			get {
				return this._rewardReceived;
			}
		}
		
		
		protected double? _endTime;
		
		public event global::System.Action<double?> endTimeChanged;
		
		public double? endTime {
			get {
				return this._endTime;
			}
		}
		
		
		/// <summary>
		/// Pops the first segment of path as the field name, and final is true when nothing is
		/// left, meaning value replaces that field. For example, a stack holding only "seen" with
		/// value true sets _seen, raises seenChanged(true) and returns true. False is returned only
		/// for a name this class does not know.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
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
						// Scalar fields have no children, so a path that continues past them
						// throws instead of returning false.
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
					return true;
				}
				
				case "currentStageIndex": {
					if (final) {
						// A null value resets the index to 0 instead of reaching toInt; the
						// boolean fields below do the same with false.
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
						// Unlike the numeric and boolean fields, the two string fields pass value
						// straight to toString with no separate null branch.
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
					if (final) {
						// A whole replacement rebuilds every stage dictionary from the raw value,
						// so the old dictionaries are no longer reachable through questStates.
						this._questStates = global::lanvetor.ViewTools.toArray<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>>(value, x => global::lanvetor.ViewTools.toDict(x, (string k) => k, (object q) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.MissionQuestState>(q, o => new global::lanvetor.rambo.gameData.MissionQuestState(o)), default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>)));
						if (this.questStatesChanged != null) {
							this.questStatesChanged(this._questStates);
						}
					}
					else {
						// A change inside one stage: the next step of the path is the stage index.
						((global::elravan.clientapi.IDispatcher) (this._questStates[global::System.Int32.Parse(path.Pop())])).Dispatch(path, value);
					}
					// Returns true for a forwarded change too, without looking at the stage
					// dictionary's result. For a path questStates, 2, key: after the field name is
					// popped the stack holds "2", Int32.Parse turns it into index 2, and the
					// remaining key goes to _questStates[2]. A non-numeric segment or an index
					// outside the array throws.
					return true;
				}
				
				case "seen": {
					if (final) {
						this._seen = ( value == null ? default(bool) : global::haxe.lang.Runtime.toBool(value) );
						if (this.seenChanged != null) {
							this.seenChanged(this._seen);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: seen");
					}
					return true;
				}
				
				case "finished": {
					if (final) {
						this._finished = ( value == null ? default(bool) : global::haxe.lang.Runtime.toBool(value) );
						if (this.finishedChanged != null) {
							this.finishedChanged(this._finished);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: finished");
					}
					return true;
				}
				
				case "isCompleted": {
					if (final) {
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
				
				case "rewardReceived": {
					if (final) {
						this._rewardReceived = ( value == null ? default(bool) : global::haxe.lang.Runtime.toBool(value) );
						if (this.rewardReceivedChanged != null) {
							this.rewardReceivedChanged(this._rewardReceived);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: rewardReceived");
					}
					return true;
				}
				
				case "endTime": {
					if (final) {
						// default(double?) is null, so a null value clears endTime and
						// endTimeChanged receives null.
						this._endTime = ( value == null ? default(double?) : global::haxe.lang.Runtime.toDouble(value) );
						if (this.endTimeChanged != null) {
							this.endTimeChanged(this._endTime);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
					return true;
				}
				
				default: {
					// Restoring the key leaves path exactly as it was passed in, so a false result
					// consumes nothing from the stack.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
