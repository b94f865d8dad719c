/*
 * Builds a read-only hero definition from a dynamic object. name, icon, skillId and attackTime are
 * read without a presence check, and every other field is copied only when Reflect.hasField finds
 * it. boost becomes a HeroBoostData, which can later take changes through its Dispatch.
 * restriction becomes a RestrictionsDef through ViewTools.toView, and baseStats stays the raw
 * object.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// A hero: names and art, the skill it brings, its stats and the restriction on getting it.
	/// </summary>
	public class HeroDef {
		public HeroDef(object value) {
			this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			if (global::haxe.root.Reflect.hasField(value, "desc")) {
				this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			}
			this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			if (global::haxe.root.Reflect.hasField(value, "smallIcon")) {
				this._smallIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "smallIcon", 1827435488, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "prefabId")) {
				this._prefabId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "prefabId", 1744026495, true));
			}
			this._skillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "skillId", 857480140, true));
			if (global::haxe.root.Reflect.hasField(value, "baseStats")) {
				// baseStats is stored as the raw object without conversion; readers get whatever
				// structure the source holds.
				this._baseStats = global::haxe.lang.Runtime.getField(value, "baseStats", 334504014, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "squadSpeedPercent")) {
				// squadSpeedPercent is kept as a double?, so an absent value stays null and a
				// fractional percentage is kept whole rather than turned into an int.
				this._squadSpeedPercent = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "squadSpeedPercent", 1082569688, true));
			}
			// attackTime is read as an int without a presence check, unlike the optional burst
			// timings below.
			this._attackTime = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "attackTime", 119764981, true));
			if (global::haxe.root.Reflect.hasField(value, "burst")) {
				// burst and burstReload are int?, so a hero without them reads null, which callers
				// can tell apart from an explicit 0.
				this._burst = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "burst", 988919200, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "burstReload")) {
				this._burstReload = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "burstReload", 1753576729, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "boost")) {
				// boost is built directly, not through toView, so a value that is present but null
				// is still passed to the HeroBoostData constructor instead of leaving the field
				// null.
				this._boost = new global::lanvetor.rambo.defData.HeroBoostData(global::haxe.lang.Runtime.getField(value, "boost", 922232611, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "userCount")) {
				// userCount, moveSpeed, attackRange and partCount are plain ints, so each reads as
				// 0 when its field is missing.
				this._userCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "userCount", 1949692548, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "restriction")) {
				// A restriction that is present but null leaves this field null, because toView
				// skips the factory on null input.
				this._restriction = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.defData.RestrictionsDef>(global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true), o => new global::lanvetor.rambo.defData.RestrictionsDef(o));
			}
			if (global::haxe.root.Reflect.hasField(value, "moveSpeed")) {
				this._moveSpeed = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "moveSpeed", 1060136630, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "attackRange")) {
				this._attackRange = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "attackRange", 198141141, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "partCount")) {
				this._partCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "partCount", 960536540, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "tooltipText")) {
				// tooltipText, like prefabId and desc, is an optional string and stays null when
				// absent.
				this._tooltipText = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "tooltipText", 1693311824, true));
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
		
		
		protected string _prefabId;
		
		public string prefabId {
			get {
				return this._prefabId;
			}
		}
		
		
		protected string _skillId;
		
		public string skillId {
			get {
				return this._skillId;
			}
		}
		
		
		protected object _baseStats;
		
		public object baseStats {
			get {
				return this._baseStats;
			}
		}
		
		
		protected double? _squadSpeedPercent;
		
		public double? squadSpeedPercent {
			get {
				return this._squadSpeedPercent;
			}
		}
		
		
		protected int _attackTime;
		
		public int attackTime {
			get {
				return this._attackTime;
			}
		}
		
		
		protected int? _burst;
		
		public int? burst {
			get {
				return this._burst;
			}
		}
		
		
		protected int? _burstReload;
		
		public int? burstReload {
			get {
				return this._burstReload;
			}
		}
		
		
		/// <summary>
		/// The boost property returns this same HeroBoostData instance, so values later changed
		/// through its Dispatch are seen by every reader of this hero.
		/// </summary>
		protected global::lanvetor.rambo.defData.HeroBoostData _boost;
		
		public global::lanvetor.rambo.defData.HeroBoostData boost {
			get {
				return this._boost;
			}
		}
		
		
		protected int _userCount;
		
		public int userCount {
			get {
				return this._userCount;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.RestrictionsDef _restriction;
		
		public global::lanvetor.rambo.defData.RestrictionsDef restriction {
			get {
				return this._restriction;
			}
		}
		
		
		protected int _moveSpeed;
		
		public int moveSpeed {
			get {
				return this._moveSpeed;
			}
		}
		
		
		protected int _attackRange;
		
		public int attackRange {
			get {
				return this._attackRange;
			}
		}
		
		
		protected int _partCount;
		
		public int partCount {
			get {
				return this._partCount;
			}
		}
		
		
		protected string _tooltipText;
		
		public string tooltipText {
			get {
				return this._tooltipText;
			}
		}
		
		
	}
}
