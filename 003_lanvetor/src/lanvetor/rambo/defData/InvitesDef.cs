using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// Friend invites: how many can be sent and the rewards for friends who register or level up.
	/// </summary>
	public class InvitesDef {
		public InvitesDef(object value) {
			this._maxCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxCount", 1954584459, true));
			if (global::haxe.root.Reflect.hasField(value, "registerRewards")) {
				this._registerRewards = global::lanvetor.ViewTools.toArray<object>(global::haxe.lang.Runtime.getField(value, "registerRewards", 1590839809, true), x => x);
			}
			if (global::haxe.root.Reflect.hasField(value, "levelReward")) {
				this._levelReward = global::haxe.lang.Runtime.getField(value, "levelReward", 1377869843, true);
			}
		}
		
		
		protected int _maxCount;
		
		public int maxCount {
			get {
				return this._maxCount;
			}
		}
		
		
		protected object[] _registerRewards;
		
		public object[] registerRewards {
			get {
				return this._registerRewards;
			}
		}
		
		
		protected object _levelReward;
		
		public object levelReward {
			get {
				return this._levelReward;
			}
		}
		
		
	}
}
