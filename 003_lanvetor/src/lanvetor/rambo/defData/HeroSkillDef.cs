/*
 * Reads a hero skill from a loose object: an optional type string, a required list of effects and
 * two optional descriptions. Each effect element is wrapped in a HeroSkillEffectDef.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// A hero skill: its type and effects.
	/// </summary>
	public class HeroSkillDef {
		public HeroSkillDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "type")) {
				this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			}
			// effects is read without a hasField check. ViewTools.toArray runs each element
			// through the factory, building one HeroSkillEffectDef per element into the array.
			this._effects = global::lanvetor.ViewTools.toArray<global::lanvetor.rambo.defData.HeroSkillEffectDef>(global::haxe.lang.Runtime.getField(value, "effects", 776725698, true), x => new global::lanvetor.rambo.defData.HeroSkillEffectDef(x));
			if (global::haxe.root.Reflect.hasField(value, "desc")) {
				// desc and shortDesc are independent optional keys, and each stays null when
				// missing.
				this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "shortDesc")) {
				this._shortDesc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "shortDesc", 321453293, true));
			}
		}
		
		
		protected string _type;
		
		public string type {
			get {
				return this._type;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.HeroSkillEffectDef[] _effects;
		
		public global::lanvetor.rambo.defData.HeroSkillEffectDef[] effects {
			get {
				return this._effects;
			}
		}
		
		
		protected string _desc;
		
		public string desc {
			get {
				return this._desc;
			}
		}
		
		
		protected string _shortDesc;
		
		public string shortDesc {
			get {
				return this._shortDesc;
			}
		}
		
		
	}
}
