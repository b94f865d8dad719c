/*
 * Reads an invite reward that may hold a hero, an amount of real currency and a chest. Each part
 * is filled only when its key exists, and several can be present together.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// An invite reward: a hero, an amount of real currency or a chest, each present only when its key exists.
	/// </summary>
	public class InviteRewardDef {
		public InviteRewardDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "hero")) {
				this._hero = new global::lanvetor.rambo.defData.HeroInviteRewardDef(global::haxe.lang.Runtime.getField(value, "hero", 1158363130, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "real")) {
				// real is a nullable int, so an absent key leaves it null, while an explicit 0
				// gives a value of 0 with HasValue true.
				this._real = new global::System.Nullable<int>(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "real", 1269255006, true)));
			}
			if (global::haxe.root.Reflect.hasField(value, "chest")) {
				// The chest is built with ChestOfferRewardDef, the same type used for chests given
				// by offers.
				this._chest = new global::lanvetor.rambo.defData.ChestOfferRewardDef(global::haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
			}
		}
		
		
		protected global::lanvetor.rambo.defData.HeroInviteRewardDef _hero;
		
		public global::lanvetor.rambo.defData.HeroInviteRewardDef hero {
			get {
				return this._hero;
			}
		}
		
		
		protected global::System.Nullable<int> _real;
		
		public global::System.Nullable<int> real {
			get {
				return this._real;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.ChestOfferRewardDef _chest;
		
		public global::lanvetor.rambo.defData.ChestOfferRewardDef chest {
			get {
				return this._chest;
			}
		}
		
		
	}
}
