/*
 * Holds one mission quest. defId, difficulty, condition, count, requiredCount and rewardReceived
 * are always read; reward and reputationReward are optional and stay null when absent. Only count
 * and rewardReceived raise Changed events. requiredCount, reward and reputationReward are updated
 * silently by Dispatch, and defId, difficulty and condition are not handled by it. Dispatch treats
 * every field as a leaf, so a path with more than one key throws before the key is examined.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// One quest of a mission stage: its definition, condition, progress and reward.
	/// </summary>
	public class MissionQuestState : global::elravan.clientapi.IDispatcher {
		public MissionQuestState(object value) {
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			this._difficulty = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "difficulty", 1200508475, true));
			// condition is read without a key check and wrapped in a ConditionDef.
			this._condition = new global::lanvetor.rambo.defData.ConditionDef(global::haxe.lang.Runtime.getField(value, "condition", 2083776923, true));
			if (global::haxe.root.Reflect.hasField(value, "reward")) {
				this._reward = new global::lanvetor.rambo.gameData.MissionQuestRewardState(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "reputationReward")) {
				// Wrapping in Nullable keeps an absent reputationReward null, distinct from an
				// explicit 0.
				this._reputationReward = new global::System.Nullable<int>(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "reputationReward", 940830856, true)));
			}
			this._count = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true));
			this._requiredCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "requiredCount", 52939504, true));
			// rewardReceived is read without a key check and converted with toNullableBool into a
			// bool?.
			this._rewardReceived = global::lanvetor.ViewTools.toNullableBool(global::haxe.lang.Runtime.getField(value, "rewardReceived", 1586013104, true));
		}
		
		
		protected string _defId;
		
		public string defId {
			get {
				return this._defId;
			}
		}
		
		
		protected string _difficulty;
		
		public string difficulty {
			get {
				return this._difficulty;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.ConditionDef _condition;
		
		public global::lanvetor.rambo.defData.ConditionDef condition {
			get {
				return this._condition;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.MissionQuestRewardState _reward;
		
		public global::lanvetor.rambo.gameData.MissionQuestRewardState reward {
			get {
				return this._reward;
			}
		}
		
		
		protected global::System.Nullable<int> _reputationReward;
		
		public global::System.Nullable<int> reputationReward {
			get {
				return this._reputationReward;
			}
		}
		
		
		protected int _count;
		
		public event global::System.Action<int> countChanged;
		
		public int count {
			get {
				return this._count;
			}
		}
		
		
		protected int _requiredCount;
		
		public int requiredCount {
			get {
				return this._requiredCount;
			}
		}
		
		
		protected global::System.Nullable<bool> _rewardReceived;
		
		public event global::System.Action<global::System.Nullable<bool>> rewardReceivedChanged;
		
		public global::System.Nullable<bool> rewardReceived {
			get {
				return this._rewardReceived;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			if (!final) {
				// The message names the popped key. For example, the path reward then chest throws
				// with "Invalid change dispatch: reward".
				throw new global::System.Exception(global::haxe.lang.Runtime.concat("Invalid change dispatch: ", key));
			}
			switch (key) {
				case "count": {
					// A null count resets to 0, and countChanged fires even when the value did not
					// change.
					this._count = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
					if (this.countChanged != null) {
						this.countChanged(this._count);
					}
					return true;
				}
				
				case "rewardReceived": {
					// The new nullable value is stored and then passed to rewardReceivedChanged.
					this._rewardReceived = global::lanvetor.ViewTools.toNullableBool(value);
					if (this.rewardReceivedChanged != null) {
						this.rewardReceivedChanged(this._rewardReceived);
					}
					return true;
				}
				
				case "requiredCount": {
					// requiredCount has no event, so a count listener must read requiredCount
					// itself to see the new target.
					this._requiredCount = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
					return true;
				}
				
				case "reward": {
					// A new reward object replaces the old one, or clears it on null, with no
					// event.
					this._reward = ( value == null ? null : new global::lanvetor.rambo.gameData.MissionQuestRewardState(value) );
					return true;
				}
				
				case "reputationReward": {
					// A null value clears reputationReward to null rather than 0.
					this._reputationReward = ( value == null ? default(global::System.Nullable<int>) : new global::System.Nullable<int>(global::haxe.lang.Runtime.toInt(value)) );
					return true;
				}
				
				default: {
					// defId, difficulty, condition and any unknown key reach this branch and
					// return false.
					return false;
				}
				
			}
			
		}
		
		
	}
}
