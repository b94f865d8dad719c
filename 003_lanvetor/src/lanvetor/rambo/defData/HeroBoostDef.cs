/*
 * Reads one hero boost level: exp is always read as an int, while bucksCost and requiredExp are
 * copied only when the source has them.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// One boost level of heroes: the experience it takes.
	/// </summary>
	public class HeroBoostDef {
		public HeroBoostDef(object value) {
			this._exp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "exp", 5049501, true));
			if (global::haxe.root.Reflect.hasField(value, "bucksCost")) {
				// bucksCost and requiredExp are plain ints, so a missing field reads as 0 and
				// looks the same as an explicit zero.
				this._bucksCost = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "bucksCost", 623346501, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "requiredExp")) {
				this._requiredExp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "requiredExp", 231610494, true));
			}
		}
		
		
		protected int _exp;
		
		public int exp {
			get {
				return this._exp;
			}
		}
		
		
		protected int _bucksCost;
		
		public int bucksCost {
			get {
				return this._bucksCost;
			}
		}
		
		
		protected int _requiredExp;
		
		public int requiredExp {
			get {
				return this._requiredExp;
			}
		}
		
		
	}
}
