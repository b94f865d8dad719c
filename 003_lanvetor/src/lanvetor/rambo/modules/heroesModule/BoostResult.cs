using System;

namespace lanvetor.rambo.modules.heroesModule {
	/// <summary>
	/// What the boostHero command returns: the hero's new level and experience.
	/// </summary>
	public class BoostResult {
		public BoostResult(object value) {
			this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			this._exp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "exp", 5049501, true));
		}
		
		
		protected int _level;
		
		public int level {
			get {
				return this._level;
			}
		}
		
		
		protected int _exp;
		
		public int exp {
			get {
				return this._exp;
			}
		}
		
		
	}
}
