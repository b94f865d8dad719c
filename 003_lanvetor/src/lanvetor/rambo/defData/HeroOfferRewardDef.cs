using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// A hero given by an offer.
	/// </summary>
	public class HeroOfferRewardDef {
		public HeroOfferRewardDef(object value) {
			this._heroId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "heroId", 138734197, true));
			if (global::haxe.root.Reflect.hasField(value, "level")) {
				this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			}
		}
		
		
		protected string _heroId;
		
		public string heroId {
			get {
				return this._heroId;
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
