/*
 * Converts the player's stored data (context.storage) and the definition tables (context.defs)
 * into the battle engine's Defs and InitState objects, then serializes them into a replay string.
 * convertBattleReplay is the entry point. It reads the map items and squads, builds Defs through
 * doConvertDefs and InitState through doConvertState, and hands both, with the recorded actions
 * and duration, to convertBattleReplayBase. The converters are static and share no fields; raw
 * dynamic objects and result maps travel only as arguments. Defence heroes are never read directly
 * but reached through a getHeroes function object, and getStateHeroes walks the owner's heroes on
 * the current map through a similar callback.
 */
using rambo.battle;
using haxe.ds;
using haxe.root;
using rambo.battle.skills;

namespace rambo
{
	/// <summary>
	/// Has only static conversion methods, so instances carry no state and the constructor does
	/// nothing.
	/// </summary>
	public class BattleConverter
	{
		public BattleConverter()
		{
		}
		
		
		/// <summary>
		/// Builds the static battle definitions: map, actions, map objects, units, heroes and
		/// skills. mapItems and squads are raw storage objects the caller has already null-checked,
		/// getHeroes enumerates the defence heroes, and location selects the map definition. The
		/// steps run in a fixed order because perks are written into the skill map built just
		/// before them.
		/// </summary>
		public static global::rambo.battle.Defs doConvertDefs(global::rambo.Context context, object mapItems, global::haxe.lang.Function getHeroes, string location, object squads)
		{
			global::rambo.battle.Defs ret = new global::rambo.battle.Defs();
			
			// Yields a map with a single entry, keyed by location; the location def and its deploy
			// type must both exist or an exception is thrown.
			ret.maps = global::rambo.BattleConverter.convertMapDefs(context, location);
			
			// The player's owned actions, keyed by action id, each with a level field. A null
			// entry aborts the whole conversion. An empty object still gives the two default
			// actions that convertActionDefs adds.
			object units = context.storage._get(new global::haxe.root.Array(new object[]{"self", "actions"}));

			if (units != null)
			{
				
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:34: characters 22-62)");
			}
			
			object actions = units;
			
			// The same actions object is used again below, so that convertUnitDefs can add the
			// units these actions spawn.
			ret.actions = global::rambo.BattleConverter.convertActionDefs(actions, context.defs._get(new global::haxe.root.Array(new object[]{"actions"})));
			
			// Definitions are built only for items actually on this map, at the levels they are
			// placed at, and are merged per defId.
			ret.objects = global::rambo.BattleConverter.convertItemDefs(mapItems, context.defs._get(new global::haxe.root.Array(new object[]{"mapItems"})));
			
			object heroes = context.defs._get(new global::haxe.root.Array(new object[]{"heroes"}));

			object heroSkils = context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills"}));

			object t = context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes"}));
			
