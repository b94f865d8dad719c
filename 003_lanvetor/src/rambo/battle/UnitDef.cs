/*
 * Describes one unit or hero type for the battle and turns its raw numbers into the units the
 * simulation works in. The constructor sets defaults, and hxUnserialize reads the converter's
 * values in a fixed order. init then checks the type, picks the constructor from ctorMap, fills
 * the burst defaults, scales distances and speeds, derives the squared ranges and scales each
 * level's health, damage and heal. Until init runs, ctor and the squared fields are null or 0.
 * Every scaling step multiplies in place, so a second init would scale everything again. The
 * remaining methods expose the fields to the runtime's dynamic access by hash.
 */
namespace rambo.battle {
	/// <summary>
	/// Battle definition of a unit or hero type. The converter fills it from the game definitions;
	/// Defs.init scales it to simulation units.
	/// </summary>
	public class UnitDef : global::rambo.battle.EntityDef {
		
		/// <summary>
		/// Builds without defaults, so every field keeps its C# default. priority and cellSize are
		/// 0 here instead of 100 and 1, and levels is null instead of an empty map.
		/// </summary>
		public UnitDef(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Passes EMPTY to the C# base, and the static initializer below runs the EntityDef setup
		/// itself.
		/// </summary>
		public UnitDef() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.battle.UnitDef.__hx_ctor_rambo_battle_UnitDef(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_UnitDef(global::rambo.battle.UnitDef __hx_this) {
			// levels starts as an empty map, not null, so a def with no levels gives init nothing
			// to scale.
			__hx_this.levels = new global::haxe.ds.IntMap();
			__hx_this.isHero = false;
			__hx_this.squadSpeed = 0;
			// Turrets weigh a target's distance by 100 / priority, so 100 is the plain distance.
			__hx_this.priority = 100;
			__hx_this.hitHeal = 0;
			// Units rescan for targets once a second unless the definition says otherwise.
			__hx_this.targetUpdatePeriod = 1000;
			__hx_this.targetSearchPeriod = 1000;
			__hx_this.cellSize = 1;
			// EntityDef's setup runs after the defaults above, so any of these fields it assigns
			// takes its value instead.
			global::rambo.battle.EntityDef.__hx_ctor_rambo_battle_EntityDef(__hx_this);
		}
		
		
		public string prefab;
		
		/// <summary>
		/// cellSize is not touched by init; it keeps the given value, 1 by default.
		/// </summary>
		public int cellSize;
		
		public int speed;
		
		public int rangeMin;
		
		public int rangeMax;
		
		public int aggroRange;
		
		public int deployCost;
		
		/// <summary>
		/// period is not scaled by init. It also becomes burstReload when that is 0 or less.
		/// </summary>
		public int period;
		
		public int shotDelay;
		
		public int projectileSpeed;
		
		public int damageRange;
		
		public int damageDist;
		
		public int damageAngle;
		
		public int healRange;
		
		public int damageRangeUnit;
		
		/// <summary>
		/// init raises burstLength to at least 1.
		/// </summary>
		public int burstLength;
		
		public int burstReload;
		
		public int spread;
		
		/// <summary>
		/// init scales neither targetSearchPeriod nor targetUpdatePeriod; both keep their given
		/// values.
		/// </summary>
		public int targetSearchPeriod;
		
		public int targetUpdatePeriod;
		
		public int hitHeal;
		
		public int priority;
		
		public int squadSpeed;
		
		public bool isHero;
		
		/// <summary>
		/// The values are UnitLevelDef, as init casts them. init multiplies their health, damage
		/// and heal in place.
		/// </summary>
		public global::haxe.ds.IntMap levels;
		
		/// <summary>
		/// This is the square of the scaled rangeMax, computed by init, and the other Sq fields
		/// come from aggroRange, healRange, damageRange and damageRangeUnit the same way. A scaled
		/// range must stay at or below 46340 for its square to fit in an int.
		/// </summary>
		public int rangeMaxSq;
		
		public int aggroRangeSq;
		
		public int healRangeSq;
		
		public int damageRangeSq;
		
		public int damageRangeUnitSq;
		
		/// <summary>
		/// This is the function init takes from ctorMap for this def's type. It stays null until
		/// init runs.
		/// </summary>
		public global::haxe.lang.Function ctor;
		
		/// <summary>
		/// Constructors by battle type. Each takes (def, level, posX, posY, squadId, id, levelDef).
		/// </summary>
		public static global::haxe.ds.StringMap ctorMap = global::rambo.battle.UnitDef_ctor__Fun.createMap();
		
		/// <summary>
		/// Run once, from Defs.init. Distances and speeds arrive in hundredths of a map cell and become
		/// sub-units (8 per cell): 500 becomes 40. Level health, damage and heal become hundredths of a
		/// point, as the simulation keeps them. Example: rangeMax 500 gives rangeMax 40 and rangeMaxSq
		/// 1600.
		/// </summary>
		public override void init(string name, global::rambo.battle.Defs defs) {
			// The base init runs first, and type is checked only after it.
			base.init(name, defs);
			// A null type and a type missing from ctorMap both end here with one message naming
			// the type and the def, so a bad def stops loading at this point.
			if (( (this.type == null) || !(global::rambo.battle.UnitDef.ctorMap.exists(this.type)) )) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("invalid unit type ", this.type), " in unit def "), name));
			}
			
