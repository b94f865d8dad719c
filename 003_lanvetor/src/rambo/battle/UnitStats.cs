/*
 * Collects percentage bonuses for one unit kind and then turns them into final combat values
 * against a UnitDef. The integer fields change meaning in place. They start at zero, callers add
 * percentages to them, and one call to initUnit or initHero overwrites them with absolute values
 * taken from the def or from hero arguments. Both init methods end in initCommon for the shared
 * speed and timing stats. An instance is therefore initialised once; a second call would treat the
 * final values as percentages.
 */
namespace rambo.battle {
	/// <summary>
	/// The stats of one squad's units, of a hero, or of a defender. Skill and perk effects first add
	/// percentages to the fields; initUnit or initHero then computes the final values.
	/// </summary>
	public class UnitStats : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Leaves def null. initUnit, initHero and initCommon all dereference def, so it must be
		/// set before any of them runs.
		/// </summary>
		public UnitStats(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public UnitStats(global::rambo.battle.UnitDef def) {
			global::rambo.battle.UnitStats.__hx_ctor_rambo_battle_UnitStats(this, def);
		}
		
		
		/// <summary>
		/// Every bonus starts at 0, meaning no change. With no bonuses, initUnit copies the level's
		/// values and initCommon copies the def's.
		/// </summary>
		public static void __hx_ctor_rambo_battle_UnitStats(global::rambo.battle.UnitStats __hx_this, global::rambo.battle.UnitDef def) {
			__hx_this.mineArmour = 0;
			__hx_this.burstReload = 0;
			__hx_this.period = 0;
			__hx_this.shotDelay = 0;
			__hx_this.speed = 0;
			__hx_this.heal = 0;
			__hx_this.damage = 0;
			__hx_this.health = 0;
			__hx_this.def = def;
		}
		
		
		/// <summary>
		/// Source of base speed, timing values, squadSpeed and the levels map; this class only
		/// reads it.
		/// </summary>
		public global::rambo.battle.UnitDef def;
		
		public int health;
		
		public int damage;
		
		public int heal;
		
		public int speed;
		
		public int shotDelay;
		
		public int period;
		
		public int burstReload;
		
		/// <summary>
		/// The only stat no init method converts, so it stays the summed percentage.
		/// </summary>
		public int mineArmour;
		
		/// <summary>
		/// Turns the collected percentage bonuses into final stats for a unit of the given level.
		/// Health, damage, heal and speed grow by their percentage: health 1000 with 20 gives 1200.
		/// Timing values shrink by theirs: period 1000 with 20 gives 800. mineArmour stays a
		/// percentage.
		/// </summary>
		public virtual void initUnit(int level) {
			// levels is cast to IntMap and looked up by level number. A missing level yields null
			// and the throw below.
			global::rambo.battle.UnitLevelDef lv = ((global::rambo.battle.UnitLevelDef) (((global::haxe.ds.IntMap) (this.def.levels) ).get(level)) );
			if (( lv == null )) {
				// The message reads "no level " plus the number, then " in unit def " plus
				// def.name, for example "no level 5 in unit def " followed by the name.
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("no level ", global::haxe.lang.Runtime.toString(level)), " in unit def "), this.def.name));
			}
			
			// Integer division truncates: health 150 with 15 gives 150 + 2250/100 = 172. A
			// negative percentage lowers the stat, and -100 gives 0.
			this.health = ( lv.health + ( ( lv.health * this.health ) / 100 ) );
			this.damage = ( lv.damage + ( ( lv.damage * this.damage ) / 100 ) );
			this.heal = ( lv.heal + ( ( lv.heal * this.heal ) / 100 ) );
			this.initCommon();
		}
		
		
		/// <summary>
		/// Same as initUnit for a hero, whose health and damage come from its state, in hundredths.
		/// A hero whose def has squadSpeed walks at that percentage of its squad's unit speed, so it
		/// keeps pace with the squad; without units it keeps its own speed.
		/// </summary>
		public virtual void initHero(int health, int damage, global::rambo.battle.UnitStats unit) {
			// Same formula as initUnit, but the base comes from the arguments instead of a level
			// record: health 5000 with 10 gives 5500.
			this.health = ( health + ( ( health * this.health ) / 100 ) );
			this.damage = ( damage + ( ( damage * this.damage ) / 100 ) );
			// Any collected heal percentage is dropped, so a hero's heal is 0 after this call.
			this.heal = 0;
			this.initCommon();
			// Runs after initCommon, so it replaces the hero's own computed speed. unit must
			// already be initialised, because its speed is read as a final value: unit speed 40
			// with squadSpeed 150 gives 60.
			if (( ( unit != null ) && ( this.def.squadSpeed > 0 ) )) {
				this.speed = ( ( unit.speed * this.def.squadSpeed ) / 100 );
			}
			
		}
		
		
		public virtual void initCommon() {
			// Speed grows like health: def speed 40 with 25 gives 40 + 1000/100 = 50.
			this.speed = ( this.def.speed + ( ( this.def.speed * this.speed ) / 100 ) );
			// Delays shrink instead. shotDelay 500 with 30 gives 500 - 150 = 350, and a bonus of
			// 100 or more brings the value to 0 or below.
			this.shotDelay = ( this.def.shotDelay - ( ( this.def.shotDelay * this.shotDelay ) / 100 ) );
			this.period = ( this.def.period - ( ( this.def.period * this.period ) / 100 ) );
			this.burstReload = ( this.def.burstReload - ( ( this.def.burstReload * this.burstReload ) / 100 ) );
		}
		
		
		/// <summary>
		/// Float writes truncate to int. The cases mirror __hx_setField except def, which has no
		/// numeric form.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 2097555612:
				{
					this.health = ((int) (value) );
					return value;
				}
				
				
				case 501518447:
				{
					this.damage = ((int) (value) );
					return value;
				}
				
				
				case 1158359336:
				{
					this.heal = ((int) (value) );
					return value;
				}
				
				
				case 23697287:
				{
					this.speed = ((int) (value) );
					return value;
				}
				
				
				case 1383671849:
				{
					this.shotDelay = ((int) (value) );
					return value;
				}
				
				
				case 991650049:
				{
					this.period = ((int) (value) );
					return value;
				}
				
				
				case 1753576729:
				{
					this.burstReload = ((int) (value) );
					return value;
				}
				
				
				case 1235187363:
				{
					this.mineArmour = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// The only setter that accepts def; the value is cast straight to UnitDef.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 4995525:
				{
					this.def = ((global::rambo.battle.UnitDef) (value) );
					return value;
				}
				
				
				case 2097555612:
				{
					this.health = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 501518447:
				{
					this.damage = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1158359336:
				{
					this.heal = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 23697287:
				{
					this.speed = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1383671849:
				{
					this.shotDelay = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 991650049:
				{
					this.period = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1753576729:
				{
					this.burstReload = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1235187363:
				{
					this.mineArmour = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Method names come back as Closure objects bound to this instance, so a dynamic call
		/// through one reaches the virtual method.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1265881179:
				{
					return new global::haxe.lang.Closure(this, "initCommon", 1265881179);
				}
				
				
				case 1237477162:
				{
					return new global::haxe.lang.Closure(this, "initHero", 1237477162);
				}
				
				
				case 1382087092:
				{
					return new global::haxe.lang.Closure(this, "initUnit", 1382087092);
				}
				
				
				case 4995525:
				{
					return this.def;
				}
				
				
				case 2097555612:
				{
					return this.health;
				}
				
				
				case 501518447:
				{
					return this.damage;
				}
				
				
				case 1158359336:
				{
					return this.heal;
				}
				
				
				case 23697287:
				{
					return this.speed;
				}
				
				
				case 1383671849:
				{
					return this.shotDelay;
				}
				
				
				case 991650049:
				{
					return this.period;
				}
				
				
				case 1753576729:
				{
					return this.burstReload;
				}
				
				
				case 1235187363:
				{
					return this.mineArmour;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 2097555612:
				{
					return ((double) (this.health) );
				}
				
				
				case 501518447:
				{
					return ((double) (this.damage) );
				}
				
				
				case 1158359336:
				{
					return ((double) (this.heal) );
				}
				
				
				case 23697287:
				{
					return ((double) (this.speed) );
				}
				
				
				case 1383671849:
				{
					return ((double) (this.shotDelay) );
				}
				
				
				case 991650049:
				{
					return ((double) (this.period) );
				}
				
				
				case 1753576729:
				{
					return ((double) (this.burstReload) );
				}
				
				
				case 1235187363:
				{
					return ((double) (this.mineArmour) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Arguments are converted with Runtime.toInt, and the third initHero argument is cast to
		/// UnitStats. Matched methods are void, so the call ends with null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 1265881179:
				{
					this.initCommon();
					break;
				}
				
				
				case 1237477162:
				{
					this.initHero(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), ((global::rambo.battle.UnitStats) (dynargs.__get(2)) ));
					break;
				}
				
				
				case 1382087092:
				{
					this.initUnit(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Pushes in reverse declaration order ahead of the base class names. def is included even
		/// though it has no float getter.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("mineArmour");
			baseArr.push("burstReload");
			baseArr.push("period");
			baseArr.push("shotDelay");
			baseArr.push("speed");
			baseArr.push("heal");
			baseArr.push("damage");
			baseArr.push("health");
			baseArr.push("def");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
