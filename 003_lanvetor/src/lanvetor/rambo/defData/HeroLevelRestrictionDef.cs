/*
 * Reads three optional ints from a loose object: headquarterLevel, maxLevel and level. Any key
 * that is missing leaves its value at 0.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// The highest hero level allowed at a headquarters level.
	/// </summary>
	public class HeroLevelRestrictionDef {
		public HeroLevelRestrictionDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "headquarterLevel")) {
				this._headquarterLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "headquarterLevel", 1504061144, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "maxLevel")) {
				this._maxLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxLevel", 478177344, true));
			}
			// level is read from its own key, separate from maxLevel. Nothing here checks how the
			// two relate.
			if (global::haxe.root.Reflect.hasField(value, "level")) {
				this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			}
		}
		
		
		/// <summary>
		/// A missing key and an explicit 0 both end up as 0 here, so callers cannot tell them
		/// apart.
		/// </summary>
		protected int _headquarterLevel;
		
		public int headquarterLevel {
			get {
				return this._headquarterLevel;
			}
		}
		
		
		protected int _maxLevel;
		
		public int maxLevel {
			get {
				return this._maxLevel;
			}
		}
		
		
		protected int _level;
		
		public int level {
			get {
				return this._level;
			}
		}
		
		
	}
}
