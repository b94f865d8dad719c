/*
 * Holds the tuning of one map object type and prepares it for battle use. Fields are filled either
 * by the Haxe unserializer through hxUnserialize or by name through the __hx_setField methods.
 * init then checks the type and binds the matching constructor function from the shared ctorMap.
 * It also rewrites size, distances, speed and each level's health and damage in place, and adds
 * the squared ranges. Because init converts in place, it must run after every field is filled, and
 * values read back through __hx_getField afterwards are in the converted units. The bound ctor is
 * later invoked with this def, an ObjectState and an id to build the entity.
 */
namespace rambo.battle {
	/// <summary>
	/// Battle definition of a map object type (building, tower, mine, obstacle), with one level entry
	/// per level present on the map.
	/// </summary>
	public class MapObjectDef : global::rambo.battle.EntityDef {
		
		/// <summary>
		/// Leaves every field at its C# default and skips __hx_ctor_rambo_battle_MapObjectDef, so
		/// levels stays null here instead of an empty map; init copes with that through its null
		/// check.
		/// </summary>
		public MapObjectDef(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// The base is built with the empty marker, and the real setup of both this class and
		/// EntityDef happens in the static __hx_ctor call below.
		/// </summary>
		public MapObjectDef() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.battle.MapObjectDef.__hx_ctor_rambo_battle_MapObjectDef(this);
		}
		
		
		/// <summary>
		/// Sets this class's own defaults first and then runs EntityDef's setup on the same object;
		/// every numeric field starts at 0, while destroyedPrefab and ctor stay null.
		/// </summary>
		public static void __hx_ctor_rambo_battle_MapObjectDef(global::rambo.battle.MapObjectDef __hx_this) {
			// Starts with an empty level map, so init's level loop has nothing to scale until
			// entries are added.
			__hx_this.levels = new global::haxe.ds.IntMap();
			__hx_this.burstReload = 0;
			__hx_this.targetThreshold = 0;
			__hx_this.targetUpdatePeriod = 0;
			__hx_this.targetSearchPeriod = 0;
			__hx_this.gunHealth = 0;
			__hx_this.damageAngle = 0;
			__hx_this.damageDist = 0;
			__hx_this.damageRange = 0;
			__hx_this.period = 0;
			__hx_this.projectileSpeed = 0;
			__hx_this.shotDelay = 0;
			__hx_this.rangeMax = 0;
			__hx_this.rangeMin = 0;
			__hx_this.dotPercent = 0;
			__hx_this.spread = 0;
			__hx_this.size = 0;
			// The base setup runs last, after the fields above already hold their starting values.
			global::rambo.battle.EntityDef.__hx_ctor_rambo_battle_EntityDef(__hx_this);
		}
		
		
		public int size;
		
		public string destroyedPrefab;
		
		public int spread;
		
		public int dotPercent;
		
		public int rangeMin;
		
		public int rangeMax;
		
		public int shotDelay;
		
		public int projectileSpeed;
		
		public int period;
		
		public int damageRange;
		
		public int damageDist;
		
		public int damageAngle;
		
		public int gunHealth;
		
		public int targetSearchPeriod;
		
		public int targetUpdatePeriod;
		
		public int targetThreshold;
		
		public int burstReload;
		
		/// <summary>
		/// Level entries keyed by int; init casts every value to MapObjectLevelDef, so a value of
		/// any other type there throws during init.
		/// </summary>
		public global::haxe.ds.IntMap levels;
		
		/// <summary>
		/// Set only by init, after rangeMin, rangeMax and damageRange are converted; writing one of
		/// those base fields later through reflection does not refresh its square.
		/// </summary>
		public int rangeMinSq;
		
		public int rangeMaxSq;
		
		public int damageRangeSq;
		
		/// <summary>
		/// Null until init looks it up in ctorMap by type.
		/// </summary>
		public global::haxe.lang.Function ctor;
		
		/// <summary>
		/// Constructors by battle type. Each takes (def, state, id).
		/// </summary>
		public static global::haxe.ds.StringMap ctorMap = global::rambo.battle.MapObjectDef_ctor__Fun.createMap();
		
