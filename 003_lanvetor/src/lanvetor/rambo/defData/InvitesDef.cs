/*
 * Reads the invite settings: a required maxCount, an optional array of count-based rewards, an
 * optional reward for reaching a level, and that level.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// Friend invites: how many can be sent, the rewards by count of registered friends and the reward for a friend reaching rewardLevel.
	/// </summary>
	public class InvitesDef {
		public InvitesDef(object value) {
			// maxCount is read without a hasField check, so the input has to supply it.
			this._maxCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxCount", 1954584459, true));
			if (global::haxe.root.Reflect.hasField(value, "byCount")) {
				// Each element of byCount becomes an InviteCountDef through ViewTools.toArray.
				// When the key is absent, the field stays null and does not become an empty array.
				this._byCount = global::lanvetor.ViewTools.toArray<global::lanvetor.rambo.defData.InviteCountDef>(global::haxe.lang.Runtime.getField(value, "byCount", 704041848, true), x => new global::lanvetor.rambo.defData.InviteCountDef(x));
			}
			if (global::haxe.root.Reflect.hasField(value, "byLevel")) {
				// byLevel is built as an InviteRewardDef only when present, and stays null
				// otherwise.
				this._byLevel = new global::lanvetor.rambo.defData.InviteRewardDef(global::haxe.lang.Runtime.getField(value, "byLevel", 1375118381, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "rewardLevel")) {
				// rewardLevel stays 0 when absent, even if byLevel is present.
				this._rewardLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "rewardLevel", 9541525, true));
			}
		}
		
		
		protected int _maxCount;
		
		public int maxCount {
			get {
				return this._maxCount;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.InviteCountDef[] _byCount;
		
		public global::lanvetor.rambo.defData.InviteCountDef[] byCount {
			get {
				return this._byCount;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.InviteRewardDef _byLevel;
		
		public global::lanvetor.rambo.defData.InviteRewardDef byLevel {
			get {
				return this._byLevel;
			}
		}
		
		
		protected int _rewardLevel;
		
		public int rewardLevel {
			get {
				return this._rewardLevel;
			}
		}
		
		
	}
}