			// A missing self.heroes becomes an empty object, so attackers who own no heroes still
			// convert.
			object attackHeros = (( t != null ) ? (t) : (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})));

			object u = context.storage._get(new global::haxe.root.Array(new object[]{"self", "units"}));

			// Unit levels are required: unlike heroes, a missing self.units throws instead of
			// falling back to an empty object.
			if (u != null)
			{
				
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:43: characters 45-83)");
			}
			
			object attackUnits = u;
			
			// Squad units and action-spawned units share one map keyed by unit id, with levels
			// taken from the attacker's own unit and action progress.
			ret.units = global::rambo.BattleConverter.convertUnitDefs(squads, attackUnits, actions, context.defs._get(new global::haxe.root.Array(new object[]{"units"})), context.defs._get(new global::haxe.root.Array(new object[]{"actions"})));
			
			// The getHeroes callback lets convertHeroDefs add defence heroes into the same map
			// after the attack heroes.
			ret.heroes = global::rambo.BattleConverter.convertHeroDefs(squads, mapItems, heroes, attackHeros, getHeroes);
			
			// Skills are keyed by skill id for attack and defence heroes alike, so heroes that
			// share a skill share one entry.
			ret.skills = global::rambo.BattleConverter.convertHeroSkills(squads, mapItems, heroes, heroSkils, attackHeros, getHeroes);
			
			// Must run after skills are built, because perks are added into the same map under
			// their perk keys. An entry whose key equals an existing skill id replaces that skill.
			global::rambo.BattleConverter.convertPerksToSkills(ret.skills, context.defs._get(new global::haxe.root.Array(new object[]{"perks"})));
			
			return ret;
		}
		
		
		/// <summary>
		/// Builds the starting battle state: seed, map id, energy, action levels, map objects,
		/// squads, defence heroes and both sides' perk values. applyDamageState decides whether
		/// buildings take the health percentage from their stored damage state. convertBattleReplay
		/// passes false, so stored damage is not applied to replays.
		/// </summary>
		public static global::rambo.battle.InitState doConvertState(global::rambo.Context context, object mapItems, global::haxe.lang.Function getHeroes, string location, object squads, bool applyDamageState)
		{
			global::rambo.battle.InitState ret = new global::rambo.battle.InitState();
			
			// The seed is set to zero here and not read from storage, so every state built by this
			// method carries the same seed.
			ret.seed = 0;
			
			ret.mapId = location;
			
			// Stored energy plus the BattleEnergy perk, scaled by 100 (see convertEnegryState).
			ret.energy = global::rambo.BattleConverter.convertEnegryState(context);
			
			// Here self.actions is used only for levels. A null entry throws before any other
			// state is built.
			object units = context.storage._get(new global::haxe.root.Array(new object[]{"self", "actions"}));

			if (units != null)
			{
				
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:74: characters 44-84)");
			}
			
			object attackUnits = units;

			// Maps each owned action id to its integer level, so {"a1": {level: 2}} gives a1 → 2.
			// The deployMark and retreat defaults added in convertActionDefs get no entry here
			// unless the player owns them.
			global::haxe.ds.StringMap states = new global::haxe.ds.StringMap();

			{
				int _g = 0;

				global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(attackUnits);

				while (( _g < _g1.length ))
				{
					string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));

					_g = ( _g + 1 );

					states.set(key, ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(attackUnits, key), "level", 1919096196, true)) ));
				}
				
			}
			
			ret.actions = states;
			
			// Items whose definition has battleType None are left out, matching convertItemDefs,
			// which builds no definition for them.
			ret.objects = global::rambo.BattleConverter.convertObjectsState(mapItems, context.defs._get(new global::haxe.root.Array(new object[]{"mapItems"})), applyDamageState);

			object t = context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes"}));

			// Uses the same empty-object fallback for a missing self.heroes as doConvertDefs, so
			// the null check inside convertSquadsState does not fire in that case.
			ret.squads = global::rambo.BattleConverter.convertSquadsState(squads, (( t != null ) ? (t) : (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}))), context);
			
			// Defence heroes come from the getHeroes callback and not from storage.
			// convertHeroesState supplies the hero defs and the defender health modifier to the
			// function object it hands to that callback.
			ret.heroes = global::rambo.BattleConverter.convertHeroesState(getHeroes, context);
			
			// Attacker perks come from self.perks and are limited to the unit perk types.
			ret.attackerPerks = global::rambo.BattleConverter.convertAttackerPerksState(context);
			
			// Defender perks come from owner.perks and are limited to the building perk types.
			ret.defenderPerks = global::rambo.BattleConverter.convertDefenderPerksState(context);
			
			// Both flag icons are left as empty strings in states built here.
			ret.attackFlagIcon = "";
			
			ret.defenceFlagIcon = "";
			
			return ret;
		}
		
		
		/// <summary>
		/// Calls cb(key, hero, place) for each owner hero that is placed on the current map. place
		/// is the map item the hero sits on, cast to a HeroPlace. map.id must be present or an
		/// exception is thrown. A missing owner.heroes simply means cb is never called.
		/// </summary>
		public static void getStateHeroes(global::rambo.Context context, object mapItems, global::haxe.lang.Function cb)
		{
			string mapId = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"map", "id"})));

			if (!string.Equals(mapId, default(string)))
			{
				
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:86: characters 23-57)");
			}

			object heroStorages = context.storage._get(new global::haxe.root.Array(new object[]{"owner", "heroes"}));

			if (( heroStorages != null ))
			{
				{
					int _g = 0;

					// Keys come from orderedKeys and not from Reflect.fields, unlike the squad
					// loops elsewhere in this class, so heroes are reported in that order.
					global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroStorages);

					while (( _g < _g1.length ))
					{
						string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));

						_g = ( _g + 1 );

						object hero = global::haxe.root.Reflect.field(heroStorages, key);

						bool _g2;
						// A hero qualifies only if it has both mapId and mapItemId and its mapId
						// equals the current map id. A hero with a mapId but no mapItemId is
						// skipped, so the mapItems lookup below always has an item id to use.
						if (global::haxe.root.Reflect.hasField(hero, "mapId"))
						{
							bool _g3;

							if (global::haxe.root.Reflect.hasField(hero, "mapItemId"))
							{
								_g3 = string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "mapId", 52439447, true)), mapId);
								
							}
							else
							{
								_g3 = false;
							}

							_g2 = _g3;
							
						}
						else
						{
							_g2 = false;
						}

						if (_g2)
						{
							// The map item is looked up by the decimal string of mapItemId:
							// mapItemId 42 reads mapItems["42"].
							cb.__hx_invoke3_o(((double) (0) ), key, ((double) (0) ), hero, ((double) (0) ), global::rambo.CastTools.to_HeroPlace(global::haxe.root.Reflect.field(mapItems, ( "" + ( ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(hero, "mapItemId", 1810434954, true))) ) )))));
						}
						
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Produces the serialized replay for the recorded actions and their duration. Storage is
		/// read for map items, location and squads once for the definitions and again for the
		/// initial state. Each read is null-checked on its own, and the state is built with
		/// applyDamageState set to false.
		/// </summary>
		public static string convertBattleReplay(global::rambo.Context context, global::haxe.root.Array actions, int duration)
		{
			// Map items are required; a missing map.items throws before anything is converted.
			object mapItems = context.storage._get(new global::haxe.root.Array(new object[]{"map", "items"}));

			if (mapItems != null)
			{
				
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:16: characters 23-60)");
			}

			// The function object is built from these map items and the context. It is passed to
			// doConvertDefs as the getHeroes callback that enumerates defence heroes.
			global::haxe.lang.Function getStateHeroes = new global::rambo.BattleConverter_convertBattleReplay_112__Fun_0(mapItems, context);

			// May be the primary location or a global-map cell's location; see getCurrentLocation.
			string location = global::rambo.BattleConverter.getCurrentLocation(context);

			// The attacker's squads are required; both the unit and hero definitions iterate them.
			object squads = context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads"}));

			if (squads != null)
			{
				
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:17: characters 117-156)");
			}

			// Definitions are complete at this point. The state below is built from its own fresh
			// storage reads.
			global::rambo.battle.Defs defs = global::rambo.BattleConverter.doConvertDefs(context, mapItems, getStateHeroes, location, squads);

			object mapItems1 = context.storage._get(new global::haxe.root.Array(new object[]{"map", "items"}));

			if (mapItems1 != null)
			{
				
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:52: characters 23-60)");
			}

			// A second function object of a different class, built from the second map-items read,
			// serves as getHeroes for the state.
			global::haxe.lang.Function getStateHeroes1 = new global::rambo.BattleConverter_convertBattleReplay_112__Fun(mapItems1, context);

			string location1 = global::rambo.BattleConverter.getCurrentLocation(context);

			object squads1 = context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads"}));

			if (squads1 != null)
			{
				
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:53: characters 118-157)");
			}

			// The state is built with applyDamageState false and passed straight to the serializer
			// together with the definitions.
			return global::rambo.BattleConverter.convertBattleReplayBase(actions, duration, defs, global::rambo.BattleConverter.doConvertState(context, mapItems1, getStateHeroes1, location1, squads1, false));
		}
		
		
		/// <summary>
		/// Writes State.VERSION first and then one object holding the state, actions, defs and
		/// duration. A reader therefore has to read the version value before the replay payload.
		/// The result is the serializer's text output.
		/// </summary>
		public static string convertBattleReplayBase(global::haxe.root.Array actions, int duration, global::rambo.battle.Defs defs, global::rambo.battle.InitState state)
		{
			global::OrderedSerializer serializer = new global::OrderedSerializer();

			serializer.serialize(global::rambo.battle.State.VERSION);

			object replayContext = new global::haxe.lang.DynamicObject(new int[]{67859985, 767223738, 1114002190}, new object[]{state, actions, defs}, new int[]{344854356}, new double[]{( (duration) )});

			serializer.serialize(replayContext);

			return serializer.toString();
		}
		
		
		/// <summary>
		/// Returns the location id of the battle map. The method starts from self.primaryLocation,
		/// which must exist even when a battle cell later overrides it. If self.currentBattle names
		/// a cellId, the location comes from that global-map cell's location object instead.
		/// </summary>
		public static string getCurrentLocation(global::rambo.Context context)
		{
			string _g = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "primaryLocation"})));
			
			string location = null;

			if (!string.Equals(_g, default(string)))
			{
				location = _g;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:135: characters 23-71)");
			}

			object _g2 = context.storage._get(new global::haxe.root.Array(new object[]{"self", "currentBattle"}));

			// Only the first field of currentBattle is checked. A battle record whose first listed
			// field is not cellId keeps the primary location.
			if (( ( _g2 != null ) && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(_g2).__get(0)), "cellId") ))
			{
				string cellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_g2, "cellId", 75664925, true));

				// Both the cell definition and the player's open-cell record for that id are
				// required; either missing throws.
				object cell = context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId}));

				if (cell != null)
				{
					
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:139: characters 31-82)");
				}

				object openCell = context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId}));

				if (openCell != null)
				{
					
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:140: characters 35-94)");
				}

				// An open cell with playerMapId selects cell.location.player; one without it
				// selects cell.location.npc.
				string locationKind = ( (( global::haxe.root.Reflect.hasField(openCell, "playerMapId") )) ? ("player") : ("npc") );

				object tmp = null;

				if (global::haxe.root.Reflect.hasField(cell, "location"))
				{
					tmp = global::haxe.lang.Runtime.getField(cell, "location", 1699114549, true);
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Field \"location\" is missing");
				}

				// The cell def must have a location field, or a "Field location is missing"
				// exception is thrown.
				location = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(tmp, locationKind));
			}

			return location;
		}
		
		
		/// <summary>
		/// Builds one ActionDef per owned action, at the player's level for that action, keyed by
		/// action id. deployMark and retreat are then added at level 0 when the player does not own
		/// them, so both keys are in the result.
		/// </summary>
		public static global::haxe.ds.StringMap convertActionDefs(object actions, object actionDefs)
		{
			global::haxe.ds.StringMap ret = new global::haxe.ds.StringMap();

			{
				int _g = 0;

				global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(actions);

				while (( _g < _g1.length ))
				{
					string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));

					_g = ( _g + 1 );

					// actionDefs is looked up by the same key as the owned action, so an owned
					// action with no definition passes null to convertActionDef.
					object d = global::haxe.root.Reflect.field(actionDefs, key);

					int level = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(actions, key), "level", 1919096196, true)) );

					ret.set(key, global::rambo.BattleConverter.convertActionDef(d, level));
				}
				
			}
			
			// These defaults run after the loop, so a player-owned deployMark or retreat keeps its
			// own level and is not replaced.
			if (( !ret.exists("deployMark") ))
			{
				ret.set("deployMark", global::rambo.BattleConverter.convertActionDef(global::haxe.lang.Runtime.getField(actionDefs, "deployMark", 666759636, false), 0));
			}
			
			if (( !ret.exists("retreat") ))
			{
				ret.set("retreat", global::rambo.BattleConverter.convertActionDef(global::haxe.lang.Runtime.getField(actionDefs, "retreat", 2092755271, false), 0));
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Copies one raw action definition into an ActionDef. Costs are scaled by 100: cost 3
		/// becomes 300, and likewise for costInc. delay, spread, period and range are required and
		/// copied unchanged.
		/// </summary>
		public static global::rambo.battle.ActionDef convertActionDef(object def, int level)
		{
			global::rambo.battle.ActionDef ret = new global::rambo.battle.ActionDef();
			
			ret.cost = ( ( ((int) (global::haxe.lang.Runtime.getField_f(def, "cost", 1103412813, true)) ) ) * 100 );
			
			ret.costInc = ( ( ((int) (global::haxe.lang.Runtime.getField_f(def, "costInc", 2053321873, true)) ) ) * 100 );
			
			ret.delay = ( ( (((int) (global::haxe.lang.Runtime.getField_f(def, "delay", 1462163331, true)) )) ));
			
			ret.spread = ( ( (((int) (global::haxe.lang.Runtime.getField_f(def, "spread", 1133691507, true)) )) ));
			
			ret.period = ( ( (((int) (global::haxe.lang.Runtime.getField_f(def, "period", 991650049, true)) )) ));
			
			ret.range = ( ( (((int) (global::haxe.lang.Runtime.getField_f(def, "range", 1679795645, true)) )) ));
			
			// unit names the unit this action spawns; convertUnitDefs reads the same field to add
			// that unit's definition.
			if (global::haxe.root.Reflect.hasField(def, "unit"))
			{
				ret.unit = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(def, "unit", 1302973060, true));
			}
			
			// rangeUnits defaults to 0 when absent, while moveSpeedup and shotSpeedup below are
			// assigned only when present.
			ret.rangeUnits = ( (  (( global::haxe.root.Reflect.hasField(def, "rangeUnits") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(def, "rangeUnits", 2039629426, true))) )) : (0) );
			
			if (global::haxe.root.Reflect.hasField(def, "moveSpeedup"))
			{
				ret.moveSpeedup = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(def, "moveSpeedup", 958424721, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(def, "shotSpeedup"))
			{
				ret.shotSpeedup = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(def, "shotSpeedup", 296252360, true))) );
			}
			
			// levels holds only the entry for the requested level, keyed by that level. With three
			// entries, level 2 gives a map containing only key 2. Level 3, or a def without
			// levels, leaves levels unassigned.
			if (global::haxe.root.Reflect.hasField(def, "levels"))
			{
				global::haxe.root.Array levels = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "levels", 609205871, true)) );
				
				if (( level < levels.length ))
				{
					ret.levels = new global::haxe.ds.IntMap();
					
					((global::haxe.ds.IntMap) (object)ret.levels).set(level, new global::rambo.battle.ActionLevelDef());
					
					((global::rambo.battle.ActionLevelDef) (((global::haxe.ds.IntMap) (object)ret.levels).get(level)) ).duration = ( ( (((int) (global::haxe.lang.Runtime.getField_f(levels.__get(level), "duration", 344854356, true)) )) ));
					
					((global::rambo.battle.ActionLevelDef) (((global::haxe.ds.IntMap) (object)ret.levels).get(level)) ).damage = ( ( (((int) (global::haxe.lang.Runtime.getField_f(levels.__get(level), "damage", 501518447, true)) )) ));
					
					((global::rambo.battle.ActionLevelDef) (((global::haxe.ds.IntMap) (object)ret.levels).get(level)) ).count = ( (  (( global::haxe.root.Reflect.hasField(levels.__get(level), "count") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(levels.__get(level), "count", 1248019663, true))) )) : (0) );
					
					// count defaults to 0 when absent, while cooldown and cooldownInc are assigned
					// only when present in the level entry.
					if (global::haxe.root.Reflect.hasField(levels.__get(level), "cooldown"))
					{
						int cooldown = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(levels.__get(level), "cooldown", 2040679339, true))) );

						((global::rambo.battle.ActionLevelDef) (((global::haxe.IMap) (object)ret.levels).get(level)) ).cooldown = cooldown;
						
					}
					
					if (global::haxe.root.Reflect.hasField(levels.__get(level), "cooldownInc"))
					{
						int cooldownInc = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(levels.__get(level), "cooldownInc", 1004393971, true))) );

						((global::rambo.battle.ActionLevelDef) (((global::haxe.IMap) (object)ret.levels).get(level)) ).cooldownInc = cooldownInc;
						
					}
					
				}
				
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Builds a map with one entry, from location to its MapDef. The location def and the
		/// deploy type named by its deployType are both required. The contour, deploy zones,
		/// terrain type and prefab are taken from the location def.
		/// </summary>
		public static global::haxe.ds.StringMap convertMapDefs(global::rambo.Context context, string location)
		{
			object mapDef = context.defs._get(new global::haxe.root.Array(new object[]{"locations", location}));

			if (mapDef != null)
			{
				
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:197: characters 21-65)");
			}

			// The deploy type is looked up under deploy by the location's deployType string.
			object depType = context.defs._get(new global::haxe.root.Array(new object[]{"deploy", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapDef, "deployType", 745579649, true))}));

			if (depType != null)
			{
				
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:198: characters 21-71)");
			}
			
			global::haxe.ds.StringMap ret = new global::haxe.ds.StringMap();
			
			global::rambo.battle.MapDef map = new global::rambo.battle.MapDef();
			
			map.deployTransport = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(depType, "defaultType", 516418587, true));
			
			// Lists the units that this deploy type marks None (see getSelfdeployedUnits).
			map.selfdeployed = global::rambo.BattleConverter.getSelfdeployedUnits(depType);
			
			map.contour = global::rambo.BattleConverter.convertContourDef(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(mapDef, "battleContour", 424616834, true)) ));
			
			// The wasteland list is built from an empty array, so it is always a zero-length
			// contour array.
			map.wasteland = global::rambo.BattleConverter.convertContourDefList(new global::haxe.root.Array(new object[]{}));
			
			// deploy is an array of contours, each an array of x/y vertices, converted in order.
			map.deploy = global::rambo.BattleConverter.convertContourDefList(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(mapDef, "deploy", 1837295143, true)) ));
			
			map.terrainType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapDef, "terrainType", 1966229775, true));
			
			map.prefab = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapDef, "prefabId", 1744026495, true));
			
			ret.set(location, map);
			
			return ret;
		}
		
		
		/// <summary>
		/// Builds one MapObjectDef per distinct defId among the map items. Each item's def is
		/// converted at that item's level, and items of battleType None are skipped. When items
		/// share a defId, their level entries are merged into the first one: a def placed at levels
		/// 1 and 3 ends up with levels for both.
		/// </summary>
		public static global::haxe.ds.StringMap convertItemDefs(object mapItems, object mapItemDefs)
		{
			global::haxe.ds.StringMap ret = new global::haxe.ds.StringMap();

			{
				int _g = 0;

				global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(mapItems);

				while (( _g < _g1.length ))
				{
					string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));

					_g = ( _g + 1 );

					object item = global::haxe.root.Reflect.field(mapItems, key);

					// Each item's defId selects its raw definition; the item's own level decides
					// which level entry is converted.
					object d = global::haxe.root.Reflect.field(mapItemDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)));

					int level = ((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) );
					
					global::rambo.battle.MapObjectDef itemDef = global::rambo.BattleConverter.convertMapItemDef(d, level);
					
					// convertMapItemDef returns null for battleType None, so such items add
					// nothing.
					if (( itemDef == default(global::rambo.battle.MapObjectDef) ))
					{
						continue;
					}
					
					// The first item with a given defId supplies all of that def's non-level
					// fields; later items contribute only level entries.
					if (ret.exists(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))))
					{
						global::rambo.BattleConverter.mergeMapItems(((global::rambo.battle.MapObjectDef) (ret.get(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)))) ), itemDef);
						
					}
					else
					{
						ret.set(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)), itemDef);
						
					}
				}
				
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Copies every level entry of mapItem2 into mapItem1's level map, replacing any entry with
		/// the same level key; mapItem2 is left as it was. Fields other than levels stay as they
		/// were on mapItem1.
		/// </summary>
		public static void mergeMapItems(global::rambo.battle.MapObjectDef mapItem1, global::rambo.battle.MapObjectDef mapItem2)
		{
			object _g = new global::haxe.ds._IntMap.IntMapKeyIterator(((global::haxe.ds.IntMap) (object)mapItem2.levels) );
			
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(_g, "hasNext", 407283053, ((global::haxe.root.Array) (null) ))))
			{
				int key = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.callField(_g, "next", 1224901875, ((global::haxe.root.Array) (null) )))) );

				((global::haxe.ds.IntMap) (object)mapItem1.levels).set(key, ((global::rambo.battle.MapObjectLevelDef) (((global::haxe.ds.IntMap) (object)mapItem2.levels).get(key)) ));
			}
			
		}
		
		
		/// <summary>
		/// Two passes feed one map keyed by unit id. First, each squad with units adds its unit at
		/// the attacker's level, or at level 0 when units has no entry for it. Second, each owned
		/// action whose def names a unit adds that unit at the action's level. Because the second
		/// pass runs last, a unit that is both in a squad and spawned by an action ends up at the
		/// action's level.
		/// </summary>
		public static global::haxe.ds.StringMap convertUnitDefs(object squads, object units, object actions, object unitDefs, object actionDefs)
		{
			global::haxe.ds.StringMap ret = new global::haxe.ds.StringMap();

			{
				int _g = 0;

				global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(squads);

				while (( _g < _g1.length ))
				{
					string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));

					_g = ( _g + 1 );

					// Squads without a units field, such as squads holding only a hero, add
					// nothing here.
					if (( !global::haxe.root.Reflect.hasField(global::haxe.root.Reflect.field(squads, key), "units") ))
					{
						continue;
					}
					
					object squad = global::haxe.root.Reflect.field(squads, key);
					
					object _g2 = null;

					if (global::haxe.root.Reflect.hasField(squad, "units"))
					{
						_g2 = global::haxe.lang.Runtime.getField(squad, "units", 652700015, true);
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Field \"units\" is missing");
					}
					
					string unitId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_g2, "defId", 1461859584, true));

					// Units the attacker has never levelled are converted at level 0, e.g. a defId
					// missing from units gives level 0.
					int level = ( (  (( global::haxe.root.Reflect.hasField(units, unitId) ))) ? (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(units, unitId), "level", 1919096196, true)) )) : (0) );
					
					ret.set(unitId, global::rambo.BattleConverter.convertUnitDef(global::haxe.root.Reflect.field(unitDefs, unitId), level));
				}
				
			}
			
			{
				// Action-spawned units take the action's level, not their own unit level.
				int _g = 0;

				global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(actions);

				while (( _g < _g1.length ))
				{
					string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));

					_g = ( _g + 1 );

					object def = global::haxe.root.Reflect.field(actionDefs, key);

					int level = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(actions, key), "level", 1919096196, true)) );
					
					// Actions whose def has no unit field are ignored here; their definitions
					// still come from convertActionDefs.
					if (global::haxe.root.Reflect.hasField(def, "unit"))
					{
						string unitId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(def, "unit", 1302973060, true));

						ret.set(unitId, global::rambo.BattleConverter.convertUnitDef(global::haxe.root.Reflect.field(unitDefs, unitId), level));
					}
				}
				
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Builds a UnitDef from the shared stats plus the battle prefab, with a level map holding
		/// only the requested level. A level at or beyond the levels array length leaves the map
		/// empty, so a unit with two level entries asked for level 2 gets no level data.
		/// </summary>
		public static global::rambo.battle.UnitDef convertUnitDef(object unitDef, int unitLevel)
		{
			global::rambo.battle.UnitDef unit = new global::rambo.battle.UnitDef();
			
			global::rambo.BattleConverter.setBaseUnitData(unitDef, unit);
			
			unit.levels = new global::haxe.ds.IntMap();
			
			unit.prefab = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(unitDef, "battlePrefabId", 1042166999, true));

			if (( unitLevel < ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true)) ).length ))
			{
				global::rambo.battle.UnitLevelDef level = new global::rambo.battle.UnitLevelDef();
				
				level.health = ( (((int) (global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true)) ).__get(unitLevel), "health", 2097555612, true)) )));
				
				level.damage = ( (((int) (global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true)) ).__get(unitLevel), "damage", 501518447, true)) )));
				
				// health and damage are required for that level, and heal defaults to 0 when
				// absent.
				level.heal = ( (  (( global::haxe.root.Reflect.hasField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true)) ).__get(unitLevel), "heal") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true)) ).__get(unitLevel), "heal", 1158359336, true))) )) : (0) );
				
				((global::haxe.ds.IntMap) (object)unit.levels).set(unitLevel, level);
				
			}
			
			return unit;
		}
		
		
		/// <summary>
		/// Copies the stats shared by units and heroes from a raw def into unit. Some source names
		/// differ from the target fields: moveSpeed fills speed, attackRange fills rangeMin,
		/// attackTime fills period and burst fills burstLength. battleType, cellSize, moveSpeed,
		/// attackRange, attackTime and shotDelay are required, and the other ternary-read fields
		/// default to 0.
		/// </summary>
		public static void setBaseUnitData(object unitDef, global::rambo.battle.UnitDef unit)
		{
			unit.type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(unitDef, "battleType", 1517674514, true));
			
			unit.cellSize = ( (((int) (global::haxe.lang.Runtime.getField_f(unitDef, "cellSize", 460875651, true)) )));
			
			unit.speed = ( (((int) (global::haxe.lang.Runtime.getField_f(unitDef, "moveSpeed", 1060136630, true)) )));
			
			unit.rangeMin = ( (((int) (global::haxe.lang.Runtime.getField_f(unitDef, "attackRange", 198141141, true)) )));
			
			unit.rangeMax = ( (  (( global::haxe.root.Reflect.hasField(unitDef, "attackRangeMax") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "attackRangeMax", 636244175, true))) )) : (0) );

			unit.aggroRange = ( (  (( global::haxe.root.Reflect.hasField(unitDef, "aggroRange") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "aggroRange", 471702047, true))) )) : (0) );

			unit.deployCost = ( (  (( global::haxe.root.Reflect.hasField(unitDef, "deployCost") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "deployCost", 556560404, true))) )) : (0) );
			
			unit.period = ( (((int) (global::haxe.lang.Runtime.getField_f(unitDef, "attackTime", 119764981, true)) )));
			
			unit.shotDelay = ( (((int) (global::haxe.lang.Runtime.getField_f(unitDef, "shotDelay", 1383671849, true)) )));
			
			unit.projectileSpeed = ( (  (( global::haxe.root.Reflect.hasField(unitDef, "projectileSpeed") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "projectileSpeed", 407925982, true))) )) : (0) );
			
			unit.damageRange = ( (  (( global::haxe.root.Reflect.hasField(unitDef, "damageRange") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "damageRange", 1148949198, true))) )) : (0) );
			
			unit.damageDist = ( (  (( global::haxe.root.Reflect.hasField(unitDef, "damageDist") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "damageDist", 707364725, true))) )) : (0) );
			
			unit.damageAngle = ( (  (( global::haxe.root.Reflect.hasField(unitDef, "damageAngle") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "damageAngle", 54407396, true))) )) : (0) );
			
			unit.healRange = ( (  (( global::haxe.root.Reflect.hasField(unitDef, "healRange") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "healRange", 712227701, true))) )) : (0) );
			
			unit.damageRangeUnit = ( (  (( global::haxe.root.Reflect.hasField(unitDef, "damageRangeUnit") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "damageRangeUnit", 1941637234, true))) )) : (0) );
			
			unit.burstLength = ( (  (( global::haxe.root.Reflect.hasField(unitDef, "burst") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "burst", 988919200, true))) )) : (0) );
			
			unit.burstReload = ( (  (( global::haxe.root.Reflect.hasField(unitDef, "burstReload") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "burstReload", 1753576729, true))) )) : (0) );
			
			unit.spread = ( (  (( global::haxe.root.Reflect.hasField(unitDef, "spread") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "spread", 1133691507, true))) )) : (0) );
			
			// These four are assigned only when present. When a field is absent, the UnitDef keeps
			// whatever value its own initializer gives it, and no 0 is written.
			if (global::haxe.root.Reflect.hasField(unitDef, "targetSearchPeriod"))
			{
				unit.targetSearchPeriod = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "targetSearchPeriod", 1768449914, true))) );
				
			}
			
			if (global::haxe.root.Reflect.hasField(unitDef, "targetUpdatePeriod"))
			{
				unit.targetUpdatePeriod = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "targetUpdatePeriod", 82214107, true))) );
				
			}
			
			if (global::haxe.root.Reflect.hasField(unitDef, "hitHeal"))
			{
				unit.hitHeal = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "hitHeal", 1519436059, true))) );
				
			}
			
			if (global::haxe.root.Reflect.hasField(unitDef, "priority"))
			{
				unit.priority = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(unitDef, "priority", 993950564, true))) );
			}
		}
		
		
		/// <summary>
		/// Builds UnitDefs for heroes, keyed by hero defId. Attack heroes come from squads with a
		/// heroId. Defence heroes are added afterwards through getDefenseHeroes, so two heroes that
		/// share a defId end up as one entry.
		/// </summary>
		public static global::haxe.ds.StringMap convertHeroDefs(object squads, object mapItems, object heroDefs, object attackHeroes, global::haxe.lang.Function getDefenseHeroes)
		{
			global::haxe.ds.StringMap ret = new global::haxe.ds.StringMap();

			{
				int _g = 0;

				global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(squads);

				while (( _g < _g1.length ))
				{
					string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));

					_g = ( _g + 1 );

					// Squads without a heroId are skipped here, just as squads without units are
					// skipped in convertUnitDefs.
					if (( !global::haxe.root.Reflect.hasField(global::haxe.root.Reflect.field(squads, key), "heroId") ))
					{
						continue;
					}
					
					object squad = global::haxe.root.Reflect.field(squads, key);

					int heroId = 0;

					if (global::haxe.root.Reflect.hasField(squad, "heroId"))
					{
						heroId = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(squad, "heroId", 138734197, true))) );
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Field \"heroId\" is missing");
					}

					// The attacker's hero record is found by the decimal string of heroId, so
					// heroId 7 reads attackHeroes["7"]; its defId then selects the hero
					// definition.
					string defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(attackHeroes, ( "" + ( ((int) (heroId) ) ))), "defId", 1461859584, true));
					
					ret.set(defId, global::rambo.BattleConverter.convertHeroDef(global::haxe.root.Reflect.field(heroDefs, defId)));
				}
				
			}
			
			// The function object holds heroDefs and this same result map, so whatever it adds for
			// defence heroes lands in ret before it is returned.
			getDefenseHeroes.__hx_invoke1_o(((double) (0) ), new global::rambo.BattleConverter_convertHeroDefs_317__Fun(heroDefs, ret));
			
			return ret;
		}
		
		
		/// <summary>
		/// Turns a hero definition into a UnitDef marked as a hero. It reuses the base unit stats
		/// but reads prefabId rather than battlePrefabId, and it has no level map.
		/// </summary>
		public static global::rambo.battle.UnitDef convertHeroDef(object heroDef)
		{
			global::rambo.battle.UnitDef ret = new global::rambo.battle.UnitDef();
			
			global::rambo.BattleConverter.setBaseUnitData(heroDef, ret);
			
			ret.prefab = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroDef, "prefabId", 1744026495, true));
			
			// The percent is scaled by 100 and truncated, so squadSpeedPercent 0.15 gives 15; a
			// missing field gives 0.
			ret.squadSpeed = ((int) (( (global::haxe.root.Reflect.hasField(heroDef, "squadSpeedPercent") ? global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(heroDef, "squadSpeedPercent", 1082569688, true)) : 0.0) * 100 )) );
			
			ret.isHero = true;
			
			return ret;
		}
		
		
		/// <summary>
		/// Builds a level map holding only level lvl, and returns it empty when lvl is not below
		/// the array length. levelCreator makes the level object. prefab and states are filled from
		/// the level's state table, and fn, if given, then copies type-specific stats from the raw
		/// level def.
		/// </summary>
		public static global::haxe.ds.IntMap convertLevels<T>(global::haxe.root.Array d, int lvl, global::haxe.lang.Function levelCreator, global::haxe.lang.Function fn)
		{
			global::haxe.ds.IntMap ret = new global::haxe.ds.IntMap();

			if (( lvl < d.length ))
			{
				T level = default(T);
				
				level = ((T) (levelCreator.__hx_invoke0_o()) );
				
				object levelDef = d.__get(lvl);

				// The level's prefab is the prefabId of its idle state, so every converted level
				// def needs a states.idle entry.
				global::haxe.lang.Runtime.setField(level, "prefab", 783733380, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(levelDef, "states", 100391234, true), "idle"), "prefabId", 1744026495, true)));

				global::haxe.ds.StringMap states = new global::haxe.ds.StringMap();

				{
					int _g = 0;

					global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(levelDef, "states", 100391234, true));

					while (( _g < _g1.length ))
					{
						string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));

						_g = ( _g + 1 );

						// Each state name maps to a MapObjectStateDef holding its prefabId and its
						// extraPrefabId, or null when there is none.
						states.set(key, new global::rambo.battle.MapObjectStateDef(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(levelDef, "states", 100391234, true), key), "prefabId", 1744026495, true)), ( (  (( global::haxe.root.Reflect.hasField(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(levelDef, "states", 100391234, true), key), "extraPrefabId") ))) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(levelDef, "states", 100391234, true), key), "extraPrefabId", 196944431, true))) : (default(string)) )));
					}
					
				}
				
				global::haxe.lang.Runtime.setField(level, "states", 100391234, states);

				// fn runs after prefab and states are set and receives both the new level object
				// and the raw level entry.
				if (( fn != default(global::haxe.lang.Function) ))
				{
					fn.__hx_invoke2_o(((double) (0) ), level, ((double) (0) ), d.__get(lvl));
				}
				
				// The only entry is keyed by lvl itself, so callers read it back with the same
				// level number.
				ret.set(lvl, level);
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Level callback for towers whose levels carry health and damage; both fields are
		/// required.
		/// </summary>
		public static void copyHealthAndDamage(global::rambo.battle.MapObjectLevelDef tgt, object src)
		{
			tgt.health = ( (((int) (global::haxe.lang.Runtime.getField_f(src, "health", 2097555612, true)) )));
			
			tgt.damage = ( (((int) (global::haxe.lang.Runtime.getField_f(src, "damage", 501518447, true)) )));
		}
		
		
		/// <summary>
		/// Level callback for level entries that also carry a required duration.
		/// </summary>
		public static void copyHealthDamageAndDuration(global::rambo.battle.MapObjectLevelDef tgt, object src)
		{
			tgt.health = ( (((int) (global::haxe.lang.Runtime.getField_f(src, "health", 2097555612, true)) )));
			
			tgt.damage = ( (((int) (global::haxe.lang.Runtime.getField_f(src, "damage", 501518447, true)) )));
			
			tgt.duration = ( (((int) (global::haxe.lang.Runtime.getField_f(src, "duration", 344854356, true)) )));
		}
		
		
		/// <summary>
		/// Copies the targeting and firing fields shared by several tower types. minRange,
		/// maxRange, shotDelay, projectileSpeed, attackTime and damageRange are required.
		/// damageDist, damageAngle and the three target fields default to 0.
		/// </summary>
		public static void setCommonTowerProps(global::rambo.battle.MapObjectDef tgt, object towerDef)
		{
			tgt.rangeMin = ( (((int) (global::haxe.lang.Runtime.getField_f(towerDef, "minRange", 1532433099, true)) )));
			
			tgt.rangeMax = ( (((int) (global::haxe.lang.Runtime.getField_f(towerDef, "maxRange", 238876793, true)) )));
			
			tgt.shotDelay = ( (((int) (global::haxe.lang.Runtime.getField_f(towerDef, "shotDelay", 1383671849, true)) )));
			
			tgt.projectileSpeed = ( (((int) (global::haxe.lang.Runtime.getField_f(towerDef, "projectileSpeed", 407925982, true)) )));
			
			tgt.period = ( (((int) (global::haxe.lang.Runtime.getField_f(towerDef, "attackTime", 119764981, true)) )));
			
			tgt.damageRange = ( (((int) (global::haxe.lang.Runtime.getField_f(towerDef, "damageRange", 1148949198, true)) )));
			
			tgt.damageDist = ( (  (( global::haxe.root.Reflect.hasField(towerDef, "damageDist") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(towerDef, "damageDist", 707364725, true))) )) : (0) );
			
			tgt.damageAngle = ( (  (( global::haxe.root.Reflect.hasField(towerDef, "damageAngle") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(towerDef, "damageAngle", 54407396, true))) )) : (0) );
			
			tgt.targetSearchPeriod = ( (  (( global::haxe.root.Reflect.hasField(towerDef, "targetSearchPeriod") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(towerDef, "targetSearchPeriod", 1768449914, true))) )) : (0) );
			
			tgt.targetUpdatePeriod = ( (  (( global::haxe.root.Reflect.hasField(towerDef, "targetUpdatePeriod") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(towerDef, "targetUpdatePeriod", 82214107, true))) )) : (0) );
			
			tgt.targetThreshold = ( (  (( global::haxe.root.Reflect.hasField(towerDef, "targetThreshold") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(towerDef, "targetThreshold", 425934362, true))) )) : (0) );
		}
		
		
		/// <summary>
		/// Passed to convertLevels as levelCreator so that each converted level starts as a
		/// MapObjectLevelDef.
		/// </summary>
		public static global::rambo.battle.MapObjectLevelDef createBattleLevelDef()
		{
			return new global::rambo.battle.MapObjectLevelDef();
		}
		
		
		/// <summary>
		/// Converts one map item definition at one level into a MapObjectDef, or returns null when
		/// its battleType is None. The battleType selects which fields are read and which level
		/// callback copies per-level stats.
		/// </summary>
		public static global::rambo.battle.MapObjectDef convertMapItemDef(object d, int level)
		{
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(d, "battleType", 1517674514, true)), "None"))
			{
				return default(global::rambo.battle.MapObjectDef);
			}
			
			global::rambo.battle.MapObjectDef mapObjectDef = new global::rambo.battle.MapObjectDef();
			
			mapObjectDef.type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(d, "battleType", 1517674514, true));
			
			mapObjectDef.size = ( (((int) (global::haxe.lang.Runtime.getField_f(d, "size", 1280549057, true)) )));

			// destroyedPrefab is assigned only when the def provides destroyedPrefabId.
			if (global::haxe.root.Reflect.hasField(d, "destroyedPrefabId"))
			{
				mapObjectDef.destroyedPrefab = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(d, "destroyedPrefabId", 1627238520, true));
			}
			
			switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(d, "battleType", 1517674514, true)))
			{
				// AcidGun and FlameGun share one tower shape, with spread, dotPercent and levels
				// that carry a duration.
				case "AcidGun":
				case "FlameGun":
				{
					object acidGunDef = global::rambo.CastTools.as_AcidGunDef(d);
					
					global::rambo.BattleConverter.setCommonTowerProps(mapObjectDef, acidGunDef);
					
					mapObjectDef.spread = ( (((int) (global::haxe.lang.Runtime.getField_f(acidGunDef, "spread", 1133691507, true)) )));
					
					mapObjectDef.dotPercent = ( (((int) (global::haxe.lang.Runtime.getField_f(acidGunDef, "dotPercent", 1154147132, true)) )));
					
					mapObjectDef.levels = global::rambo.BattleConverter.convertLevels<global::rambo.battle.MapObjectLevelDef>(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(acidGunDef, "levels", 609205871, true)) ), level, new global::haxe.lang.Closure(typeof(global::rambo.BattleConverter), "createBattleLevelDef", 1754487829), new global::haxe.lang.Closure(typeof(global::rambo.BattleConverter), "copyHealthDamageAndDuration", 543666091));
					
					break;
				}
				
				
				// HQ reads its tower fields directly and not through setCommonTowerProps. It adds
				// spread and gunHealth and does not assign damageDist or damageAngle.
				case "HQ":
				{
					// The gun of a headquarters of any def type (the player's, the clan carrier's).
					object hqDef = d;
					
					mapObjectDef.rangeMin = ( (((int) (global::haxe.lang.Runtime.getField_f(hqDef, "minRange", 1532433099, true)) )));
					
					mapObjectDef.rangeMax = ( (((int) (global::haxe.lang.Runtime.getField_f(hqDef, "maxRange", 238876793, true)) )));
					
					mapObjectDef.shotDelay = ( (((int) (global::haxe.lang.Runtime.getField_f(hqDef, "shotDelay", 1383671849, true)) )));
					
					mapObjectDef.projectileSpeed = ( (((int) (global::haxe.lang.Runtime.getField_f(hqDef, "projectileSpeed", 407925982, true)) )));
					
					mapObjectDef.period = ( (((int) (global::haxe.lang.Runtime.getField_f(hqDef, "attackTime", 119764981, true)) )));
					
					mapObjectDef.damageRange = ( (((int) (global::haxe.lang.Runtime.getField_f(hqDef, "damageRange", 1148949198, true)) )));
					
					mapObjectDef.spread = ( (((int) (global::haxe.lang.Runtime.getField_f(hqDef, "spread", 1133691507, true)) )));
					
					mapObjectDef.gunHealth = ( (((int) (global::haxe.lang.Runtime.getField_f(hqDef, "gunHealth", 318966588, true)) )));
					
					mapObjectDef.targetSearchPeriod = ( (  (( global::haxe.root.Reflect.hasField(hqDef, "targetSearchPeriod") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(hqDef, "targetSearchPeriod", 1768449914, true))) )) : (0) );
					
					mapObjectDef.targetUpdatePeriod = ( (  (( global::haxe.root.Reflect.hasField(hqDef, "targetUpdatePeriod") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(hqDef, "targetUpdatePeriod", 82214107, true))) )) : (0) );
					
					mapObjectDef.targetThreshold = ( (  (( global::haxe.root.Reflect.hasField(hqDef, "targetThreshold") ))) ? (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(hqDef, "targetThreshold", 425934362, true))) )) : (0) );

					mapObjectDef.levels = global::rambo.BattleConverter.convertLevels<global::rambo.battle.MapObjectLevelDef>(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(d, "levels", 609205871, true)) ), level, new global::haxe.lang.Closure(typeof(global::rambo.BattleConverter), "createBattleLevelDef", 1754487829), new global::haxe.lang.Closure(typeof(global::rambo.BattleConverter), "copyHealthAndDamage", 1955118645));
					
					break;
				}
				
				
				// MachineGun adds a required spread to the common tower fields.
				case "MachineGun":
				{
					object machineGunDef = global::rambo.CastTools.as_MachineGunDef(d);
					
					global::rambo.BattleConverter.setCommonTowerProps(mapObjectDef, machineGunDef);
					
					mapObjectDef.spread = ( (((int) (global::haxe.lang.Runtime.getField_f(machineGunDef, "spread", 1133691507, true)) )));
					
					mapObjectDef.levels = global::rambo.BattleConverter.convertLevels<global::rambo.battle.MapObjectLevelDef>(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(d, "levels", 609205871, true)) ), level, new global::haxe.lang.Closure(typeof(global::rambo.BattleConverter), "createBattleLevelDef", 1754487829), new global::haxe.lang.Closure(typeof(global::rambo.BattleConverter), "copyHealthAndDamage", 1955118645));
					
					break;
				}
				
				
				// A mine has no minimum range. triggerRange becomes its maximum range and
				// triggerPeriod its period.
				case "Mine":
				{
					object mineDef = global::rambo.CastTools.as_MineDef(d);
					
					mapObjectDef.rangeMin = 0;
					
					mapObjectDef.rangeMax = ( (((int) (global::haxe.lang.Runtime.getField_f(mineDef, "triggerRange", 1656083813, true)) )));
					
					mapObjectDef.damageRange = ( (((int) (global::haxe.lang.Runtime.getField_f(mineDef, "damageRange", 1148949198, true)) )));
					
					mapObjectDef.period = ( (((int) (global::haxe.lang.Runtime.getField_f(mineDef, "triggerPeriod", 2146362457, true)) )));
					
					mapObjectDef.shotDelay = ( (((int) (global::haxe.lang.Runtime.getField_f(mineDef, "shotDelay", 1383671849, true)) )));
					
					// The level callback object is created on first use, stored in the static
					// __hx_current field and reused on later calls.
					mapObjectDef.levels = global::rambo.BattleConverter.convertLevels<global::rambo.battle.MapObjectLevelDef>(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(d, "levels", 609205871, true)) ), level, new global::haxe.lang.Closure(typeof(global::rambo.BattleConverter), "createBattleLevelDef", 1754487829), (( global::rambo.BattleConverter_convertMapItemDef_450__Fun.__hx_current != null ) ? (global::rambo.BattleConverter_convertMapItemDef_450__Fun.__hx_current) : (global::rambo.BattleConverter_convertMapItemDef_450__Fun.__hx_current = new global::rambo.BattleConverter_convertMapItemDef_450__Fun())));
					
					break;
				}
				
				
				// Buildings and outposts set no tower stats; only their level callback fills
				// per-level data.
				case "Building":
				case "Outpost":
				{
					mapObjectDef.levels = global::rambo.BattleConverter.convertLevels<global::rambo.battle.MapObjectLevelDef>(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(d, "levels", 609205871, true)) ), level, new global::haxe.lang.Closure(typeof(global::rambo.BattleConverter), "createBattleLevelDef", 1754487829), (( global::rambo.BattleConverter_convertMapItemDef_398__Fun.__hx_current != null ) ? (global::rambo.BattleConverter_convertMapItemDef_398__Fun.__hx_current) : (global::rambo.BattleConverter_convertMapItemDef_398__Fun.__hx_current = new global::rambo.BattleConverter_convertMapItemDef_398__Fun())));
					
					break;
				}
				
				
				// RocketLauncher adds a required burstReload to the common tower fields.
				case "RocketLauncher":
				{
					object rocketLauncherDef = global::rambo.CastTools.as_RocketLauncherDef(d);
					
					global::rambo.BattleConverter.setCommonTowerProps(mapObjectDef, rocketLauncherDef);
					
					mapObjectDef.burstReload = ( (((int) (global::haxe.lang.Runtime.getField_f(rocketLauncherDef, "burstReload", 1753576729, true)) )));
					
					mapObjectDef.levels = global::rambo.BattleConverter.convertLevels<global::rambo.battle.MapObjectLevelDef>(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(d, "levels", 609205871, true)) ), level, new global::haxe.lang.Closure(typeof(global::rambo.BattleConverter), "createBattleLevelDef", 1754487829), (( global::rambo.BattleConverter_convertMapItemDef_409__Fun.__hx_current != null ) ? (global::rambo.BattleConverter_convertMapItemDef_409__Fun.__hx_current) : (global::rambo.BattleConverter_convertMapItemDef_409__Fun.__hx_current = new global::rambo.BattleConverter_convertMapItemDef_409__Fun())));
					
					break;
				}
				
				
				// TeslaGun levels carry a duration as well as health and damage.
				case "TeslaGun":
				{
					object teslaGunDef = global::rambo.CastTools.as_TeslaTowerDef(d);
					
					global::rambo.BattleConverter.setCommonTowerProps(mapObjectDef, teslaGunDef);
					
					mapObjectDef.levels = global::rambo.BattleConverter.convertLevels<global::rambo.battle.MapObjectLevelDef>(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(d, "levels", 609205871, true)) ), level, new global::haxe.lang.Closure(typeof(global::rambo.BattleConverter), "createBattleLevelDef", 1754487829), new global::haxe.lang.Closure(typeof(global::rambo.BattleConverter), "copyHealthDamageAndDuration", 543666091));
					
					break;
				}
				
				
				// These three tower types differ only in battleType here; all use the common tower
				// fields and the health-and-damage callback.
				case "LaserGun":
				case "Mortar":
				case "Turret":
				{
					object towerDef = global::rambo.CastTools.as_TowerDef(d);
					
					global::rambo.BattleConverter.setCommonTowerProps(mapObjectDef, towerDef);
					
					mapObjectDef.levels = global::rambo.BattleConverter.convertLevels<global::rambo.battle.MapObjectLevelDef>(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(d, "levels", 609205871, true)) ), level, new global::haxe.lang.Closure(typeof(global::rambo.BattleConverter), "createBattleLevelDef", 1754487829), new global::haxe.lang.Closure(typeof(global::rambo.BattleConverter), "copyHealthAndDamage", 1955118645));
					
					break;
				}
				
				
				// Other battle types get no level callback, so their level entries hold only
				// prefab and states.
				default:
				{
					mapObjectDef.levels = global::rambo.BattleConverter.convertLevels<global::rambo.battle.MapObjectLevelDef>(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(d, "levels", 609205871, true)) ), level, new global::haxe.lang.Closure(typeof(global::rambo.BattleConverter), "createBattleLevelDef", 1754487829), default(global::haxe.lang.Function));
					
					break;
				}
				
			}
			
			return mapObjectDef;
		}
		
		
		/// <summary>
		/// Returns the unit ids whose value in the deploy type's units table is the string None. A
		/// deploy type with no units field gives an empty array.
		/// </summary>
		public static global::haxe.root.Array getSelfdeployedUnits(object deployType)
		{
			global::haxe.root.Array ret = new global::haxe.root.Array();

			if (global::haxe.root.Reflect.hasField(deployType, "units"))
			{
				object un = global::haxe.lang.Runtime.getField(deployType, "units", 652700015, true);

				{
					int _g = 0;

					global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(un);

					while (( _g < _g1.length ))
					{
						string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));

						_g = ( _g + 1 );

						if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(un, key)), "None"))
						{
							ret.push(key);
						}
					}
					
				}
				
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Copies a vertex list into a ContourDef. The order is kept, and x and y are read as
		/// integers.
		/// </summary>
		public static global::rambo.battle.ContourDef convertContourDef(global::haxe.root.Array vertices)
		{
			global::rambo.battle.ContourDef ret = new global::rambo.battle.ContourDef();
			
			ret.verts = new global::haxe.root.Array();

			{
				int _g1 = 0;

				global::haxe.root.Array _g = vertices;

				while (( _g1 < _g.length ))
				{
					object vert = _g.__get(_g1);

					_g1 = ( _g1 + 1 );
					
					global::rambo.battle.Vec2 point = new global::rambo.battle.Vec2(((object) (null) ), ((object) (null) ));
					
					point.x = ( (((int) (global::haxe.lang.Runtime.getField_f(vert, "x", 120, true)) )));
					
					point.y = ( (((int) (global::haxe.lang.Runtime.getField_f(vert, "y", 121, true)) )));

					ret.verts.push(point);
				}
				
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Converts an array of vertex arrays into a fixed-length ContourDef array of the same
		/// length; empty input gives a zero-length array.
		/// </summary>
		public static global::rambo.battle.ContourDef[] convertContourDefList(global::haxe.root.Array contours)
		{
			global::rambo.battle.ContourDef[] ret = new global::rambo.battle.ContourDef[contours.length];
			
			{
				int _g1 = 0;

				int _g = contours.length;

				while (( _g1 < _g ))
				{
					int i = _g1++;

					global::rambo.battle.ContourDef contour = new global::rambo.battle.ContourDef();

					contour.verts = new global::haxe.root.Array();

					{
						int _g2 = 0;

						global::haxe.root.Array _g3 = ((global::haxe.root.Array) (contours.__get(i)) );

						while (( _g2 < _g3.length ))
						{
							object vert = _g3.__get(_g2);

							_g2 = ( _g2 + 1 );

							global::rambo.battle.Vec2 point = new global::rambo.battle.Vec2(((object) (null) ), ((object) (null) ));
							
							point.x = ( (((int) (global::haxe.lang.Runtime.getField_f(vert, "x", 120, true)) )));
							
							point.y = ( (((int) (global::haxe.lang.Runtime.getField_f(vert, "y", 121, true)) )));

							contour.verts.push(point);
						}
						
					}
					
					ret[i] = contour;
				}
				
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Builds one ObjectState per map item, in orderedKeys order, skipping items whose
		/// definition has battleType None. Each state carries the id, coordinates, defId, level and
		/// current state id, and the stored damage percentage when applyDamageState is set.
		/// </summary>
		public static global::haxe.root.Array convertObjectsState(object items, object defs, bool applyDamageState)
		{
			global::haxe.root.Array ret = new global::haxe.root.Array();

			{
				int _g = 0;

				global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);

				while (( _g < _g1.length ))
				{
					string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));

					_g = ( _g + 1 );

					object o = global::haxe.root.Reflect.field(items, key);

					// Uses the same None test as convertMapItemDef, so states and definitions
					// cover the same items.
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(defs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(o, "defId", 1461859584, true))), "battleType", 1517674514, true)), "None"))
					{
						continue;
					}
					
					global::rambo.battle.ObjectState item = new global::rambo.battle.ObjectState();
					
					// The item id is the storage key parsed as an integer, e.g. key "15" gives id
					// 15.
					item.id = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key))) );
					
					item.x = ( (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(o, "coords", 1216652318, true), "x", 120, true)) )));
					
					item.y = ( (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(o, "coords", 1216652318, true), "y", 121, true)) )));
					
					item.def = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(o, "defId", 1461859584, true));
					
					item.level = ( (((int) (global::haxe.lang.Runtime.getField_f(o, "level", 1919096196, true)) )));
					
					item.state = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(o, "state", 67859985, true), "stateId", 912399436, true));
					
					// health is assigned only when applyDamageState is true and the item has a
					// damageState, and it takes startPercent; otherwise it is not assigned.
					if (( applyDamageState && global::haxe.root.Reflect.hasField(o, "damageState") ))
					{
						object _g2 = null;

						if (global::haxe.root.Reflect.hasField(o, "damageState"))
						{
							_g2 = global::haxe.lang.Runtime.getField(o, "damageState", 1684497186, true);
						}
						else
						{
							throw global::haxe.lang.HaxeException.wrap("Field \"damageState\" is missing");
						}
						
						item.health = ( (((int) (global::haxe.lang.Runtime.getField_f(_g2, "startPercent", 1787203203, true)) )));
					}
					
					ret.push(item);
				}
				
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Collects the defence hero states into an array by giving getHeroes a function object
		/// that holds the hero defs, the defender health modifier, the context and the result
		/// array.
		/// </summary>
		public static global::haxe.root.Array convertHeroesState(global::haxe.lang.Function getHeroes, global::rambo.Context context)
		{
			global::haxe.root.Array ret = new global::haxe.root.Array();

			object defs = context.defs._get(new global::haxe.root.Array(new object[]{"heroes"}));

			// Read once from commonVariables and handed to the function object, not looked up
			// again for each hero.
			double healthModifier = global::haxe.lang.Runtime.toDouble(context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "defenderHeroHealthModifier"})));

			getHeroes.__hx_invoke1_o(((double) (0) ), new global::rambo.BattleConverter_convertHeroesState_525__Fun(defs, healthModifier, context, ret));
			
			return ret;
		}
		
		
		/// <summary>
		/// Builds one SquadState per attacker squad, in orderedKeys order, holding its unit type,
		/// count and level and any hero data. Squads are left out unless something marks them to
		/// keep.
		/// </summary>
		public static global::haxe.root.Array convertSquadsState(object squads, object heroes, global::rambo.Context context)
		{
			object defs = context.defs._get(new global::haxe.root.Array(new object[]{"heroes"}));

			// Attacker heroes come from the heroes argument, which doConvertState gives an
			// empty-object fallback when storage has none.
			object _g = heroes;
			
			object attackHeroes;

			if (_g != null)
			{
				attackHeroes = _g;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:553: characters 25-64)");
			}

			global::haxe.root.Array ret = new global::haxe.root.Array();

			object t = context.storage._get(new global::haxe.root.Array(new object[]{"self", "units"}));

			// units may be null here; the level lookup below then falls back to 0 for every squad.
			object attackUnits = (( t != null ) ? (t) : (default(object)));

			{
				int _g1 = 0;

				global::haxe.root.Array _g2 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);

				while (( _g1 < _g2.length ))
				{
					string key = global::haxe.lang.Runtime.toString(_g2.__get(_g1));

					_g1 = ( _g1 + 1 );

					object squad = global::haxe.root.Reflect.field(squads, key);

					// The keep flag starts as remove and sits in a one-element array, so that the
					// hero function object, which receives the array, can change it.
					bool[] remove = new bool[]{true};

					global::rambo.battle.SquadState squadState = new global::rambo.battle.SquadState();
					
					squadState.id = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key))) );

					if (global::haxe.root.Reflect.hasField(squad, "units"))
					{
						object squadUnits = global::haxe.lang.Runtime.getField(squad, "units", 652700015, true);

						// A squad with units is kept only if its count is above 0. Count 5 keeps
						// it; count 0 leaves it marked for removal unless hero handling clears the
						// flag.
						remove[0] = ( global::haxe.lang.Runtime.compare((( ((int) (global::haxe.lang.Runtime.getField_f(squadUnits, "count", 1248019663, true)) ) )), ((int) (0) )) <= 0 );

						squadState.def = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squadUnits, "defId", 1461859584, true));

						squadState.count = ( (((int) (global::haxe.lang.Runtime.getField_f(squadUnits, "count", 1248019663, true)) )));

						int level = 0;

						// The level is the attacker's level for this unit type, or 0 when
						// self.units is missing or has no entry for the defId.
						if (( ( attackUnits != default(object) ) && global::haxe.root.Reflect.hasField(attackUnits, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squadUnits, "defId", 1461859584, true))) ))
						{
							level = ( (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(attackUnits, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squadUnits, "defId", 1461859584, true))), "level", 1919096196, true)) )));
						}
						
						squadState.level = level;
					}

					if (global::haxe.root.Reflect.hasField(squad, "heroId"))
					{
						// The function object receives the keep flag, attacker heroes, hero defs,
						// context and this squadState, and is invoked once with the squad's
						// heroId.
						new global::rambo.BattleConverter_convertSquadsState_573__Fun(remove, attackHeroes, defs, context, squadState).__hx_invoke1_o(((double) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(squad, "heroId", 138734197, true))) ), global::haxe.lang.Runtime.undefined);
					}
					
					// Squads with no units and no hero keep the initial flag and are dropped.
					if (( !(remove[0]) ))
					{
						ret.push(squadState);
					}
				}
				
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Returns a hero's skill id with one power per skill effect, computed from the hero's
		/// fusionCounter. The skill id and its effects list are both required.
		/// </summary>
		public static global::rambo.battle.HeroSkillState convertHeroSkill(object hero, global::rambo.Context context)
		{
			string skillId = global::haxe.lang.Runtime.toString(context.defs._get(new global::haxe.root.Array(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), "skillId"})));

			if (!string.Equals(skillId, default(string)))
			{
				
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:605: characters 22-73)");
			}
			
			global::haxe.root.Array powers = new global::haxe.root.Array(new object[]{});

			global::haxe.root.Array _g = ((global::haxe.root.Array) (context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", skillId, "effects"}))) );

			if (_g != null)
			{
				
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:607: characters 22-74)");
			}
			
			{
				int _g1 = 0;

				int _g2 = _g.length;

				while (( _g1 < _g2 ))
				{
					int i = _g1++;

					// abilAddBoost powers are kept as they are, and all other effects are scaled
					// by 100. A computed power of 3 becomes 3 for abilAddBoost and 300 for any
					// other effect.
					int mul = ( string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(_g.__get(i)).__get(0)), "abilAddBoost") ? 1 : 100 );

					powers.push(((int) (( context.modules.heroes.calculateSkillPower(skillId, ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) ), i) * mul )) ));
				}
				
			}
			
			return new global::rambo.battle.HeroSkillState(){ def = skillId, powers = powers};
		}
		
		
		/// <summary>
		/// Builds SkillDefs keyed by skill id for the skills of attack heroes and then defence
		/// heroes. Attack heroes are found as in convertHeroDefs; the hero def's skillId selects
		/// the skill definition.
		/// </summary>
		public static global::haxe.ds.StringMap convertHeroSkills(object squads, object mapItems, object heroDefs, object skillDefs, object attackHeroes, global::haxe.lang.Function getDefenseHeroes)
		{
			global::haxe.ds.StringMap ret = new global::haxe.ds.StringMap();

			{
				int _g = 0;

				global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(squads);

				while (( _g < _g1.length ))
				{
					string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));

					_g = ( _g + 1 );

					if (( !global::haxe.root.Reflect.hasField(global::haxe.root.Reflect.field(squads, key), "heroId") ))
					{
						continue;
					}
					
					object squad = global::haxe.root.Reflect.field(squads, key);

					int heroId = 0;

					if (global::haxe.root.Reflect.hasField(squad, "heroId"))
					{
						heroId = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(squad, "heroId", 138734197, true))) );
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Field \"heroId\" is missing");
					}

					// Uses the same heroId-to-string lookup as convertHeroDefs.
					object attackHero = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(attackHeroes, ( "" + ( ((int) (heroId) ) ))), "defId", 1461859584, true);

					object heroDef = global::haxe.root.Reflect.field(heroDefs, global::haxe.lang.Runtime.toString(attackHero));

					// A skill used by several heroes is converted again for each and replaced, so
					// one entry per skill id remains.
					ret.set(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroDef, "skillId", 857480140, true)), global::rambo.BattleConverter.convertHeroSkillDef(global::haxe.root.Reflect.field(skillDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroDef, "skillId", 857480140, true)))));
				}
				
			}
			
			// The function object holds this same map, the skill defs and the hero defs, so skills
			// of defence heroes land in ret.
			getDefenseHeroes.__hx_invoke1_o(((double) (0) ), new global::rambo.BattleConverter_convertHeroSkills_633__Fun(ret, skillDefs, heroDefs));
			
			return ret;
		}
		
		
		/// <summary>
		/// Converts each skill effect into a typed SkillEffectDef, choosing the type by the
		/// effect's first field name and its stat. Stats not listed throw not implemented, and
		/// unknown effect names give a base SkillEffectDef. The array keeps the effects' order,
		/// which matches the order of the powers built in convertHeroSkill.
		/// </summary>
		public static global::rambo.battle.skills.SkillDef convertHeroSkillDef(object skillDef)
		{
			global::rambo.battle.skills.SkillEffectDef[] effects = new global::rambo.battle.skills.SkillEffectDef[((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(skillDef, "effects", 776725698, true)) ).length];

			int i = 0;

			{
				int _g = 0;

				global::haxe.root.Array _g1 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(skillDef, "effects", 776725698, true)) );

				while (( _g < _g1.length ))
				{
					object effectDef = _g1.__get(_g);

					_g = ( _g + 1 );

					int k = ((int) (i++) );
					
					global::rambo.battle.skills.SkillEffectDef tmp = null;

					switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(effectDef).__get(0)))
					{
						case "abilAddBoost":
						{
							object abilAddBoost = global::haxe.lang.Runtime.getField(effectDef, "abilAddBoost", 622336102, true);
							
							global::rambo.battle.skills.AbilBoostCount v = null;

							// abilAddBoost supports only the paratroops stat; any other stat
							// throws.
							if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(abilAddBoost, "stat", 1281090516, true)), "paratroops"))
							{
								v = new global::rambo.battle.skills.AbilBoostCount();
							}
							else
							{
								throw global::haxe.lang.HaxeException.wrap("not implemented");
							}
							
							if (global::haxe.root.Reflect.hasField(abilAddBoost, "abil"))
							{
								v.abil = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(abilAddBoost, "abil", 1080584964, true));
							}

							tmp = v;
							
							break;
						}
						
						
						case "abilMultBoost":
						{
							object abilMultBoost = global::haxe.lang.Runtime.getField(effectDef, "abilMultBoost", 1629511023, true);

							global::rambo.battle.skills.AbilBoost v1 = null;

							// Multiplier boosts support cooldown, damage and duration; each maps
							// to its own AbilBoost subtype.
							switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(abilMultBoost, "stat", 1281090516, true)))
							{
								case "cooldown":
								{
									global::rambo.battle.skills.AbilBoost v2 = new global::rambo.battle.skills.AbilBoostCooldown();

									v1 = v2;
									
									break;
								}
								
								
								case "damage":
								{
									global::rambo.battle.skills.AbilBoost v3 = new global::rambo.battle.skills.AbilBoostDamage();

									v1 = v3;
									
									break;
								}
								
								
								case "duration":
								{
									global::rambo.battle.skills.AbilBoost v4 = new global::rambo.battle.skills.AbilBoostDuration();

									v1 = v4;
									
									break;
								}
								
								
								default:
								{
									throw global::haxe.lang.HaxeException.wrap("not implemented");
								}
								
							}
							
							if (global::haxe.root.Reflect.hasField(abilMultBoost, "abil"))
							{
								v1.abil = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(abilMultBoost, "abil", 1080584964, true));
							}

							tmp = v1;
							
							break;
						}
						
						
						// energyGainIncrease takes no parameters from the def.
						case "energyGainIncrease":
						{
							tmp = new global::rambo.battle.skills.EnergyGainIncrease();
							
							break;
						}
						
						
						case "explodeOnDeathBoost":
						{
							object explodeOnDeathBoost = global::haxe.lang.Runtime.getField(effectDef, "explodeOnDeathBoost", 1938023119, true);

							global::rambo.battle.skills.ExplodeOnDeath v2 = new global::rambo.battle.skills.ExplodeOnDeath();

							// range is assigned only when present; otherwise ExplodeOnDeath keeps
							// its own default.
							if (global::haxe.root.Reflect.hasField(explodeOnDeathBoost, "range"))
							{
								v2.range = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(explodeOnDeathBoost, "range", 1679795645, true))) );
							}

							tmp = v2;
							
							break;
						}
						
						
						case "rangeBuildingBoost":
						{
							object rangeBuildingBoost = global::haxe.lang.Runtime.getField(effectDef, "rangeBuildingBoost", 1528064018, true);

							global::rambo.battle.skills.BuildingBoost v1 = null;

							// Building boosts support attackSpeed, damage, duration and health;
							// other stats throw.
							switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(rangeBuildingBoost, "stat", 1281090516, true)))
							{
								case "attackSpeed":
								{
									global::rambo.battle.skills.BuildingBoost v2 = new global::rambo.battle.skills.BuildingBoostAttackSpeed();

									v1 = v2;
									
									break;
								}
								
								
								case "damage":
								{
									global::rambo.battle.skills.BuildingBoost v3 = new global::rambo.battle.skills.BuildingBoostDamage();

									v1 = v3;
									
									break;
								}
								
								
								case "duration":
								{
									global::rambo.battle.skills.BuildingBoost v4 = new global::rambo.battle.skills.BuildingBoostDuration();

									v1 = v4;
									
									break;
								}
								
								
								case "health":
								{
									global::rambo.battle.skills.BuildingBoost v5 = new global::rambo.battle.skills.BuildingBoostHealth();

									v1 = v5;
									
									break;
								}
								
								
								default:
								{
									throw global::haxe.lang.HaxeException.wrap("not implemented");
								}
								
							}
							
							// radius is required. battleType and defId optionally narrow which
							// buildings the boost affects.
							v1.radius = ( (((int) (global::haxe.lang.Runtime.getField_f(rangeBuildingBoost, "radius", 821481554, true)) )));

							if (global::haxe.root.Reflect.hasField(rangeBuildingBoost, "battleType"))
							{
								v1.type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(rangeBuildingBoost, "battleType", 1517674514, true));
							}
							
							if (global::haxe.root.Reflect.hasField(rangeBuildingBoost, "defId"))
							{
								v1.def = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(rangeBuildingBoost, "defId", 1461859584, true));
							}
							
							tmp = v1;
							
							break;
						}
						
						
						case "unitBoost":
						{
							object unitBoost = global::haxe.lang.Runtime.getField(effectDef, "unitBoost", 903556607, true);

							global::rambo.battle.skills.UnitBoost v1 = null;

							// Unit boosts support attackSpeed, damage, heal, health, mineArmour
							// and moveSpeed; moveSpeed maps to UnitBoostSpeed.
							switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(unitBoost, "stat", 1281090516, true)))
							{
								case "attackSpeed":
								{
									global::rambo.battle.skills.UnitBoost v2 = new global::rambo.battle.skills.UnitBoostAttackSpeed();

									v1 = v2;
									
									break;
								}
								
								
								case "damage":
								{
									global::rambo.battle.skills.UnitBoost v3 = new global::rambo.battle.skills.UnitBoostDamage();

									v1 = v3;
									
									break;
								}
								
								
								case "heal":
								{
									global::rambo.battle.skills.UnitBoost v4 = new global::rambo.battle.skills.UnitBoostHeal();

									v1 = v4;
									
									break;
								}
								
								
								case "health":
								{
									global::rambo.battle.skills.UnitBoost v5 = new global::rambo.battle.skills.UnitBoostHealth();

									v1 = v5;
									
									break;
								}
								
								
								case "mineArmour":
								{
									global::rambo.battle.skills.UnitBoost v6 = new global::rambo.battle.skills.UnitBoostMineArmour();

									v1 = v6;
									
									break;
								}
								
								
								case "moveSpeed":
								{
									global::rambo.battle.skills.UnitBoost v7 = new global::rambo.battle.skills.UnitBoostSpeed();

									v1 = v7;
									
									break;
								}
								
								
								default:
								{
									throw global::haxe.lang.HaxeException.wrap("not implemented");
								}
								
							}
							
							// unitId, global and hero are each assigned only when present in the
							// def.
							if (global::haxe.root.Reflect.hasField(unitBoost, "unitId"))
							{
								v1.unitId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(unitBoost, "unitId", 1670689663, true));
							}
							
							if (global::haxe.root.Reflect.hasField(unitBoost, "global"))
							{
								v1.@global = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(unitBoost, "global", 665989475, true));
							}
							
							if (global::haxe.root.Reflect.hasField(unitBoost, "hero"))
							{
								v1.hero = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(unitBoost, "hero", 1158363130, true));
							}

							tmp = v1;
							
							break;
						}
						
						
						default:
						{
							tmp = new global::rambo.battle.skills.SkillEffectDef();
							
							break;
						}
						
					}

					// k counts effects in order, so each slot matches its position in the effects
					// list.
					effects[k] = tmp;
				}
				
			}
			
			return new global::rambo.battle.skills.SkillDef(effects);
		}
		
		
		/// <summary>
		/// Adds one SkillDef per distinct perk key to skills and returns the same map. The key is
		/// the perk type, joined with an underscore to its target when the perk has one. Only the
		/// first perk for each key, in orderedKeys order, is converted.
		/// </summary>
		public static global::haxe.ds.StringMap convertPerksToSkills(global::haxe.ds.StringMap skills, object perks)
		{
			// Records which perk keys have already been handled, so later perks with the same key
			// are skipped.
			object defPerks = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});

			{
				int _g = 0;

				global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(perks);

				while (( _g < _g1.length ))
				{
					string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));

					_g = ( _g + 1 );

					object p = global::haxe.root.Reflect.field(perks, key);

					string t = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(p, "type", 1292432058, true));

					// The target is the first present of targetUnit, targetMapItem and
					// targetResource, or null when there is none.
					string tg = ( (global::haxe.root.Reflect.hasField(p, "targetUnit") ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(p, "targetUnit", 668624501, true)) : (global::haxe.root.Reflect.hasField(p, "targetMapItem") ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(p, "targetMapItem", 1642736254, true)) : (global::haxe.root.Reflect.hasField(p, "targetResource") ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(p, "targetResource", 608978239, true)) : default(string)))) );

					// A UnitDamage perk with targetUnit u1 gives the key UnitDamage_u1; one
					// without a target gives just UnitDamage.
					string perk = ( string.Equals(tg, default(string)) ? (t) : ( global::haxe.lang.Runtime.concat(( global::haxe.lang.Runtime.concat(t, "_") ), tg)) );
					
					if (global::haxe.root.Reflect.hasField(defPerks, perk))
					{
						continue;
					}
					
					global::haxe.root.Reflect.setField(defPerks, perk, p);
					
					global::rambo.battle.skills.SkillDef def = global::rambo.BattleConverter.convertPerkToSkill(p);

					// Perks of unsupported types still produce a SkillDef, one with no effects,
					// and are stored under their key.
					if (( def != default(global::rambo.battle.skills.SkillDef) ))
					{
						skills.set(perk, def);
					}
				}
				
			}
			
			return skills;
		}
		
		
		/// <summary>
		/// Maps five perk types to one boost effect each and wraps it in a SkillDef. Other types
		/// give a SkillDef with an empty effects array.
		/// </summary>
		public static global::rambo.battle.skills.SkillDef convertPerkToSkill(object perk)
		{
			global::rambo.battle.skills.SkillEffectDef effect = null;

			// Unit perks with a targetUnit set unitId and mark the boost global; without a target,
			// both fields are left at their defaults.
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(perk, "type", 1292432058, true)), "UnitDamage"))
			{
				effect = new global::rambo.battle.skills.UnitBoostDamage();
				
				if (global::haxe.root.Reflect.hasField(perk, "targetUnit"))
				{
					((global::rambo.battle.skills.UnitBoostDamage) (effect) ).unitId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(perk, "targetUnit", 668624501, true));

					((global::rambo.battle.skills.UnitBoostDamage) (effect) ).@global = true;
				}
				
			}
			else
			{
				if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(perk, "type", 1292432058, true)), "UnitHealth"))
				{
					effect = new global::rambo.battle.skills.UnitBoostHealth();
					
					if (global::haxe.root.Reflect.hasField(perk, "targetUnit"))
					{
						((global::rambo.battle.skills.UnitBoostHealth) (effect) ).unitId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(perk, "targetUnit", 668624501, true));

						((global::rambo.battle.skills.UnitBoostHealth) (effect) ).@global = true;
					}
					
				}
				else
				{
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(perk, "type", 1292432058, true)), "UnitHeal"))
					{
						effect = new global::rambo.battle.skills.UnitBoostHeal();
						
						if (global::haxe.root.Reflect.hasField(perk, "targetUnit"))
						{
							((global::rambo.battle.skills.UnitBoostHeal) (effect) ).unitId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(perk, "targetUnit", 668624501, true));

							((global::rambo.battle.skills.UnitBoostHeal) (effect) ).@global = true;
						}
						
					}
					else
					{
						// Building perks with a targetMapItem set def to it; these building boosts
						// get no radius here.
						if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(perk, "type", 1292432058, true)), "BuildingDamage"))
						{
							effect = new global::rambo.battle.skills.BuildingBoostDamage();
							
							if (global::haxe.root.Reflect.hasField(perk, "targetMapItem"))
							{
								((global::rambo.battle.skills.BuildingBoostDamage) (effect) ).def = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(perk, "targetMapItem", 1642736254, true));
							}
							
						}
						else
						{
							if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(perk, "type", 1292432058, true)), "BuildingHealth"))
							{
								effect = new global::rambo.battle.skills.BuildingBoostHealth();
								
								if (global::haxe.root.Reflect.hasField(perk, "targetMapItem"))
								{
									((global::rambo.battle.skills.BuildingBoostHealth) (effect) ).def = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(perk, "targetMapItem", 1642736254, true));
								}
								
							}
							
						}
						
					}
					
				}
				
			}
			
			// The effects array has zero or one element depending on whether a supported type
			// matched.
			global::rambo.battle.skills.SkillEffectDef[] effects = default(global::rambo.battle.skills.SkillEffectDef[]);

			if (( effect == default(global::rambo.battle.skills.SkillEffectDef) ))
			{
				effects = new global::rambo.battle.skills.SkillEffectDef[]{};
			}
			else
			{
				effects = new global::rambo.battle.skills.SkillEffectDef[]{effect};
			}
			
			return new global::rambo.battle.skills.SkillDef(effects);
		}
		
		
		/// <summary>
		/// Sums perk values per perk key, keeping only perks whose type is in allowedPerkTypes,
		/// then scales each sum by 100 and truncates it to an int. perks maps perk ids to the
		/// number owned. Every owned perk id must have a definition, or an exception is thrown.
		/// </summary>
		public static global::haxe.ds.StringMap convertPerks(global::rambo.Context context, object perks, global::haxe.root.Array allowedPerkTypes)
		{
			global::haxe.ds.StringMap defPerks = new global::haxe.ds.StringMap();

			{
				int _g = 0;

				global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(perks);

				while (( _g < _g1.length ))
				{
					string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));

					_g = ( _g + 1 );

					object _g2 = context.defs._get(new global::haxe.root.Array(new object[]{"perks", key}));
					
					object p;

					if (_g2 != null)
					{
						p = _g2;
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:793: characters 26-64)");
					}

					// The type filter runs before the key is built, so perks of other types never
					// reach the sums.
					if (( allowedPerkTypes.indexOf(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(p, "type", 1292432058, true)), default(object)) == -1 ))
					{
						continue;
					}

					string t = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(p, "type", 1292432058, true));

					string tg = ( (global::haxe.root.Reflect.hasField(p, "targetUnit") ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(p, "targetUnit", 668624501, true)) : (global::haxe.root.Reflect.hasField(p, "targetMapItem") ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(p, "targetMapItem", 1642736254, true)) : (global::haxe.root.Reflect.hasField(p, "targetResource") ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(p, "targetResource", 608978239, true)) : default(string)))) );

					string perk = ( string.Equals(tg, default(string)) ? (t) : ( global::haxe.lang.Runtime.concat(( global::haxe.lang.Runtime.concat(t, "_") ), tg)) );
					
					object tmp = defPerks.get(perk);

					if (( tmp == default(object) ))
					{
						tmp = 0.0;
					}
					
					// Each perk adds its value times the owned count. With value 0.05 and count 3,
					// 0.15 is added; a perk with no value adds 0.
					defPerks.set(perk, (( ( global::haxe.lang.Runtime.toDouble(tmp) + ( ( global::haxe.root.Reflect.hasField(p, "value") ? global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(p, "value", 834174833, true)) : 0.0 ) * global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(perks, key))) ) )));
				}
				
			}
			
			global::haxe.ds.StringMap ret = new global::haxe.ds.StringMap();

			object _g3 = new global::haxe.ds._StringMap.StringMapKeyIterator(((global::haxe.ds.StringMap) (defPerks) ));
			
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(_g3, "hasNext", 407283053, ((global::haxe.root.Array) (null) ))))
			{
				string key1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(_g3, "next", 1224901875, ((global::haxe.root.Array) (null) )));

				// Sums become integers: 0.15 becomes 15. Perk ids that share a key were already
				// added together above.
				ret.set(key1, ( ((int) (( global::haxe.lang.Runtime.toDouble(defPerks.get(key1)) * 100 )) ) ));
			}
			
			return ret;
		}
		
		
		public static global::haxe.ds.StringMap convertAttackerPerksState(global::rambo.Context context)
		{
			object perks = context.storage._get(new global::haxe.root.Array(new object[]{"self", "perks"}));

			global::haxe.ds.StringMap ret = new global::haxe.ds.StringMap();

			if (( perks != null ))
			{
				// Attackers use only unit perks. Without self.perks, the result is an empty map.
				return global::rambo.BattleConverter.convertPerks(context, perks, new global::haxe.root.Array(new object[]{"UnitDamage", "UnitHealth", "UnitHeal"}));
			}
			
			return ret;
		}
		
		
		public static global::haxe.ds.StringMap convertDefenderPerksState(global::rambo.Context context)
		{
			object perks = context.storage._get(new global::haxe.root.Array(new object[]{"owner", "perks"}));

			global::haxe.ds.StringMap ret = new global::haxe.ds.StringMap();

			if (( perks != null ))
			{
				// Defenders use only building perks. Without owner.perks, the result is an empty
				// map.
				return global::rambo.BattleConverter.convertPerks(context, perks, new global::haxe.root.Array(new object[]{"BuildingDamage", "BuildingHealth"}));
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Returns the attacker's starting energy scaled by 100. The stored energy is required, and
		/// the BattleEnergy perk value is added before scaling.
		/// </summary>
		public static int convertEnegryState(global::rambo.Context context)
		{
			object _g = context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "energy"}));
			
			double energy;

			if (_g != null)
			{
				energy = global::haxe.lang.Runtime.toDouble(_g);
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:821: characters 27-73)");
			}

			energy = energy + context.modules.perks.getPerksValueFromSelf("BattleEnergy", default(object));

			// Stored energy 12 plus a perk value of 3 gives 15, which is returned as 1500.
			return ((int) (energy * 100) );
		}
	}
}
