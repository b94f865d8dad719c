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
			this._effects = global::lanvetor.ViewTools.toArray<global::lanvetor.rambo.defData.HeroSkillEffectDef>(global::haxe.lang.Runtime.getField(value, "effects", 776725698, true), x => new global::lanvetor.rambo.defData.HeroSkillEffectDef(x));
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
		
		
	}
}
