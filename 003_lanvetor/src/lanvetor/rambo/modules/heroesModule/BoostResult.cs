/*
 * Turns the boostHero reply into a snapshot of the hero's level and experience before and after
 * the boost. It has no Dispatch or events.
 */
using System;

namespace lanvetor.rambo.modules.heroesModule {
	/// <summary>
	/// What the boostHero command returns: the hero's level and experience before and after.
	/// </summary>
	public class BoostResult {
		/// <summary>
		/// Every field is optional, and a missing one stays 0, so a 0 cannot be told apart from an
		/// absent field. For example, {newLevel: 5} leaves level, exp, newExp and oldExp at 0.
		/// </summary>
		public BoostResult(object value) {
			if (global::haxe.root.Reflect.hasField(value, "level")) {
				this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "exp")) {
				this._exp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "exp", 5049501, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "newLevel")) {
				this._newLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "newLevel", 363682052, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "newExp")) {
				this._newExp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "newExp", 1905750045, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "oldExp")) {
				this._oldExp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "oldExp", 1395772982, true));
			}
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
		
		
		protected int _newLevel;
		
		public int newLevel {
			get {
				return this._newLevel;
			}
		}
		
		
		protected int _newExp;
		
		public int newExp {
			get {
				return this._newExp;
			}
		}
		
		
		protected int _oldExp;
		
		public int oldExp {
			get {
				return this._oldExp;
			}
		}
		
		
	}
}