		/// <summary>
		/// Run once, from Defs.init. size arrives in map cells and becomes sub-units (8 per cell);
		/// distances and speeds arrive in hundredths of a cell, like the unit defs. Level health and
		/// damage become hundredths of a point. Example: size 3 gives 24; maxRange 900 gives 72.
		/// </summary>
		public override void init(string name, global::rambo.battle.Defs defs) {
			base.init(name, defs);
			// A null type or one missing from ctorMap stops loading with a HaxeException whose
			// message names both the type and this def's name.
			if (( (this.type == null) || !(global::rambo.battle.MapObjectDef.ctorMap.exists(this.type)) )) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("invalid object type ", this.type), " in object def "), name));
			}
			
			// The map values are the MapObjectDef_ctor__Fun instances built by createMap, so this
			// cast holds for every key that passed the check above.
			this.ctor = ((global::haxe.lang.Function) (global::rambo.battle.MapObjectDef.ctorMap.get(this.type)) );
			// Size is scaled by 8 alone, with no division by 100, because it arrives in whole
			// cells and not in hundredths.
			this.size = ( this.size * 8 );
			// Integer division truncates toward zero, so small values can vanish: spread 10 gives
			// 80 / 100 = 0, while spread 150 gives 12.
			this.spread = ( ( this.spread * 8 ) / 100 );
			this.rangeMin = ( ( this.rangeMin * 8 ) / 100 );
			this.rangeMax = ( ( this.rangeMax * 8 ) / 100 );
			this.projectileSpeed = ( ( this.projectileSpeed * 8 ) / 100 );
			this.damageRange = ( ( this.damageRange * 8 ) / 100 );
			this.damageDist = ( ( this.damageDist * 8 ) / 100 );
			// The squares are taken only after conversion, so they are in squared sub-units:
			// rangeMax 72 gives rangeMaxSq 5184. Moving these lines above the conversion would
			// square the raw hundredths instead.
			this.rangeMinSq = ( this.rangeMin * this.rangeMin );
			this.rangeMaxSq = ( this.rangeMax * this.rangeMax );
			this.damageRangeSq = ( this.damageRange * this.damageRange );
			// A def built with the EmptyObject constructor can reach here with levels null; in
			// that case no level is scaled.
			if (( this.levels != null )) {
				object it = new global::haxe.ds._IntMap.IntMapValueIterator(((global::haxe.ds.IntMap) (this.levels) ));
				// The value iterator is driven through Runtime.callField by method name, so each
				// step is a dynamic call to hasNext and next and not a typed one.
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(it, "hasNext", 407283053, null))) {
					global::rambo.battle.MapObjectLevelDef lv = ((global::rambo.battle.MapObjectLevelDef) (global::haxe.lang.Runtime.callField(it, "next", 1224901875, null)) );
					// A level with health 500 and damage 30 becomes 50000 and 3000; the change is
					// made on the stored level object, so the levels map holds the scaled values
					// from then on.
					lv.health *= 100;
					lv.damage *= 100;
				}
				
			}
			
		}
		
		
		/// <summary>
		/// The size in map cells, as the definitions give it, once init has turned it into
		/// sub-units: 24 gives 3.
		/// </summary>
		public virtual int getRealSize() {
			// Integer division; called before init it would divide the raw cell count, so a size
			// of 3 would give 0.
			return ( this.size / 8 );
		}
		
		
		/// <summary>
		/// Writes the definition as it came from the converter; init rebuilds the constructor and the
		/// squared ranges after reading.
		/// </summary>
		public override void hxSerialize(global::haxe.Serializer s) {
			// The base part is written first and hxUnserialize reads it first; the order of the
			// fields below must match hxUnserialize exactly.
			base.hxSerialize(s);
			s.serialize(this.size);
			s.serialize(this.destroyedPrefab);
			s.serialize(this.spread);
			s.serialize(this.dotPercent);
			s.serialize(this.rangeMin);
			s.serialize(this.rangeMax);
			s.serialize(this.shotDelay);
			s.serialize(this.projectileSpeed);
			s.serialize(this.period);
			s.serialize(this.damageRange);
			s.serialize(this.damageDist);
			s.serialize(this.damageAngle);
			s.serialize(this.gunHealth);
			s.serialize(this.targetSearchPeriod);
			s.serialize(this.targetUpdatePeriod);
			s.serialize(this.targetThreshold);
			s.serialize(this.burstReload);
			// levels is written as one map, so its level entries go through the serializer with
			// it.
			s.serialize(this.levels);
		}
		
		
		public override void hxUnserialize(global::haxe.Unserializer s) {
			// Reads each value back from the position hxSerialize wrote it to; adding or moving a
			// field in one method but not the other shifts every later value into the wrong field.
			base.hxUnserialize(s);
			// Runtime.toInt turns the loosely typed value that the unserializer returns into an
			// int.
			this.size = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.destroyedPrefab = global::haxe.lang.Runtime.toString(s.unserialize());
			this.spread = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.dotPercent = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.rangeMin = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.rangeMax = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.shotDelay = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.projectileSpeed = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.period = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageRange = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageDist = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageAngle = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.gunHealth = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.targetSearchPeriod = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.targetUpdatePeriod = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.targetThreshold = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.burstReload = global::haxe.lang.Runtime.toInt(s.unserialize());
			// A value that is not an IntMap fails this cast with an InvalidCastException.
			this.levels = ((global::haxe.ds.IntMap) (s.unserialize()) );
		}
		
		
		/// <summary>
		/// Writes a numeric field picked by the field-name hash that the Haxe runtime passes. Only
		/// the int fields are listed, so destroyedPrefab, levels and ctor fall through to the base
		/// class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 1280549057:
				{
					// The cast truncates toward zero, so 2.9 stores 2, while the method still
					// returns the unconverted value.
					this.size = ((int) (value) );
					return value;
				}
				
				
				case 1133691507:
				{
					this.spread = ((int) (value) );
					return value;
				}
				
				
				case 1154147132:
				{
					this.dotPercent = ((int) (value) );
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
				
				
				case 991650049:
				{
					this.period = ((int) (value) );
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
				
				
				case 318966588:
				{
					this.gunHealth = ((int) (value) );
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
				
				
				case 425934362:
				{
					this.targetThreshold = ((int) (value) );
					return value;
				}
				
				
				case 1753576729:
				{
					this.burstReload = ((int) (value) );
					return value;
				}
				
				
				case 1527988179:
				{
					this.rangeMinSq = ((int) (value) );
					return value;
				}
				
				
				case 1439768933:
				{
					this.rangeMaxSq = ((int) (value) );
					return value;
				}
				
				
				case 144747276:
				{
					this.damageRangeSq = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					// Any hash not matched here, such as a field of EntityDef, is handled by the
					// base class.
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Covers every field, including destroyedPrefab, levels and ctor, and converts ints
		/// through Runtime.toInt. No unit conversion happens here, so values set this way before
		/// init are still converted by init.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1280549057:
				{
					this.size = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1256679229:
				{
					this.destroyedPrefab = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 1133691507:
				{
					this.spread = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1154147132:
				{
					this.dotPercent = global::haxe.lang.Runtime.toInt(value);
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
				
				
				case 991650049:
				{
					this.period = global::haxe.lang.Runtime.toInt(value);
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
				
				
				case 318966588:
				{
					this.gunHealth = global::haxe.lang.Runtime.toInt(value);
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
				
				
				case 425934362:
				{
					this.targetThreshold = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1753576729:
				{
					this.burstReload = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 609205871:
				{
					// A value that is not an IntMap throws an InvalidCastException; null is
					// accepted, and init's level loop then skips it.
					this.levels = ((global::haxe.ds.IntMap) (value) );
					return value;
				}
				
				
				case 1527988179:
				{
					this.rangeMinSq = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1439768933:
				{
					this.rangeMaxSq = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 144747276:
				{
					this.damageRangeSq = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1103660564:
				{
					// Setting ctor directly replaces the function that init bound; a later init
					// call overwrites it again from ctorMap.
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
		/// Reads a field by hash and returns ints boxed as objects; like __hx_setField it covers
		/// levels and ctor, so dynamic code can fetch the bound constructor.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1280549057:
				{
					return this.size;
				}
				
				
				case 1256679229:
				{
					return this.destroyedPrefab;
				}
				
				
				case 1133691507:
				{
					return this.spread;
				}
				
				
				case 1154147132:
				{
					return this.dotPercent;
				}
				
				
				case 1184733141:
				{
					return this.rangeMin;
				}
				
				
				case 1184731367:
				{
					return this.rangeMax;
				}
				
				
				case 1383671849:
				{
					return this.shotDelay;
				}
				
				
				case 407925982:
				{
					return this.projectileSpeed;
				}
				
				
				case 991650049:
				{
					return this.period;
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
				
				
				case 318966588:
				{
					return this.gunHealth;
				}
				
				
				case 1768449914:
				{
					return this.targetSearchPeriod;
				}
				
				
				case 82214107:
				{
					return this.targetUpdatePeriod;
				}
				
				
				case 425934362:
				{
					return this.targetThreshold;
				}
				
				
				case 1753576729:
				{
					return this.burstReload;
				}
				
				
				case 609205871:
				{
					return this.levels;
				}
				
				
				case 1527988179:
				{
					return this.rangeMinSq;
				}
				
				
				case 1439768933:
				{
					return this.rangeMaxSq;
				}
				
				
				case 144747276:
				{
					return this.damageRangeSq;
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
		/// A numeric view of the int fields only; any other name goes to the base class.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 1280549057:
				{
					return ((double) (this.size) );
				}
				
				
				case 1133691507:
				{
					return ((double) (this.spread) );
				}
				
				
				case 1154147132:
				{
					return ((double) (this.dotPercent) );
				}
				
				
				case 1184733141:
				{
					return ((double) (this.rangeMin) );
				}
				
				
				case 1184731367:
				{
					return ((double) (this.rangeMax) );
				}
				
				
				case 1383671849:
				{
					return ((double) (this.shotDelay) );
				}
				
				
				case 407925982:
				{
					return ((double) (this.projectileSpeed) );
				}
				
				
				case 991650049:
				{
					return ((double) (this.period) );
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
				
				
				case 318966588:
				{
					return ((double) (this.gunHealth) );
				}
				
				
				case 1768449914:
				{
					return ((double) (this.targetSearchPeriod) );
				}
				
				
				case 82214107:
				{
					return ((double) (this.targetUpdatePeriod) );
				}
				
				
				case 425934362:
				{
					return ((double) (this.targetThreshold) );
				}
				
				
				case 1753576729:
				{
					return ((double) (this.burstReload) );
				}
				
				
				case 1527988179:
				{
					return ((double) (this.rangeMinSq) );
				}
				
				
				case 1439768933:
				{
					return ((double) (this.rangeMaxSq) );
				}
				
				
				case 144747276:
				{
					return ((double) (this.damageRangeSq) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Adds this class's field names before the base class adds its own, so the list runs from
		/// the last declared field back to size and then continues with the EntityDef fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("ctor");
			baseArr.push("damageRangeSq");
			baseArr.push("rangeMaxSq");
			baseArr.push("rangeMinSq");
			baseArr.push("levels");
			baseArr.push("burstReload");
			baseArr.push("targetThreshold");
			baseArr.push("targetUpdatePeriod");
			baseArr.push("targetSearchPeriod");
			baseArr.push("gunHealth");
			baseArr.push("damageAngle");
			baseArr.push("damageDist");
			baseArr.push("damageRange");
			baseArr.push("period");
			baseArr.push("projectileSpeed");
			baseArr.push("shotDelay");
			baseArr.push("rangeMax");
			baseArr.push("rangeMin");
			baseArr.push("dotPercent");
			baseArr.push("spread");
			baseArr.push("destroyedPrefab");
			baseArr.push("size");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
