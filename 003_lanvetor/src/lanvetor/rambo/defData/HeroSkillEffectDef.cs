/*
 * Turns one effect object into typed views. Each of five keys, when present, is wrapped in its own
 * skill definition class, and every other field stays null. The constructor does not enforce a
 * single key: an object carrying two of them fills two fields. Callers tell the kind apart by
 * testing which property is non-null.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// One effect of a hero skill: an object with a single key naming its kind; the other kinds
	/// stay null.
	/// </summary>
	public class HeroSkillEffectDef {
		public HeroSkillEffectDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "rangeBuildingBoost")) {
				// The nested value under each key goes straight to the matching constructor, so
				// its own fields are read there and not here.
				this._rangeBuildingBoost = new global::lanvetor.rambo.defData.RangeBuildingBoostSkillDef(global::haxe.lang.Runtime.getField(value, "rangeBuildingBoost", 1528064018, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "unitBoost")) {
				this._unitBoost = new global::lanvetor.rambo.defData.UnitBoostSkillDef(global::haxe.lang.Runtime.getField(value, "unitBoost", 903556607, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "abilMultBoost")) {
				// abilMultBoost and abilAddBoost are separate keys with separate types,
				// AbilMultSkillDef and AbilAddSkillDef, so both can be present at once.
				this._abilMultBoost = new global::lanvetor.rambo.defData.AbilMultSkillDef(global::haxe.lang.Runtime.getField(value, "abilMultBoost", 1629511023, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "abilAddBoost")) {
				this._abilAddBoost = new global::lanvetor.rambo.defData.AbilAddSkillDef(global::haxe.lang.Runtime.getField(value, "abilAddBoost", 622336102, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "resGenIncrease")) {
				// The key resGenIncrease maps to the type RewardIncreaseSkillDef; the field name
				// and the type name differ.
				this._resGenIncrease = new global::lanvetor.rambo.defData.RewardIncreaseSkillDef(global::haxe.lang.Runtime.getField(value, "resGenIncrease", 664142578, true));
			}
		}
		
		
		/// <summary>
		/// This stays null unless the effect object carried rangeBuildingBoost. The same holds for
		/// each of the other four fields.
		/// </summary>
		protected global::lanvetor.rambo.defData.RangeBuildingBoostSkillDef _rangeBuildingBoost;
		
		public global::lanvetor.rambo.defData.RangeBuildingBoostSkillDef rangeBuildingBoost {
			get {
				return this._rangeBuildingBoost;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.UnitBoostSkillDef _unitBoost;
		
		public global::lanvetor.rambo.defData.UnitBoostSkillDef unitBoost {
			get {
				return this._unitBoost;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.AbilMultSkillDef _abilMultBoost;
		
		public global::lanvetor.rambo.defData.AbilMultSkillDef abilMultBoost {
			get {
				return this._abilMultBoost;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.AbilAddSkillDef _abilAddBoost;
		
		public global::lanvetor.rambo.defData.AbilAddSkillDef abilAddBoost {
			get {
				return this._abilAddBoost;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.RewardIncreaseSkillDef _resGenIncrease;
		
		public global::lanvetor.rambo.defData.RewardIncreaseSkillDef resGenIncrease {
			get {
				return this._resGenIncrease;
			}
		}
		
		
	}
}
