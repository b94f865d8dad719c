/*
 * Builds a hero boost consumable definition from a dynamic object. name, icon and type are read
 * without a presence check, and every other field only when present, so absent strings stay null.
 * exp is nullable, so a missing amount stays null. sellCost goes through ViewTools.toDict, and
 * restriction goes through ViewTools.toView into a RestrictionsDef. Nothing changes after
 * construction.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// A hero boost consumable: its names and art, type, the experience it gives and its sell price.
	/// </summary>
	public class HeroBoostConsumableDef {
		public HeroBoostConsumableDef(object value) {
			this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			if (global::haxe.root.Reflect.hasField(value, "desc")) {
				this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			}
			this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			if (global::haxe.root.Reflect.hasField(value, "smallIcon")) {
				this._smallIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "smallIcon", 1827435488, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "largeIcon")) {
				// largeIcon and smallIcon are optional while icon is read without a check, so only
				// icon is read for every consumable.
				this._largeIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "largeIcon", 894124244, true));
			}
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			if (global::haxe.root.Reflect.hasField(value, "exp")) {
				// exp is stored as int?, so callers can tell a consumable with no stated
				// experience (null) from one that gives zero.
				this._exp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "exp", 5049501, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "sellCost")) {
				// Price field names stay the keys and amounts go through Runtime.toInt. The
				// default(...) argument is null and only supplies the type arguments for toDict.
				this._sellCost = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "sellCost", 605071103, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			if (global::haxe.root.Reflect.hasField(value, "restriction")) {
				// A restriction field that is present but null leaves this null too, since toView
				// skips the factory for null input.
				this._restriction = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.defData.RestrictionsDef>(global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true), o => new global::lanvetor.rambo.defData.RestrictionsDef(o));
			}
		}
		
		
		protected string _name;
		
		public string name {
			get {
				return this._name;
			}
		}
		
		
		protected string _desc;
		
		public string desc {
			get {
				return this._desc;
			}
		}
		
		
		protected string _icon;
		
		public string icon {
			get {
				return this._icon;
			}
		}
		
		
		protected string _smallIcon;
		
		public string smallIcon {
			get {
				return this._smallIcon;
			}
		}
		
		
		protected string _largeIcon;
		
		public string largeIcon {
			get {
				return this._largeIcon;
			}
		}
		
		
		protected string _type;
		
		public string type {
			get {
				return this._type;
			}
		}
		
		
		protected int? _exp;
		
		public int? exp {
			get {
				return this._exp;
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _sellCost;
		
		public global::System.Collections.Generic.Dictionary<string, int> sellCost {
			get {
				return this._sellCost;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.RestrictionsDef _restriction;
		
		public global::lanvetor.rambo.defData.RestrictionsDef restriction {
			get {
				return this._restriction;
			}
		}
		
		
	}
}
