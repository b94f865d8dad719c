/*
 * Builds a read-only record of a unit's settings from a dynamic object, reading every value once
 * in the constructor through the haxe.lang.Runtime and Reflect helpers. Ten fields are read
 * without a presence check: attackRange, attackTime, battleType, cellSize, icon, moveSpeed, name,
 * prefabId, shotDelay and smallIcon. Every other field is first tested with Reflect.hasField and
 * left null when the key is missing, which is why those properties are Nullable<int> or a string
 * that may be null. Each public property calls a protected _get_ method, and that method returns a
 * protected field, so subclasses can reach the stored values while outside code can only read
 * them.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class UnitDefBase {
		
		/// <summary>
		/// The reads are independent of one another, so their order does not matter. Each value is
		/// converted on its own, and no field is derived from or checked against another.
		/// </summary>
		public UnitDefBase(object value) {
			if (global::haxe.root.Reflect.hasField(value, "aggroRange")) {
				// hasField tests whether the key exists, not what it holds. An absent aggroRange
				// therefore stays an empty Nullable rather than becoming 0.
				this._aggroRange = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "aggroRange", 471702047, true));
			}
			
			// Required numbers are fetched as double with getField_f and then cast to int, which
			// truncates toward zero. For example, 2.9 becomes 2 and -2.9 becomes -2. The same
			// applies to attackTime, cellSize, moveSpeed and shotDelay.
			this._attackRange = ((int) (global::haxe.lang.Runtime.getField_f(value, "attackRange", 198141141, true)) );
			if (global::haxe.root.Reflect.hasField(value, "attackRangeMax")) {
				// attackRangeMax is optional and is never compared with attackRange here, so a
				// maximum below attackRange is kept exactly as given.
				this._attackRangeMax = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "attackRangeMax", 636244175, true));
			}
			
			this._attackTime = ((int) (global::haxe.lang.Runtime.getField_f(value, "attackTime", 119764981, true)) );
			// A required string goes through Runtime.toString rather than a cast, and the same
			// holds for icon, name, prefabId and smallIcon.
			this._battleType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "battleType", 1517674514, true));
			if (global::haxe.root.Reflect.hasField(value, "burst")) {
				// burst, burstRange and burstReload are each tested separately, so any subset of
				// them may be set. A reader must check HasValue on each one rather than infer one
				// from another.
				this._burst = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "burst", 988919200, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "burstRange")) {
				this._burstRange = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "burstRange", 69532669, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "burstReload")) {
				this._burstReload = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "burstReload", 1753576729, true));
			}
			
			this._cellSize = ((int) (global::haxe.lang.Runtime.getField_f(value, "cellSize", 460875651, true)) );
			if (global::haxe.root.Reflect.hasField(value, "damageAngle")) {
				// The four damage fields are independent optionals, and none takes a default from
				// another. For example, damageRange stays null when it is missing even if
				// damageRangeUnit is present.
				this._damageAngle = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "damageAngle", 54407396, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "damageDist")) {
				this._damageDist = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "damageDist", 707364725, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "damageRange")) {
				this._damageRange = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "damageRange", 1148949198, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "damageRangeUnit")) {
				this._damageRangeUnit = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "damageRangeUnit", 1941637234, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "deployCost")) {
				this._deployCost = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "deployCost", 556560404, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "healRange")) {
				this._healRange = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "healRange", 712227701, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "hitHeal")) {
				this._hitHeal = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "hitHeal", 1519436059, true));
			}
			
			this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			this._moveSpeed = ((int) (global::haxe.lang.Runtime.getField_f(value, "moveSpeed", 1060136630, true)) );
			this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			if (global::haxe.root.Reflect.hasField(value, "openGraph")) {
				// openGraph is the only optional string. Its absence shows as a null reference
				// rather than an empty Nullable, so readers test it against null.
				this._openGraph = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "openGraph", 219119396, true));
			}
			
			this._prefabId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "prefabId", 1744026495, true));
			if (global::haxe.root.Reflect.hasField(value, "priority")) {
				// priority, projectileSpeed, spread and both target periods follow the same rule:
				// each is read only when its key exists and otherwise keeps its default of null.
				this._priority = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "priority", 993950564, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "projectileSpeed")) {
				this._projectileSpeed = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "projectileSpeed", 407925982, true));
			}
			
			this._shotDelay = ((int) (global::haxe.lang.Runtime.getField_f(value, "shotDelay", 1383671849, true)) );
			this._smallIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "smallIcon", 1827435488, true));
			if (global::haxe.root.Reflect.hasField(value, "spread")) {
				this._spread = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "spread", 1133691507, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "targetSearchPeriod")) {
				this._targetSearchPeriod = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "targetSearchPeriod", 1768449914, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "targetUpdatePeriod")) {
				this._targetUpdatePeriod = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "targetUpdatePeriod", 82214107, true));
			}
			
		}
		
		
		/// <summary>
		/// This property returns null when the source object had no targetUpdatePeriod key. Every
		/// Nullable property in this class follows that rule, while the plain int and string
		/// properties were read without a check.
		/// </summary>
		public global::System.Nullable<int> targetUpdatePeriod {
			get {
				return this._get_targetUpdatePeriod();
			}
			
		}
		
		
		public global::System.Nullable<int> targetSearchPeriod {
			get {
				return this._get_targetSearchPeriod();
			}
			
		}
		
		
		public global::System.Nullable<int> spread {
			get {
				return this._get_spread();
			}
			
		}
		
		
		public string smallIcon {
			get {
				return this._get_smallIcon();
			}
			
		}
		
		
		public int shotDelay {
			get {
				return this._get_shotDelay();
			}
			
		}
		
		
		public global::System.Nullable<int> projectileSpeed {
			get {
				return this._get_projectileSpeed();
			}
			
		}
		
		
		public global::System.Nullable<int> priority {
			get {
				return this._get_priority();
			}
			
		}
		
		
		public string prefabId {
			get {
				return this._get_prefabId();
			}
			
		}
		
		
		public string openGraph {
			get {
				return this._get_openGraph();
			}
			
		}
		
		
		public string name {
			get {
				return this._get_name();
			}
			
		}
		
		
		public int moveSpeed {
			get {
				return this._get_moveSpeed();
			}
			
		}
		
		
		public string icon {
			get {
				return this._get_icon();
			}
			
		}
		
		
		public global::System.Nullable<int> hitHeal {
			get {
				return this._get_hitHeal();
			}
			
		}
		
		
		public global::System.Nullable<int> healRange {
			get {
				return this._get_healRange();
			}
			
		}
		
		
		public global::System.Nullable<int> deployCost {
			get {
				return this._get_deployCost();
			}
			
		}
		
		
		public global::System.Nullable<int> damageRangeUnit {
			get {
				return this._get_damageRangeUnit();
			}
			
		}
		
		
		public global::System.Nullable<int> damageRange {
			get {
				return this._get_damageRange();
			}
			
		}
		
		
		public global::System.Nullable<int> damageDist {
			get {
				return this._get_damageDist();
			}
			
		}
		
		
		public global::System.Nullable<int> damageAngle {
			get {
				return this._get_damageAngle();
			}
			
		}
		
		
		public int cellSize {
			get {
				return this._get_cellSize();
			}
			
		}
		
		
		public global::System.Nullable<int> burstReload {
			get {
				return this._get_burstReload();
			}
			
		}
		
		
		public global::System.Nullable<int> burstRange {
			get {
				return this._get_burstRange();
			}
			
		}
		
		
		public global::System.Nullable<int> burst {
			get {
				return this._get_burst();
			}
			
		}
		
		
		public string battleType {
			get {
				return this._get_battleType();
			}
			
		}
		
		
		public int attackTime {
			get {
				return this._get_attackTime();
			}
			
		}
		
		
		public global::System.Nullable<int> attackRangeMax {
			get {
				return this._get_attackRangeMax();
			}
			
		}
		
		
		public int attackRange {
			get {
				return this._get_attackRange();
			}
			
		}
		
		
		public global::System.Nullable<int> aggroRange {
			get {
				return this._get_aggroRange();
			}
			
		}
		
		
		/// <summary>
		/// The protected getters back the public properties one to one. Each returns its stored
		/// field unchanged, with no defaulting or validation, so a null read from here means the
		/// key was absent at construction.
		/// </summary>
		protected global::System.Nullable<int> _get_aggroRange() {
			return this._aggroRange;
		}
		
		
		protected int _get_attackRange() {
			return this._attackRange;
		}
		
		
		protected global::System.Nullable<int> _get_attackRangeMax() {
			return this._attackRangeMax;
		}
		
		
		protected int _get_attackTime() {
			return this._attackTime;
		}
		
		
		protected string _get_battleType() {
			return this._battleType;
		}
		
		
		protected global::System.Nullable<int> _get_burst() {
			return this._burst;
		}
		
		
		protected global::System.Nullable<int> _get_burstRange() {
			return this._burstRange;
		}
		
		
		protected global::System.Nullable<int> _get_burstReload() {
			return this._burstReload;
		}
		
		
		protected int _get_cellSize() {
			return this._cellSize;
		}
		
		
		protected global::System.Nullable<int> _get_damageAngle() {
			return this._damageAngle;
		}
		
		
		protected global::System.Nullable<int> _get_damageDist() {
			return this._damageDist;
		}
		
		
		protected global::System.Nullable<int> _get_damageRange() {
			return this._damageRange;
		}
		
		
		protected global::System.Nullable<int> _get_damageRangeUnit() {
			return this._damageRangeUnit;
		}
		
		
		protected global::System.Nullable<int> _get_deployCost() {
			return this._deployCost;
		}
		
		
		protected global::System.Nullable<int> _get_healRange() {
			return this._healRange;
		}
		
		
		protected global::System.Nullable<int> _get_hitHeal() {
			return this._hitHeal;
		}
		
		
		protected string _get_icon() {
			return this._icon;
		}
		
		
		protected int _get_moveSpeed() {
			return this._moveSpeed;
		}
		
		
		protected string _get_name() {
			return this._name;
		}
		
		
		protected string _get_openGraph() {
			return this._openGraph;
		}
		
		
		protected string _get_prefabId() {
			return this._prefabId;
		}
		
		
		protected global::System.Nullable<int> _get_priority() {
			return this._priority;
		}
		
		
		protected global::System.Nullable<int> _get_projectileSpeed() {
			return this._projectileSpeed;
		}
		
		
		protected int _get_shotDelay() {
			return this._shotDelay;
		}
		
		
		protected string _get_smallIcon() {
			return this._smallIcon;
		}
		
		
		protected global::System.Nullable<int> _get_spread() {
			return this._spread;
		}
		
		
		protected global::System.Nullable<int> _get_targetSearchPeriod() {
			return this._targetSearchPeriod;
		}
		
		
		protected global::System.Nullable<int> _get_targetUpdatePeriod() {
			return this._targetUpdatePeriod;
		}
		
		
		 /// <summary>
		 /// Within this class the backing fields are written only by the constructor. Because they
		 /// are protected, a subclass can still assign them, and the matching property would then
		 /// report the new value.
		 /// </summary>
		 protected global::System.Nullable<int> _aggroRange;
		
		 protected int _attackRange;
		
		 protected global::System.Nullable<int> _attackRangeMax;
		
		 protected int _attackTime;
		
		 protected string _battleType;
		
		 protected global::System.Nullable<int> _burst;
		
		 protected global::System.Nullable<int> _burstRange;
		
		 protected global::System.Nullable<int> _burstReload;
		
		 protected int _cellSize;
		
		 protected global::System.Nullable<int> _damageAngle;
		
		 protected global::System.Nullable<int> _damageDist;
		
		 protected global::System.Nullable<int> _damageRange;
		
		 protected global::System.Nullable<int> _damageRangeUnit;
		
		 protected global::System.Nullable<int> _deployCost;
		
		 protected global::System.Nullable<int> _healRange;
		
		 protected global::System.Nullable<int> _hitHeal;
		
		 protected string _icon;
		
		 protected int _moveSpeed;
		
		 protected string _name;
		
		 protected string _openGraph;
		
		 protected string _prefabId;
		
		 protected global::System.Nullable<int> _priority;
		
		 protected global::System.Nullable<int> _projectileSpeed;
		
		 protected int _shotDelay;
		
		 protected string _smallIcon;
		
		 protected global::System.Nullable<int> _spread;
		
		 protected global::System.Nullable<int> _targetSearchPeriod;
		
		 protected global::System.Nullable<int> _targetUpdatePeriod;
		
	}
}
