/*
 * Reads a hero reward for an offer from a loose object: the hero id, a level, the reward's own id,
 * an optional boost and two display texts. Every key is optional, so the strings and boost stay
 * null and level stays 0 when they are missing.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// A hero given by an offer.
	/// </summary>
	public class HeroOfferRewardDef {
		public HeroOfferRewardDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "heroId")) {
				// heroId and id are two distinct keys read into separate fields, and both strings
				// are kept exactly as given.
				this._heroId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "heroId", 138734197, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "level")) {
				this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "id")) {
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "boost")) {
				// A HeroBoostData is built from the nested object only when the key exists, so a
				// null boost means the input carried none.
				this._boost = new global::lanvetor.rambo.defData.HeroBoostData(global::haxe.lang.Runtime.getField(value, "boost", 922232611, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "titleText")) {
				// titleText and descText are stored as plain strings, with no lookup or formatting
				// here.
				this._titleText = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "titleText", 1889843813, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "descText")) {
				this._descText = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "descText", 1932874654, true));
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
		
		
		protected string _id;
		
		public string id {
			get {
				return this._id;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.HeroBoostData _boost;
		
		public global::lanvetor.rambo.defData.HeroBoostData boost {
			get {
				return this._boost;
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
		
		
	}
}
