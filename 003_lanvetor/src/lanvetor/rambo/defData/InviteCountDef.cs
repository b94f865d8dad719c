/*
 * Pairs a required userCount with a required reward, which is built as an InviteRewardDef.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// The reward given once the given number of invited friends have registered.
	/// </summary>
	public class InviteCountDef {
		public InviteCountDef(object value) {
			// Neither key is checked with hasField, so both are expected in every input.
			this._userCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "userCount", 1949692548, true));
			this._reward = new global::lanvetor.rambo.defData.InviteRewardDef(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
		}
		
		
		protected int _userCount;
		
		public int userCount {
			get {
				return this._userCount;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.InviteRewardDef _reward;
		
		public global::lanvetor.rambo.defData.InviteRewardDef reward {
			get {
				return this._reward;
			}
		}
		
		
	}
}
