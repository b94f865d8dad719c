/*
 * Base for objects placed on the battle map. The constructor turns a tile position from
 * ObjectState into map units (8 per tile) and centres the object using half its defined size. It
 * derives an outer rectangle and an inner one inset by 4, creates a fresh stats record, and
 * announces the object to the event handler. init must follow construction: it combines the
 * level's health, damage and duration with percentage bonuses held in stats, and shortens
 * shotDelay, period and burstReload by percentages in stats. The other overrides expose these
 * fields to name-based reflection through hash switches.
 */
using System;
using global::System;
using haxe.root;


namespace rambo.battle.entities
{
	public class MapObject : global::rambo.battle.entities.Entity
	{
		public MapObject(global::haxe.lang.EmptyObject empty)  : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public MapObject(global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState state, int id)  : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::rambo.battle.entities.MapObject.__hx_ctor_rambo_battle_entities_MapObject(this, def, state, id);
		}
		
		
		public static void __hx_ctor_rambo_battle_entities_MapObject(global::rambo.battle.entities.MapObject __hx_this, global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState state, int id)
		{
			global::rambo.battle.entities.Entity.__hx_ctor_rambo_battle_entities_Entity(__hx_this, def, id);
			// size holds half of def.size, so it is a half-extent. For example, def.size 32 at
			// tile (3,5) gives size 16, pos (40,56), outer bounds 24..56 by 40..72 and inner
			// bounds 28..52 by 44..68. An odd def.size loses a unit to integer division.
			int size = ( def.size / 2 );
			__hx_this.posX = ( ( state.x * 8 ) + size );
			__hx_this.posY = ( ( state.y * 8 ) + size );
			__hx_this.size = size;
			__hx_this.level = state.level;
			__hx_this.stateId = state.state;
			__hx_this.extMinX = ( __hx_this.posX - size );
			__hx_this.extMinY = ( __hx_this.posY - size );
			__hx_this.extMaxX = ( __hx_this.posX + size );
			__hx_this.extMaxY = ( __hx_this.posY + size );
			// The inner bounds sit 4 units inside the outer ones; when size is below 4, the inner
			// minimum ends up above the inner maximum.
			__hx_this.minX = ( __hx_this.extMinX + 4 );
			__hx_this.minY = ( __hx_this.extMinY + 4 );
			__hx_this.maxX = ( __hx_this.extMaxX - 4 );
			__hx_this.maxY = ( __hx_this.extMaxY - 4 );
			// init reads the values in this record as percentages, so any bonus has to be stored
			// here between construction and init.
			__hx_this.stats = new global::rambo.battle.MapObjectStats();
			if (( global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler) )) 
			{
				// The event position is the outer corner divided by 8, which is exactly the tile
				// given in state, since extMinX = state.x * 8.
				global::rambo.battle.State.instance.eventHandler.ObjectCreate(def.name, id, __hx_this.level, __hx_this.stateId, new global::rambo.battle.Vec2f(( ((double) (__hx_this.extMinX) )/ ((double) (8) ) ), ( ((double) (__hx_this.extMinY) )/ ((double) (8) ) )));
			}
			
		}
		
		
		/// <summary>
		/// A second call would treat the already combined values as percentages and inflate them
		/// again, so init belongs once after construction.
		/// </summary>
		public override void init()
		{
			base.init();
			if (( ( (global::rambo.battle.MapObjectDef) (this._def) ).levels != default(global::haxe.ds.IntMap) )) 
			{
				// Health combines the level's base with stats.health read as a percentage: base
				// 1000 and stats.health 20 give 1000 + 10.0*20 = 1200.
				int baseHealth = ( (global::rambo.battle.MapObjectLevelDef) (( (global::haxe.ds.IntMap) (( (global::rambo.battle.MapObjectDef) (this._def) ).levels) ).get(this.level)) ).health;
				int random_ = ((int) (( ( ( (global::rambo.battle.MapObjectLevelDef) (( (global::haxe.ds.IntMap) (( (global::rambo.battle.MapObjectDef) (this._def) ).levels) ).get(this.level)) ).health / 100.0 ) * this.stats.health )) );
				this.stats.health = ( baseHealth + random_ );
				int baseDamage = ( (global::rambo.battle.MapObjectLevelDef) (( (global::haxe.ds.IntMap) (( (global::rambo.battle.MapObjectDef) (this._def) ).levels) ).get(this.level)) ).damage;
				// Damage and duration follow the same rule in integer math: damage 45 with a bonus
				// of 10 gives 45 + 450/100 = 49.
				int random_1 = ( ( ( (global::rambo.battle.MapObjectLevelDef) (( (global::haxe.ds.IntMap) (( (global::rambo.battle.MapObjectDef) (this._def) ).levels) ).get(this.level)) ).damage * this.stats.damage ) / 100 );
				this.stats.damage = ( baseDamage + random_1 );
				int baseDuration = ( (global::rambo.battle.MapObjectLevelDef) (( (global::haxe.ds.IntMap) (( (global::rambo.battle.MapObjectDef) (this._def) ).levels) ).get(this.level)) ).duration;
				int random_2 = ( ( ( (global::rambo.battle.MapObjectLevelDef) (( (global::haxe.ds.IntMap) (( (global::rambo.battle.MapObjectDef) (this._def) ).levels) ).get(this.level)) ).duration * this.stats.duration ) / 100 );
				this.stats.duration = ( baseDuration + random_2 );
			}
			else 
			{
				// Without level data, health and damage become 0, and duration keeps whatever
				// stats held.
				this.stats.health = 0;
				this.stats.damage = 0;
			}
			
			// Timing values are cut by a percentage: shotDelay 1000 with stats.shotDelay 25
			// becomes 1000 - 250 = 750, and 100 makes it 0. These three lines run whether or not
			// level data exists.
			this.stats.shotDelay = ( ( (global::rambo.battle.MapObjectDef) (this._def) ).shotDelay - ( ( ( (global::rambo.battle.MapObjectDef) (this._def) ).shotDelay * this.stats.shotDelay ) / 100 ) );
			this.stats.period = ( ( (global::rambo.battle.MapObjectDef) (this._def) ).period - ( ( ( (global::rambo.battle.MapObjectDef) (this._def) ).period * this.stats.period ) / 100 ) );
			this.stats.burstReload = ( ( (global::rambo.battle.MapObjectDef) (this._def) ).burstReload - ( ( ( (global::rambo.battle.MapObjectDef) (this._def) ).burstReload * this.stats.burstReload ) / 100 ) );
		}
		
		
		/// <summary>
		/// Numeric setter by name hash. The double is truncated to int. stats and stateId are not
		/// handled here and fall through to Entity.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			switch (hash)
			{
				case 1618338422:
				{
					this.extMaxY = ((int) (value) );
					return value;
				}
				
				
				case 1618338421:
				{
					this.extMaxX = ((int) (value) );
					return value;
				}
				
				
				case 1618734024:
				{
					this.extMinY = ((int) (value) );
					return value;
				}
				
				
				case 1618734023:
				{
					this.extMinX = ((int) (value) );
					return value;
				}
				
				
				case 1213613365:
				{
					this.maxY = ((int) (value) );
					return value;
				}
				
				
				case 1213613364:
				{
					this.maxX = ((int) (value) );
					return value;
				}
				
				
				case 1214008967:
				{
					this.minY = ((int) (value) );
					return value;
				}
				
				
				case 1214008966:
				{
					this.minX = ((int) (value) );
					return value;
				}
				
				
				case 1919096196:
				{
					this.level = ((int) (value) );
					return value;
				}
				
				
				case 1280549057:
				{
					this.size = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Boxed setter by name hash: ints go through Runtime.toInt, stateId through toString, and
		/// stats is cast directly.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 67859999:
				{
					this.stats = ((global::rambo.battle.MapObjectStats) (value) );
					return value;
				}
				
				
				case 1618338422:
				{
					this.extMaxY = ( (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1618338421:
				{
					this.extMaxX = ( (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1618734024:
				{
					this.extMinY = ( (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1618734023:
				{
					this.extMinX = ( (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1213613365:
				{
					this.maxY = ( (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1213613364:
				{
					this.maxX = ( (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1214008967:
				{
					this.minY = ( (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1214008966:
				{
					this.minX = ( (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 912399436:
				{
					this.stateId = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 1919096196:
				{
					this.level = ( (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1280549057:
				{
					this.size = ( (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Getter by name hash: returns the init closure or the field's boxed value; unknown hashes
		/// go to Entity.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1169898256:
				{
					return new global::haxe.lang.Closure(this, "init", 1169898256);
				}
				
				
				case 67859999:
				{
					return this.stats;
				}
				
				
				case 1618338422:
				{
					return this.extMaxY;
				}
				
				
				case 1618338421:
				{
					return this.extMaxX;
				}
				
				
				case 1618734024:
				{
					return this.extMinY;
				}
				
				
				case 1618734023:
				{
					return this.extMinX;
				}
				
				
				case 1213613365:
				{
					return this.maxY;
				}
				
				
				case 1213613364:
				{
					return this.maxX;
				}
				
				
				case 1214008967:
				{
					return this.minY;
				}
				
				
				case 1214008966:
				{
					return this.minX;
				}
				
				
				case 912399436:
				{
					return this.stateId;
				}
				
				
				case 1919096196:
				{
					return this.level;
				}
				
				
				case 1280549057:
				{
					return this.size;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			switch (hash)
			{
				case 1618338422:
				{
					return ((double) (this.extMaxY) );
				}
				
				
				case 1618338421:
				{
					return ((double) (this.extMaxX) );
				}
				
				
				case 1618734024:
				{
					return ((double) (this.extMinY) );
				}
				
				
				case 1618734023:
				{
					return ((double) (this.extMinX) );
				}
				
				
				case 1213613365:
				{
					return ((double) (this.maxY) );
				}
				
				
				case 1213613364:
				{
					return ((double) (this.maxX) );
				}
				
				
				case 1214008967:
				{
					return ((double) (this.minY) );
				}
				
				
				case 1214008966:
				{
					return ((double) (this.minX) );
				}
				
				
				case 1919096196:
				{
					return ((double) (this.level) );
				}
				
				
				case 1280549057:
				{
					return ((double) (this.size) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Field names for reflection, added before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			baseArr.push("stats");
			baseArr.push("extMaxY");
			baseArr.push("extMaxX");
			baseArr.push("extMinY");
			baseArr.push("extMinX");
			baseArr.push("maxY");
			baseArr.push("maxX");
			baseArr.push("minY");
			baseArr.push("minX");
			baseArr.push("stateId");
			baseArr.push("level");
			baseArr.push("size");
			baseArr.push("def");
			base.__hx_getFields(baseArr);
		}
		
		
		/// <summary>
		/// Half of def.size, not the full size.
		/// </summary>
		public int size;
		
		public int level;
		
		/// <summary>
		/// Copied from ObjectState.state and kept as a string.
		/// </summary>
		public string stateId;
		
		/// <summary>
		/// The inner bounds, 4 units inside the outer rectangle.
		/// </summary>
		public int minX;
		
		public int minY;
		
		public int maxX;
		
		public int maxY;
		
		/// <summary>
		/// The outer bounds, posX or posY plus or minus size; building hit tests in
		/// MachineGunner_makeShot_38__Fun measure against these.
		/// </summary>
		public int extMinX;
		
		public int extMinY;
		
		public int extMaxX;
		
		public int extMaxY;
		
		/// <summary>
		/// Holds percentage bonuses until init, then the combined values.
		/// </summary>
		public global::rambo.battle.MapObjectStats stats;
		
	}
}
