/*
 * Reads which boost consumable an offer grants and how many, plus optional title and description
 * texts and a detail flag. id and count are read without a presence check. The three optional
 * fields are copied only when present and otherwise stay null.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// Boost consumables given by an offer.
	/// </summary>
	public class HeroBoostConsumableOfferRewardDef {
		public HeroBoostConsumableOfferRewardDef(object value) {
			// id is kept as a plain string; this class does not look up the consumable it names.
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._count = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true));
			if (global::haxe.root.Reflect.hasField(value, "titleText")) {
				this._titleText = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "titleText", 1889843813, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "descText")) {
				this._descText = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "descText", 1932874654, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "detailed")) {
				// detailed is a bool?, so a missing flag is null and stays distinct from an
				// explicit false.
				this._detailed = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "detailed", 1084899632, true));
			}
		}
		
		
		protected string _id;
		
		public string id {
			get {
				return this._id;
			}
		}
		
		
		protected int _count;
		
		public int count {
			get {
				return this._count;
			}
		}
		
		
		protected string _titleText;
		
		public string titleText {
			get {
				return this._titleText;
			}
		}
		
		
		protected string _descText;
		
		public string descText {
			get {
				return this._descText;
			}
		}
		
		
		protected bool? _detailed;
		
		public bool? detailed {
			get {
				return this._detailed;
			}
		}
		
		
	}
}