			this.ctor = ((global::haxe.lang.Function) (global::rambo.battle.UnitDef.ctorMap.get(this.type)) );
			// A unit without bursts fires single shots, one every period.
			if (( this.burstLength < 1 )) {
				this.burstLength = 1;
			}
			
			// burstReload falls back to period, which is never scaled, so a period of 800 gives a
			// reload of 800.
			if (( this.burstReload <= 0 )) {
				this.burstReload = this.period;
			}
			
			// Each value is multiplied by 8 before dividing by 100, so the integer division
			// truncates only once. 150 becomes 12, and any value below 13 becomes 0. The raw value
			// is overwritten.
			this.speed = ( ( this.speed * 8 ) / 100 );
			this.projectileSpeed = ( ( this.projectileSpeed * 8 ) / 100 );
			this.rangeMin = ( ( this.rangeMin * 8 ) / 100 );
			this.rangeMax = ( ( this.rangeMax * 8 ) / 100 );
			// A unit without a separate maximum range shoots as far as its attack range.
			if (( this.rangeMax < this.rangeMin )) {
				this.rangeMax = this.rangeMin;
			}
			
			this.aggroRange = ( ( this.aggroRange * 8 ) / 100 );
			this.damageRange = ( ( this.damageRange * 8 ) / 100 );
			this.damageDist = ( ( this.damageDist * 8 ) / 100 );
			this.healRange = ( ( this.healRange * 8 ) / 100 );
			this.damageRangeUnit = ( ( this.damageRangeUnit * 8 ) / 100 );
			this.spread = ( ( this.spread * 8 ) / 100 );
			// The squares use the scaled values. For example, aggroRange 1000 scales to 80, and
			// aggroRangeSq becomes 6400.
			this.rangeMaxSq = ( this.rangeMax * this.rangeMax );
			this.aggroRangeSq = ( this.aggroRange * this.aggroRange );
			this.healRangeSq = ( this.healRange * this.healRange );
			this.damageRangeSq = ( this.damageRange * this.damageRange );
			this.damageRangeUnitSq = ( this.damageRangeUnit * this.damageRangeUnit );
			// The loop is skipped when levels is null, for instance after reading a null map.
			if (( this.levels != null )) {
				// Walks the map's values through the runtime's dynamic hasNext and next calls.
				// Each value must be a UnitLevelDef, or the cast throws InvalidCastException.
				object it = new global::haxe.ds._IntMap.IntMapValueIterator(((global::haxe.ds.IntMap) (this.levels) ));
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(it, "hasNext", 407283053, null))) {
					global::rambo.battle.UnitLevelDef lv = ((global::rambo.battle.UnitLevelDef) (global::haxe.lang.Runtime.callField(it, "next", 1224901875, null)) );
					// The change is made in place on the level object, so a health of 250 becomes
					// 25000.
					lv.health *= 100;
					lv.damage *= 100;
					lv.heal *= 100;
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Writes the definition as it came from the converter. The constructor and the squared
		/// ranges are not written: init rebuilds them after reading.
		/// </summary>
		public override void hxSerialize(global::haxe.Serializer s) {
			// The base fields go first. Every value after them must be written in exactly the
			// order hxUnserialize reads it, because the stream carries no field names for these
			// values.
			base.hxSerialize(s);
			s.serialize(this.prefab);
			s.serialize(this.cellSize);
			s.serialize(this.speed);
			s.serialize(this.rangeMin);
			s.serialize(this.rangeMax);
			s.serialize(this.aggroRange);
			s.serialize(this.deployCost);
			s.serialize(this.period);
			s.serialize(this.shotDelay);
			s.serialize(this.projectileSpeed);
			s.serialize(this.damageRange);
			s.serialize(this.damageDist);
			s.serialize(this.damageAngle);
			s.serialize(this.healRange);
			s.serialize(this.damageRangeUnit);
			s.serialize(this.burstLength);
			s.serialize(this.burstReload);
			s.serialize(this.spread);
			s.serialize(this.targetSearchPeriod);
			s.serialize(this.targetUpdatePeriod);
			s.serialize(this.hitHeal);
			s.serialize(this.priority);
			s.serialize(this.squadSpeed);
			s.serialize(this.isHero);
			s.serialize(this.levels);
		}
		
		
		/// <summary>
		/// Reads in the same order that hxSerialize writes. A field added to one method must go at
		/// the same position in the other. ctor and the squared ranges keep whatever values they
		/// had until init runs.
		/// </summary>
		public override void hxUnserialize(global::haxe.Unserializer s) {
			base.hxUnserialize(s);
			// prefab goes through Runtime.toString, the ints through Runtime.toInt and isHero
			// through Runtime.toBool.
			this.prefab = global::haxe.lang.Runtime.toString(s.unserialize());
			this.cellSize = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.speed = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.rangeMin = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.rangeMax = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.aggroRange = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.deployCost = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.period = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.shotDelay = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.projectileSpeed = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageRange = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageDist = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageAngle = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.healRange = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageRangeUnit = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.burstLength = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.burstReload = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.spread = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.targetSearchPeriod = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.targetUpdatePeriod = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.hitHeal = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.priority = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.squadSpeed = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.isHero = global::haxe.lang.Runtime.toBool(s.unserialize());
			// levels is cast, so a value that is not a map throws InvalidCastException. A null map
			// is accepted, and init's null check allows for it.
			this.levels = ((global::haxe.ds.IntMap) (s.unserialize()) );
		}
		
		
		/// <summary>
		/// Covers every int field, including the squared ranges. Each double is truncated toward
		/// zero and the original value is returned, so setting speed to 12.8 stores 12. prefab,
		/// isHero, levels and ctor have no case here and go to the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 460875651:
				{
					this.cellSize = ((int) (value) );
					return value;
				}
				
				
				case 23697287:
				{
					this.speed = ((int) (value) );
					return value;
				}
				
				
				case 1184733141:
				{
					this.rangeMin = ((int) (value) );
					return value;
				}
				
				
				case 1184731367:
				{
					this.rangeMax = ((int) (value) );
					return value;
				}
				
				
				case 471702047:
				{
					this.aggroRange = ((int) (value) );
					return value;
				}
				
				
				case 556560404:
				{
					this.deployCost = ((int) (value) );
					return value;
				}
				
				
				case 991650049:
				{
					this.period = ((int) (value) );
					return value;
				}
				
				
				case 1383671849:
				{
					this.shotDelay = ((int) (value) );
					return value;
				}
				
				
				case 407925982:
				{
					this.projectileSpeed = ((int) (value) );
					return value;
				}
				
				
				case 1148949198:
				{
					this.damageRange = ((int) (value) );
					return value;
				}
				
				
				case 707364725:
				{
					this.damageDist = ((int) (value) );
					return value;
				}
				
				
				case 54407396:
				{
					this.damageAngle = ((int) (value) );
					return value;
				}
				
				
				case 712227701:
				{
					this.healRange = ((int) (value) );
					return value;
				}
				
				
				case 1941637234:
				{
					this.damageRangeUnit = ((int) (value) );
					return value;
				}
				
				
				case 61716134:
				{
					this.burstLength = ((int) (value) );
					return value;
				}
				
				
				case 1753576729:
				{
					this.burstReload = ((int) (value) );
					return value;
				}
				
				
				case 1133691507:
				{
					this.spread = ((int) (value) );
					return value;
				}
				
				
				case 1768449914:
				{
					this.targetSearchPeriod = ((int) (value) );
					return value;
				}
				
				
				case 82214107:
				{
					this.targetUpdatePeriod = ((int) (value) );
					return value;
				}
				
				
				case 1519436059:
				{
					this.hitHeal = ((int) (value) );
					return value;
				}
				
				
				case 993950564:
				{
					this.priority = ((int) (value) );
					return value;
				}
				
				
				case 1945794157:
				{
					this.squadSpeed = ((int) (value) );
					return value;
				}
				
				
				case 1439768933:
				{
					this.rangeMaxSq = ((int) (value) );
					return value;
				}
				
				
				case 307226781:
				{
					this.aggroRangeSq = ((int) (value) );
					return value;
				}
				
				
				case 2071038835:
				{
					this.healRangeSq = ((int) (value) );
					return value;
				}
				
				
				case 144747276:
				{
					this.damageRangeSq = ((int) (value) );
					return value;
				}
				
				
				case 518246832:
				{
					this.damageRangeUnitSq = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// This is the full dynamic setter. Setting a raw field here does not run init again, so
		/// values set this way are used exactly as given and the squared ranges are not recomputed.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 783733380:
				{
					this.prefab = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 460875651:
				{
					this.cellSize = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 23697287:
				{
					this.speed = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1184733141:
				{
					this.rangeMin = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1184731367:
				{
					this.rangeMax = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 471702047:
				{
					this.aggroRange = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 556560404:
				{
					this.deployCost = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 991650049:
				{
					this.period = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1383671849:
				{
					this.shotDelay = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 407925982:
				{
					this.projectileSpeed = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1148949198:
				{
					this.damageRange = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 707364725:
				{
					this.damageDist = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 54407396:
				{
					this.damageAngle = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 712227701:
				{
					this.healRange = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1941637234:
				{
					this.damageRangeUnit = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 61716134:
				{
					this.burstLength = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1753576729:
				{
					this.burstReload = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1133691507:
				{
					this.spread = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1768449914:
				{
					this.targetSearchPeriod = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 82214107:
				{
					this.targetUpdatePeriod = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1519436059:
				{
					this.hitHeal = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 993950564:
				{
					this.priority = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1945794157:
				{
					this.squadSpeed = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				// isHero has no numeric path and goes through Runtime.toBool.
				case 1651637508:
				{
					this.isHero = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				
				
				case 609205871:
				{
					this.levels = ((global::haxe.ds.IntMap) (value) );
					return value;
				}
				
				
				case 1439768933:
				{
					this.rangeMaxSq = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 307226781:
				{
					this.aggroRangeSq = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 2071038835:
				{
					this.healRangeSq = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 144747276:
				{
					this.damageRangeSq = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 518246832:
				{
					this.damageRangeUnitSq = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				// Setting ctor here replaces the function that init looked up in ctorMap for this
				// type.
				case 1103660564:
				{
					this.ctor = ((global::haxe.lang.Function) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns the stored value, boxed for ints and bools. After init, the distance fields hold
		/// sub-units instead of the hundredths the definition gave.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 783733380:
				{
					return this.prefab;
				}
				
				
				case 460875651:
				{
					return this.cellSize;
				}
				
				
				case 23697287:
				{
					return this.speed;
				}
				
				
				case 1184733141:
				{
					return this.rangeMin;
				}
				
				
				case 1184731367:
				{
					return this.rangeMax;
				}
				
				
				case 471702047:
				{
					return this.aggroRange;
				}
				
				
				case 556560404:
				{
					return this.deployCost;
				}
				
				
				case 991650049:
				{
					return this.period;
				}
				
				
				case 1383671849:
				{
					return this.shotDelay;
				}
				
				
				case 407925982:
				{
					return this.projectileSpeed;
				}
				
				
				case 1148949198:
				{
					return this.damageRange;
				}
				
				
				case 707364725:
				{
					return this.damageDist;
				}
				
				
				case 54407396:
				{
					return this.damageAngle;
				}
				
				
				case 712227701:
				{
					return this.healRange;
				}
				
				
				case 1941637234:
				{
					return this.damageRangeUnit;
				}
				
				
				case 61716134:
				{
					return this.burstLength;
				}
				
				
				case 1753576729:
				{
					return this.burstReload;
				}
				
				
				case 1133691507:
				{
					return this.spread;
				}
				
				
				case 1768449914:
				{
					return this.targetSearchPeriod;
				}
				
				
				case 82214107:
				{
					return this.targetUpdatePeriod;
				}
				
				
				case 1519436059:
				{
					return this.hitHeal;
				}
				
				
				case 993950564:
				{
					return this.priority;
				}
				
				
				case 1945794157:
				{
					return this.squadSpeed;
				}
				
				
				case 1651637508:
				{
					return this.isHero;
				}
				
				
				case 609205871:
				{
					return this.levels;
				}
				
				
				case 1439768933:
				{
					return this.rangeMaxSq;
				}
				
				
				case 307226781:
				{
					return this.aggroRangeSq;
				}
				
				
				case 2071038835:
				{
					return this.healRangeSq;
				}
				
				
				case 144747276:
				{
					return this.damageRangeSq;
				}
				
				
				case 518246832:
				{
					return this.damageRangeUnitSq;
				}
				
				
				case 1103660564:
				{
					return this.ctor;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// This is the numeric read path for the int fields only. prefab, isHero, levels and ctor
		/// fall through to the base class.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 460875651:
				{
					return ((double) (this.cellSize) );
				}
				
				
				case 23697287:
				{
					return ((double) (this.speed) );
				}
				
				
				case 1184733141:
				{
					return ((double) (this.rangeMin) );
				}
				
				
				case 1184731367:
				{
					return ((double) (this.rangeMax) );
				}
				
				
				case 471702047:
				{
					return ((double) (this.aggroRange) );
				}
				
				
				case 556560404:
				{
					return ((double) (this.deployCost) );
				}
				
				
				case 991650049:
				{
					return ((double) (this.period) );
				}
				
				
				case 1383671849:
				{
					return ((double) (this.shotDelay) );
				}
				
				
				case 407925982:
				{
					return ((double) (this.projectileSpeed) );
				}
				
				
				case 1148949198:
				{
					return ((double) (this.damageRange) );
				}
				
				
				case 707364725:
				{
					return ((double) (this.damageDist) );
				}
				
				
				case 54407396:
				{
					return ((double) (this.damageAngle) );
				}
				
				
				case 712227701:
				{
					return ((double) (this.healRange) );
				}
				
				
				case 1941637234:
				{
					return ((double) (this.damageRangeUnit) );
				}
				
				
				case 61716134:
				{
					return ((double) (this.burstLength) );
				}
				
				
				case 1753576729:
				{
					return ((double) (this.burstReload) );
				}
				
				
				case 1133691507:
				{
					return ((double) (this.spread) );
				}
				
				
				case 1768449914:
				{
					return ((double) (this.targetSearchPeriod) );
				}
				
				
				case 82214107:
				{
					return ((double) (this.targetUpdatePeriod) );
				}
				
				
				case 1519436059:
				{
					return ((double) (this.hitHeal) );
				}
				
				
				case 993950564:
				{
					return ((double) (this.priority) );
				}
				
				
				case 1945794157:
				{
					return ((double) (this.squadSpeed) );
				}
				
				
				case 1439768933:
				{
					return ((double) (this.rangeMaxSq) );
				}
				
				
				case 307226781:
				{
					return ((double) (this.aggroRangeSq) );
				}
				
				
				case 2071038835:
				{
					return ((double) (this.healRangeSq) );
				}
				
				
				case 144747276:
				{
					return ((double) (this.damageRangeSq) );
				}
				
				
				case 518246832:
				{
					return ((double) (this.damageRangeUnitSq) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// This class's names go first, in reverse of declaration order starting with ctor,
		/// followed by the EntityDef names from the base.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("ctor");
			baseArr.push("damageRangeUnitSq");
			baseArr.push("damageRangeSq");
			baseArr.push("healRangeSq");
			baseArr.push("aggroRangeSq");
			baseArr.push("rangeMaxSq");
			baseArr.push("levels");
			baseArr.push("isHero");
			baseArr.push("squadSpeed");
			baseArr.push("priority");
			baseArr.push("hitHeal");
			baseArr.push("targetUpdatePeriod");
			baseArr.push("targetSearchPeriod");
			baseArr.push("spread");
			baseArr.push("burstReload");
			baseArr.push("burstLength");
			baseArr.push("damageRangeUnit");
			baseArr.push("healRange");
			baseArr.push("damageAngle");
			baseArr.push("damageDist");
			baseArr.push("damageRange");
			baseArr.push("projectileSpeed");
			baseArr.push("shotDelay");
			baseArr.push("period");
			baseArr.push("deployCost");
			baseArr.push("aggroRange");
			baseArr.push("rangeMax");
			baseArr.push("rangeMin");
			baseArr.push("speed");
			baseArr.push("cellSize");
			baseArr.push("prefab");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
