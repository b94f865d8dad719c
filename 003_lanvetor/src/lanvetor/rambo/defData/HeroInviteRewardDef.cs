/*
 * Reads an invite reward hero from a loose object: a required id and an optional boost.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// A hero given as an invite reward, with its boost when set.
	/// </summary>
	public class HeroInviteRewardDef {
		public HeroInviteRewardDef(object value) {
			// id is read without a hasField check, so every input is expected to carry it. boost
			// stays null when its key is missing.
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			if (global::haxe.root.Reflect.hasField(value, "boost")) {
				this._boost = new global::lanvetor.rambo.defData.HeroBoostData(global::haxe.lang.Runtime.getField(value, "boost", 922232611, true));
			}
		}
		
		
		protected string _id;
		
		public string id {
			get {
				return this._id;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.HeroBoostData _boost;
		
		public global::lanvetor.rambo.defData.HeroBoostData boost {
			get {
				return this._boost;
			}
		}
		
		
	}
}
