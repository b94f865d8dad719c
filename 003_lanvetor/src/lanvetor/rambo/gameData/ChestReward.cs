using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// What one entry of a chest's reward category gives: a hero, a hero boost consumable or hero
	/// parts. Exactly one of the three is set; the others stay null.
	/// </summary>
	public class ChestReward {
		public ChestReward(object value) {
			if (global::haxe.root.Reflect.hasField(value, "hero")) {
				this._hero = new global::lanvetor.rambo.gameData.HeroReward(global::haxe.lang.Runtime.getField(value, "hero", 1158363130, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "heroBoostConsumable")) {
				this._heroBoostConsumable = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "heroBoostConsumable", 1380487884, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "heroPart")) {
				this._heroPart = new global::lanvetor.rambo.gameData.ChestReward_heroPart(global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.HeroReward _hero;
		
		public global::lanvetor.rambo.gameData.HeroReward hero {
			get {
				return this._hero;
			}
		}
		
		
		protected string _heroBoostConsumable;
		
		public string heroBoostConsumable {
			get {
				return this._heroBoostConsumable;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.ChestReward_heroPart _heroPart;
		
		public global::lanvetor.rambo.gameData.ChestReward_heroPart heroPart {
			get {
				return this._heroPart;
			}
		}
		
		
	}
}
