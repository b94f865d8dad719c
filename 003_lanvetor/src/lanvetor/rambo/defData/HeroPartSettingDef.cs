/*
 * Reads how many parts make a hero: an optional heroId and a required partsCount.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// How many parts of a hero make the hero.
	/// </summary>
	public class HeroPartSettingDef {
		public HeroPartSettingDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "heroId")) {
				this._heroId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "heroId", 138734197, true));
			}
			// partsCount has no hasField guard, unlike heroId, so it is expected in every input.
			this._partsCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "partsCount", 920194959, true));
		}
		
		
		protected string _heroId;
		
		public string heroId {
			get {
				return this._heroId;
			}
		}
		
		
		protected int _partsCount;
		
		public int partsCount {
			get {
				return this._partsCount;
			}
		}
		
		
	}
}
