/*
 * Reads a hero part reward from a loose object: an optional part name, a required count and an
 * optional defId.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// Hero parts given as a reward.
	/// </summary>
	public class HeroPartRewardDef {
		public HeroPartRewardDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "heroPart")) {
				this._heroPart = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
			// Unlike heroPart and defId, count is read without a hasField check, so the input is
			// expected to always supply it.
			this._count = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true));
			if (global::haxe.root.Reflect.hasField(value, "defId")) {
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
		}
		
		
		protected string _heroPart;
		
		public string heroPart {
			get {
				return this._heroPart;
			}
		}
		
		
		protected int _count;
		
		public int count {
			get {
				return this._count;
			}
		}
		
		
		protected string _defId;
		
		public string defId {
			get {
				return this._defId;
			}
		}
		
		
	}
}
