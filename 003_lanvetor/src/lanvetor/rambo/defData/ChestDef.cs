/*
 * Builds a chest definition from a dynamic object in one pass, and copies each optional field only
 * when Reflect.hasField finds it. name and icon are always read. The prices become
 * DispatchingDictionary views through ViewTools.toDict, limited becomes a ChestLimitedDef, and
 * toCategories expands rewardCategories into an array of ChestRewardCategory per category name.
 * rewardUrns stays a raw object. After construction the chest is read-only, and every property
 * returns what the constructor stored.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// A chest: names and art, prices of one and of a pack, its reward categories, and whether it is limited or for the tutorial.
	/// </summary>
	public class ChestDef {
		public ChestDef(object value) {
			this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			if (global::haxe.root.Reflect.hasField(value, "desc")) {
				this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			}
			this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			if (global::haxe.root.Reflect.hasField(value, "smallIcon")) {
				this._smallIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "smallIcon", 1827435488, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "buyCost")) {
				// buyCost and packCost share one conversion: field names stay the keys and amounts
				// go through Runtime.toInt. The default(...) argument is null and only fixes the
				// dictionary's type arguments.
				this._buyCost = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "buyCost", 185780403, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			if (global::haxe.root.Reflect.hasField(value, "packCost")) {
				this._packCost = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "packCost", 629580230, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			if (global::haxe.root.Reflect.hasField(value, "packAmount")) {
				// packAmount, boost, userCount and rewardCount are plain ints, so an absent field
				// reads as 0 and cannot be told from an explicit zero.
				this._packAmount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "packAmount", 396330385, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "boost")) {
				this._boost = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "boost", 922232611, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "limited")) {
				// limited is constructed directly rather than through ViewTools.toView, so a value
				// that is present but null is still passed to the ChestLimitedDef constructor
				// instead of leaving the field null.
				this._limited = new global::lanvetor.rambo.defData.ChestLimitedDef(global::haxe.lang.Runtime.getField(value, "limited", 250870874, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "tutorial")) {
				// tutorial is a plain bool, so an absent field reads as false.
				this._tutorial = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "tutorial", 45453214, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "userCount")) {
				this._userCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "userCount", 1949692548, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "rewardCount")) {
				this._rewardCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "rewardCount", 1485948640, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "rewardCategories")) {
				this._rewardCategories = toCategories(global::haxe.lang.Runtime.getField(value, "rewardCategories", 2097871659, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "rewardUrns")) {
				// rewardUrns is not converted; consumers get the raw object and interpret it
				// themselves.
				this._rewardUrns = global::haxe.lang.Runtime.getField(value, "rewardUrns", 331612913, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "prefab")) {
				this._prefab = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "prefab", 783733380, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "free")) {
				// free is kept as a bool?, unlike tutorial, so callers can tell a missing flag
				// (null) from an explicit false.
				this._free = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "free", 1136827564, true));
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
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _buyCost;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> buyCost {
			get {
				return this._buyCost;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _packCost;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> packCost {
			get {
				return this._packCost;
			}
		}
		
		
		protected int _packAmount;
		
		public int packAmount {
			get {
				return this._packAmount;
			}
		}
		
		
		protected int _boost;
		
		public int boost {
			get {
				return this._boost;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.ChestLimitedDef _limited;
		
		public global::lanvetor.rambo.defData.ChestLimitedDef limited {
			get {
				return this._limited;
			}
		}
		
		
		protected bool _tutorial;
		
		public bool tutorial {
			get {
				return this._tutorial;
			}
		}
		
		
		protected int _userCount;
		
		public int userCount {
			get {
				return this._userCount;
			}
		}
		
		
		protected int _rewardCount;
		
		public int rewardCount {
			get {
				return this._rewardCount;
			}
		}
		
		
		/// <summary>
		/// rewardCategories is null when the source has no such field, and an empty dictionary when
		/// the field is an object with no members.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChestRewardCategory[]> _rewardCategories;
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChestRewardCategory[]> rewardCategories {
			get {
				return this._rewardCategories;
			}
		}
		
		
		protected object _rewardUrns;
		
		public object rewardUrns {
			get {
				return this._rewardUrns;
			}
		}
		
		
		protected string _prefab;
		
		public string prefab {
			get {
				return this._prefab;
			}
		}
		
		
		protected bool? _free;
		
		public bool? free {
			get {
				return this._free;
			}
		}
		
		
		
		/// <summary>
		/// Reads the reward categories: category name to its entries.
		/// </summary>
		protected static global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChestRewardCategory[]> toCategories(object value) {
			// Each member of the object becomes one entry: its name is the key and its array value
			// becomes ChestRewardCategory objects in the same order. For example, a member x
			// holding three elements and a member y holding one give x→3 categories and y→1.
			global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChestRewardCategory[]> categories = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChestRewardCategory[]>();
			global::haxe.root.Array keys = global::haxe.root.Reflect.fields(value);
			int index = 0;
			while (index < keys.length) {
				string key = global::haxe.lang.Runtime.toString(keys.__get(index));
				index++;
				// Every member value must be a runtime array; any other non-null value makes this
				// cast throw InvalidCastException.
				global::haxe.root.Array entries = (global::haxe.root.Array) global::haxe.root.Reflect.field(value, key);
				global::lanvetor.rambo.defData.ChestRewardCategory[] list = new global::lanvetor.rambo.defData.ChestRewardCategory[entries.length];
				for (int i = 0; i < entries.length; i++) {
					list[i] = new global::lanvetor.rambo.defData.ChestRewardCategory(entries.__get(i));
				}
				// Add throws ArgumentException on a repeated key; the keys come from the field
				// names of a single object.
				categories.Add(key, list);
			}
			return categories;
		}
		
		
	}
}
