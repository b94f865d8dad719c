/*
 * Runs a player's global map: opening cells, filling them with NPC or real-player opponents,
 * asking the matchmaking service for new enemies, and collecting tribute from owned zones and
 * mines. Cell definitions are read from context.defs under globalMap.cells. Live state sits in
 * context.storage under self.globalMap.openCells, keyed by cell id, so a cell is open exactly when
 * that entry exists. Spawning runs from spawnBase through spawnBases into changeEnemy or
 * spawnNpcBase, which relies on chooseNpcMap and createBattleReport. Tribute runs from
 * collectTribute through doForOwnCells callbacks. Most methods read the stored userId and throw
 * when it, or another required entry, is missing.
 */
using haxe.root;
using elravan.core;

namespace rambo.modules
{
	/// <summary>
	/// Derives from haxe.lang.HxObject, so its methods and the context field can be reached by name
	/// as well as by direct calls, through the __hx_getField, __hx_setField and __hx_invokeField
	/// overrides at the end of the class.
	/// </summary>
	public class GlobalMapModule : haxe.lang.HxObject
	{
		/// <summary>
		/// The only instance state. Every method reaches static game data through context.defs,
		/// mutable player state through context.storage, sibling modules (player, battle, random,
		/// perks, restrictions, battleReports) through context.modules, and the outgoing event list
		/// through context.commandEvents. Nothing works until this is set.
		/// </summary>
		public    Context context;

		/// <summary>
		/// Leaves context unassigned. An instance built this way must have context set, for example
		/// through __hx_setField, before any method that reads defs or storage is called, or that
		/// method dereferences null.
		/// </summary>
		public    GlobalMapModule(haxe.lang.EmptyObject empty)
		{
		}


		/// <summary>
		/// The usual constructor; it hands off to the static __hx_ctor helper so the field
		/// assignment lives in one place.
		/// </summary>
		public    GlobalMapModule(Context context)
		{
			global::rambo.modules.GlobalMapModule.__hx_ctor_rambo_modules_GlobalMapModule(this, context);
		}


		/// <summary>
		/// Stores the shared Context on the new instance; this is the only setup the module needs.
		/// </summary>
		public static    void __hx_ctor_rambo_modules_GlobalMapModule(global::rambo.modules.GlobalMapModule __hx_this, Context context)
		{
			__hx_this.context = context;
		}


		private static System.Collections.Generic.Dictionary<string, int> fieldIds;


		/// <summary>
		/// Asks the matchmaking service for a new opponent on cellId by pushing a change request
		/// rather than picking the enemy locally. newSpawn and needCheck are nullable flags, and
		/// excludeIds, when given, overrides the computed exclude lists. The call is rejected if
		/// the cell is still on cooldown, and it requires userId, rating and exp in storage.
		/// </summary>
		public virtual    void changeEnemy(double commandTime, string cellId, object newSpawn, object needCheck, global::haxe.root.Array excludeIds)
		{
			// A null flag counts as true, so callers that pass null for both, such as setOpenCell,
			// get the cooldown check and a fresh spawn.
			bool @checkCD = @needCheck == null || global::haxe.lang.Runtime.toBool(@needCheck);
			bool @needSpawn = @newSpawn == null || global::haxe.lang.Runtime.toBool(@newSpawn);
			global::rambo.modules.GlobalMapModule self = this;
			// The definition is needed both for its type, which chooses the mine or opponent path
			// below, and for the mine settings; an unknown cell id throws right away.
			object @defCell = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
			if (@defCell == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:38: characters 22-70)");
			}

			if (@checkCD)
			{
				// The cooldown is measured from the stored time of this open cell. If the cell has
				// no time field, or is not stored yet as during setOpenCell, the check passes.
				object @openTime = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "time"}));
				if (@openTime != null)
				{
					// Mines use changeEnemyPeriodForMines and every other type uses
					// changeEnemyPeriod. Example: openTime 1000 with a period of 600 rejects
					// commandTime 1600 (1600 >= 1600) and accepts 1601.
					if ((global::haxe.lang.Runtime.toDouble(@openTime) + (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@defCell, "type", 1292432058, true)), "mine") ? global::haxe.lang.Runtime.toDouble(self.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "changeEnemyPeriodForMines"}))) : global::haxe.lang.Runtime.toDouble(self.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "changeEnemyPeriod"}))))) >= commandTime)
					{
						throw haxe.lang.HaxeException.wrap("Прошло недостаточно времени для смены соперника");
					}

				}

			}

			global::haxe.root.Array @mineExcludes = new global::haxe.root.Array(new object[]{});
			global::haxe.root.Array @playerExcludes = new global::haxe.root.Array(new object[]{});
			// A supplied list becomes both exclude lists as one shared array, so anything pushed
			// to one would also appear in the other. The open-cell scan below is then skipped.
			if (excludeIds != null)
			{
				@mineExcludes = excludeIds;
				@playerExcludes = excludeIds;
			}
			else
			{
				// The openCells map must exist here; it is only read when no exclude list was
				// supplied.
				object @openCells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
				if (@openCells != null)
				{
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:62: characters 28-80)");
				}

				int keyIndex = 0;
				// Walks every open cell, but the branch is picked by the type of the target cell,
				// not the visited one: a mine target collects every stored playerMapId, a zone
				// target collects every stored playerId, and other types collect nothing.
				global::haxe.root.Array cellKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(@openCells);
				while (keyIndex < cellKeys.length)
				{
					string @cID = global::haxe.lang.Runtime.toString(cellKeys.__get(keyIndex));
					 ++ keyIndex;
					object @openCell = global::haxe.root.Reflect.field(@openCells, @cID);
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@defCell, "type", 1292432058, true)), "mine"))
					{
						if (global::haxe.root.Reflect.hasField(@openCell, "playerMapId"))
						{
							string @mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@openCell, "playerMapId", 167693942, true));
							// indexOf keeps the lists free of duplicates when several cells share
							// the same map or player.
							if (@mineExcludes.indexOf(@mapId, null) == -1)
							{
								@mineExcludes.push(@mapId);
							}

						}

					}
					else if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@defCell, "type", 1292432058, true)), "zone"))
					{
						if (global::haxe.root.Reflect.hasField(@openCell, "playerId"))
						{
							string @playerId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@openCell, "playerId", 1213433244, true));
							if (@playerExcludes.indexOf(@playerId, null) == -1)
							{
								@playerExcludes.push(@playerId);
							}

						}

					}

				}

			}

			// userId becomes the matchmaking request key in the change pushed at the end, so it is
			// required.
			string @userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
			if (!string.Equals(@userId, (string) null))
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:82: characters 21-60)");
			}

			// Both rating and exp are required; they go into the payload as numeric fields
			// alongside the spawn flag, the exclude list, the cell id and the value "opponent".
			object @minRating = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "rating"}));
			int @intMinRating = 0;
			if (@minRating != null)
			{
				@intMinRating = global::haxe.lang.Runtime.toInt(@minRating);
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:87: characters 21-67)");
			}

			object @minPlayerExp = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "exp"}));
			int @intMinPlayerExp = 0;
			if (@minPlayerExp != null)
			{
				@intMinPlayerExp = global::haxe.lang.Runtime.toInt(@minPlayerExp);
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:88: characters 18-61)");
			}

			// Starts with the player exclude list and the "opponent" value, which the mine branch
			// then resets to mine-specific values by setting the type and excludes fields.
			object @payload = new haxe.lang.DynamicObject(new int[]{25625295, 557072473, 1126600993, 1292432058}, new object[]{@needSpawn, @playerExcludes, cellId, "opponent"}, new int[]{5049501, 998913053}, new double[]{((double) (@intMinPlayerExp) ), ((double) (@intMinRating) )});
			// Mine requests carry the mine's own settings, the mine exclude list, and whether the
			// definition marks it as a self mine; a missing isSelfMine counts as false.
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@defCell, "type", 1292432058, true)), "mine"))
			{
				global::haxe.lang.Runtime.setField(@payload, "type", 1292432058, ((object) ("mine") ));
				object @mineDef = global::rambo.CastTools.to_GlobalMapCellMineDef(@defCell);
				global::haxe.lang.Runtime.setField(@payload, "selfMine", 910212159, ((object) (((global::haxe.root.Reflect.hasField(@mineDef, "isSelfMine") && global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(@mineDef, "isSelfMine", 821022281, true)))) )));
				global::haxe.lang.Runtime.setField(@payload, "minePreset", 1135814226, ((object) (((int) (global::haxe.lang.Runtime.getField_f(global::rambo.CastTools.to_GlobalMapCellMineDef(@defCell), "mineLevel", 206537201, true)) )) ));
				global::haxe.lang.Runtime.setField(@payload, "excludes", 557072473, ((object) (@mineExcludes) ));
				// When no new spawn is wanted, the map currently on the cell is sent as prevMapId,
				// if the cell has one, so the service knows which map it replaces.
				if (!@needSpawn)
				{
					string @currentMineMapId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "playerMapId"})));
					if (!string.Equals(@currentMineMapId, (string) null))
					{
						global::haxe.lang.Runtime.setField(@payload, "prevMapId", 1853278628, ((object) (@currentMineMapId) ));
					}

				}

			}
			else
			{
				// Non-mine cells are matched by experience range. Missing exp counts as level
				// getLevel(0).
				object @exp = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "exp"}));
				global::rambo.modules.PlayerModule @player = this.context.modules.player;
				int @level = @player.getLevel(@exp != null ? global::haxe.lang.Runtime.toInt(@exp) : ((int) (0) ));
				bool @foundSegment = false;
				int @minOffset = 0;
				int @maxOffset = 0;

				global::haxe.root.Array @spawnSettings = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"spawnSettings", "matchmakingSettings"}))) );
				int segmentIndex = 0;
				// Takes the first matchmakingSettings segment whose maxPlayerLevel is at or above
				// the level. Example: segments with max 5 and max 10 and level 7 pick the second,
				// giving that segment's min and max offsets.
				while (segmentIndex < @spawnSettings.length)

				{
					object @segment = @spawnSettings.__get(segmentIndex);
					 ++ segmentIndex;
					if (global::haxe.lang.Runtime.compare(@level, ((int) (global::haxe.lang.Runtime.getField_f(@segment, "maxPlayerLevel", 15450655, true)) )) <= 0)
					{
						@minOffset = ((int) (global::haxe.lang.Runtime.getField_f(@segment, "minEnemyOffset", 1814409097, true)) );
						@maxOffset = ((int) (global::haxe.lang.Runtime.getField_f(@segment, "maxEnemyOffset", 1335626679, true)) );
						@foundSegment = true;
						break;
					}

				}

				// minExp is set in all cases; with no segment found both offsets stay 0, so it
				// becomes getExpToLevel(level) itself.
				global::haxe.lang.Runtime.setField(@payload, "minExp", 1390639659, ((object) (this.context.modules.player.getExpToLevel(@level + @minOffset)) ));
				if (@foundSegment)
				{
					global::haxe.lang.Runtime.setField(@payload, "maxExp", 1045100633, ((object) (this.context.modules.player.getExpToLevel(@level + @maxOffset)) ));
				}
				else
				{
					// Without a segment, no maxExp is sent; instead a defence cohort is chosen
					// from the stored attackCohort, and when that is absent too, neither field is
					// added.
					object @attackCohort = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "attackCohort"}));
					if (@attackCohort != null)
					{
						global::haxe.lang.Runtime.setField(@payload, "defenceCohort", 140691173, ((object) (self.selectCohort(global::haxe.lang.Runtime.toInt(@attackCohort))) ));
					}

				}

			}

			// The request is only queued on storage.changes as a service change for matchmaking,
			// keyed by user and userId; this method does not place anything on the cell.
			this.context.storage.changes.push(global::elravan.core.Change.CreateService("matchmaking", "user", @userId, @payload));
		}


		/// <summary>
		/// Moves the attack cohort by a random cohortChange drawn with weightedRandom from
		/// cohortSelectionSettings, then clamps the result to a valid index into defenceCohorts.
		/// </summary>
		public virtual    int selectCohort(int attackCohort)
		{
			global::haxe.root.Array sizes = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"matchmakingCohorts", "defenceCohorts"}))) );
			global::haxe.root.Array cfg = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"matchmakingCohorts", "cohortSelectionSettings"}))) );
			// The weighting function passed to weightedRandom is a separate helper class; the
			// cohortChange field of the chosen entry is added to the attack cohort.
			int @cohort = attackCohort + ((int) (global::haxe.lang.Runtime.getField_f(this.context.modules.random.weightedRandom(cfg, new global::rambo.modules.GlobalMapModule_selectCohort_132__Fun()), "cohortChange", 513590917, true)) );
			// Clamping example with four defence cohorts: attack 2 with change -3 gives -1, raised
			// to 0; attack 2 with change +5 gives 7, lowered to 3. With an empty defenceCohorts
			// the upper clamp would give -1.
			if (@cohort < 0)
			{
				@cohort = 0;
			}
			else if (@cohort >= sizes.length)
			{
				@cohort = sizes.length - 1;
			}

			return @cohort;
		}


		/// <summary>
		/// Turns the time elapsed since the last recorded spawn into a whole number of spawn
		/// intervals and hands it to spawnBases, which also stores time as the new lastSpawnTime.
		/// </summary>
		public virtual    void spawnBase(double time)
		{
			object @lastSpawnTimeRaw = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "lastSpawnTime"}));
			double @lastSpawnTime = ((@lastSpawnTimeRaw != null) ? (( (double) (global::haxe.lang.Runtime.toDouble(@lastSpawnTimeRaw)) )) : (( (double) (0) )));
			// A missing or zero lastSpawnTime means no baseline yet: the current time is recorded
			// and nothing spawns, so the first call only starts the clock.
			if (@lastSpawnTime == 0)
			{
				global::haxe.Log.trace.__hx_invoke2_o(0.0, "first time skip", 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBase", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{((double) (145) )}));
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "lastSpawnTime"}), ((object) (time) ));
				return;
			}

			// Elapsed milliseconds become whole seconds, then whole intervals. Example: last
			// 10000, time 75000, secondsToSpawn 30 gives 65 seconds and int(65 / 30) = 2 spawns,
			// with the NPC report window starting at 10000 + 30000 = 40000. Because spawnBases
			// stores 75000, the 5 seconds left over are not counted again.
			int @spawnCount = ((int) (((time - @lastSpawnTime) / 1000)) );
			double @secondsToSpawn = global::haxe.lang.Runtime.toDouble(this.context.defs._get(new global::haxe.root.Array(new object[]{"spawnSettings", "secondsToSpawn"})));
			this.spawnBases(time, @lastSpawnTime + @secondsToSpawn * 1000, ((int) ((((int) ((@spawnCount / @secondsToSpawn)) ))) ));
		}


		/// <summary>
		/// Places an NPC on a random mission cell that the current user owns and returns that cell
		/// id; it throws when there is none.
		/// </summary>
		public virtual    string spawnMissionNpc(double time)
		{
			global::haxe.root.Array freeLocs = new global::haxe.root.Array();
			string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
			if (!string.Equals(userId, (string) null))
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:166: characters 21-60)");
			}

			object @openCells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
			if (@openCells != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:167: characters 20-72)");
			}

			int keyIndex = 0;
			global::haxe.root.Array cellKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(@openCells);
			while (keyIndex < cellKeys.length)
			{
				string @cID = global::haxe.lang.Runtime.toString(cellKeys.__get(keyIndex));
				 ++ keyIndex;
				object @defCell = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", @cID}));
				if (@defCell != null)
				{
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:169: characters 23-71)");
				}

				// Only cells whose stored playerId equals the user and whose definition type is
				// mission are candidates; a missing playerId disqualifies the cell.
				bool @isCurrentUser = global::haxe.root.Reflect.hasField(global::haxe.root.Reflect.field(@openCells, @cID), "playerId") && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(@openCells, @cID), "playerId", 1213433244, true)), userId);
				if (@isCurrentUser && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@defCell, "type", 1292432058, true)), "mission"))
				{
					freeLocs.push(@cID);
				}

			}

			if (freeLocs.length > 0)
			{
				int @len = freeLocs.length;
				// Picks an index as int(random() * count); with three candidates and a draw of 0.7
				// this is index 2.
				string @freeCell = global::haxe.lang.Runtime.toString(freeLocs.__get(((int) ((((int) ((((double) (this.context.modules.random.random()) ) * @len)) ))) )));
				// The same time serves as event time and interval start, no battle report is
				// created, the lost rating is 0, and the mission flag makes chooseNpcMap prefer
				// the next rating set.
				this.spawnNpcBase(time, time, @freeCell, false, ((object) (0) ), ((object) (true) ));
				return @freeCell;
			}

			throw haxe.lang.HaxeException.wrap("Невозможно найти ячейку для спауна сложного противника");
		}


		/// <summary>
		/// Treats the keys of limitDef as integer thresholds and returns the value stored under the
		/// largest threshold not above takenCount.
		/// </summary>
		public virtual    int getSpawnLimit(object limitDef, int takenCount)
		{
			int limit = -1;
			int keyIndex = 0;
			global::haxe.root.Array delimiters = global::haxe.root.Reflect.fields(limitDef);
			while (keyIndex < delimiters.length)
			{
				string delimiter = global::haxe.lang.Runtime.toString(delimiters.__get(keyIndex));
				 ++ keyIndex;
				object defTakenCount = global::haxe.root.Std.parseInt(delimiter);
				// Skips thresholds above takenCount and thresholds below the best so far. Example:
				// keys "0", "3", "6" and takenCount 4 yield limit 0, then 3, then skip 6, so the
				// value under "3" is returned.
				if ((global::haxe.lang.Runtime.compare(takenCount, defTakenCount) < 0) || (global::haxe.lang.Runtime.compare(defTakenCount, limit) < 0))
				{
					continue;
				}

				limit = global::haxe.lang.Runtime.toInt(defTakenCount);
			}

			// -1 survives only when every threshold exceeds takenCount or limitDef has no fields;
			// that case throws with takenCount in the message.
			if (limit == -1)
			{
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Не удалось получить лимит из дефа для значения takenCount = ", global::haxe.lang.Runtime.toString(takenCount)));
			}

			// The chosen threshold is turned back into its string key with Std.string to read the
			// limit value.
			return global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(limitDef, global::haxe.root.Std.@string(limit)));
		}


		/// <summary>
		/// Runs one spawn pass: counts occupied and user-owned cells, derives limits from defs,
		/// then for up to spawnCount tries either asks matchmaking for a real opponent or drops an
		/// NPC on one of the user's cells. Each try is gated by random draws.
		/// </summary>
		public virtual    void spawnBases(double time, double npcSpawnIntervalStartTime, int spawnCount)
		{
			// The new lastSpawnTime is written first, so it is already stored even when the loop
			// below breaks early or spawns nothing.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "lastSpawnTime"}), ((object) (time) ));
			global::haxe.root.Array zoneLocs = new global::haxe.root.Array();
			global::haxe.root.Array freeLocs = new global::haxe.root.Array();
			int realPlayerCount = 0;
			int npcCount = 0;
			int takenCellCounter = 0;
			// Base percent chance used below; it shrinks as the map fills, as the magic
			// calculation in the loop shows.
			int @magicGDNumber = ((int) (global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array(new object[]{"spawnSettings", "spawnRnd"})))) );
			global::rambo.modules.PlayerModule playerModule = this.context.modules.player;
			object playerExpTMP = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "exp"}));
			int playerLevel = playerModule.getLevel(((int) ((playerExpTMP != null) ? (global::haxe.lang.Runtime.toInt(playerExpTMP)) : (0)) ));
			string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
			if (!string.Equals(userId, (string) null))
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:210: characters 21-60)");
			}

			object @openCells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
			if (@openCells != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:212: characters 20-72)");
			}

			int keyIndex = 0;
			global::haxe.root.Array cellKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(@openCells);
			while (keyIndex < cellKeys.length)
			{
				string @cID = global::haxe.lang.Runtime.toString(cellKeys.__get(keyIndex));
				 ++ keyIndex;
				object @defCell = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", @cID}));
				if (@defCell != null)
				{
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:214: characters 23-71)");
				}

				// Only zone and story cells take part in the occupancy counts and location lists.
				if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@defCell, "type", 1292432058, true)), "zone") || string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@defCell, "type", 1292432058, true)), "story"))
				{
					object @openCell = global::haxe.root.Reflect.field(@openCells, @cID);
					bool @isCurrentUser = global::haxe.root.Reflect.hasField(@openCell, "playerId") && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@openCell, "playerId", 1213433244, true)), userId);
					if (@isCurrentUser)
					{
						// Cells the user owns can be spawned on: zones go into both lists and are
						// the only ones eligible for a real opponent, while story cells only go
						// into freeLocs for NPCs.
						freeLocs.push(@cID);
						if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@defCell, "type", 1292432058, true)), "zone"))
						{
							zoneLocs.push(@cID);
						}

					}
					else
					{
						// A cell held by another player, or holding an NPC map, counts as taken;
						// NPC-held cells are also counted in npcCount, which feeds the real-player
						// odds.
						if ((global::haxe.root.Reflect.hasField(@openCell, "playerId") && !string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@openCell, "playerId", 1213433244, true)), userId)) || global::haxe.root.Reflect.hasField(@openCell, "npcMapId"))
						{
							 ++ takenCellCounter;
							if (global::haxe.root.Reflect.hasField(@openCell, "npcMapId"))
							{
								 ++ npcCount;
							}

						}

					}

				}

				object @defCell1 = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", @cID}));
				if (@defCell1 != null)
				{
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:229: characters 27-75)");
				}

				// realPlayerCount counts zone, story and equip cells with a positive takenCount,
				// whoever holds them. It selects both limits below through getSpawnLimit.
				string @type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@defCell1, "type", 1292432058, true));
				bool @hasTakenCount = false;
				if ((string.Equals(@type, "zone") || string.Equals(@type, "story")) || string.Equals(@type, "equip"))
				{
					object @cell = global::haxe.root.Reflect.field(@openCells, @cID);
					@hasTakenCount = ((global::haxe.root.Reflect.hasField(@cell, "takenCount") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(@cell, "takenCount", 941034760, true)) : 0)) > 0;
				}
				else
				{
					@hasTakenCount = false;
				}

				if (@hasTakenCount)
				{
					 ++ realPlayerCount;
				}

			}

			// enemiesLimit scales the spawn chance, while enemiesLimitInSession caps how many
			// spawns this pass may add.
			int @limitIntNpc = this.getSpawnLimit(this.context.defs._get(new global::haxe.root.Array(new object[]{"spawnSettings", "enemiesLimit"})), realPlayerCount);
			int @limitIntSession = this.getSpawnLimit(this.context.defs._get(new global::haxe.root.Array(new object[]{"spawnSettings", "enemiesLimitInSession"})), realPlayerCount);
			global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("enemiesNow: ", global::haxe.lang.Runtime.toString(takenCellCounter)), " | enemiesLimitInSession: "), global::haxe.lang.Runtime.toString(@limitIntSession)), " | enemiesLimit: "), global::haxe.lang.Runtime.toString(@limitIntNpc)), " | magicGdNumber: "), global::haxe.lang.Runtime.toString(@magicGDNumber)), " | spawnForPlayers: "), global::haxe.lang.Runtime.toString(zoneLocs.length)), " | spawnForNpc: "), global::haxe.lang.Runtime.toString(freeLocs.length)), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{((double) (237) )}));
			global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("count to spawn:", global::haxe.lang.Runtime.toString(spawnCount)), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{((double) (243) )}));
			// Snapshot of the taken count before spawning, so the difference in the loop is the
			// number of spawns this pass has made.
			int @takenCount = takenCellCounter;
			int spawnIndex = 0;
			while (spawnIndex < spawnCount)

			{
				 ++ spawnIndex;
				// Example with an in-session limit of 2: after two successful spawns
				// takenCellCounter is two above the snapshot and the loop stops, whatever
				// spawnCount asked for.
				if ((takenCellCounter - @takenCount) >= @limitIntSession)
				{
					break;
				}

				// Both lists shrink as cells are used, so this ends the pass once no user cell is
				// left.
				if (((zoneLocs.length == 0) && (freeLocs.length == 0)))
				{
					global::haxe.Log.trace.__hx_invoke2_o(0.0, "no free zones", 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{((double) (250) )}));
					break;
				}

				// Chance falls linearly with occupancy. Example: spawnRnd 60, 2 taken,
				// enemiesLimit 8 gives int(60 * 0.75) = 45. At or above the limit it is 0 or less
				// and the pass stops.
				int @magic = ((int) ((@magicGDNumber * (1 - ((double) ((((double) (takenCellCounter) ) / @limitIntNpc))) ))) );
				global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("needSpawnRnd: ", global::haxe.lang.Runtime.toString(@magic)), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{((double) (254) )}));
				if (@magic <= 0)
				{
					break;
				}

				// The try goes ahead when magic is at least int(random() * 100), so 45 succeeds
				// for draws from 0 to 45.
				if (@magic >= ((int) ((((int) ((((double) (this.context.modules.random.random()) ) * 100))) ))))
				{
					global::haxe.Log.trace.__hx_invoke2_o(0.0, "one spawn going...", 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{((double) (259) )}));
					global::haxe.root.Array @spawnPerLevel = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"spawnSettings", "spawnPerLevel"}))) );
					int @playerNewEnemyChance = ((int) (1) );
					int @npcNewEnemyChance = ((int) (1) );

					{
						int levelIndex = 0;
						// Walks spawnPerLevel until an entry's minLevel exceeds the player level,
						// keeping the pvp and pve weights of the last entry passed; with entries
						// sorted by minLevel that is the highest applicable tier. If the first
						// entry is already too high, both weights stay 1.
						while (levelIndex < @spawnPerLevel.length)
						{
							object @sp = @spawnPerLevel.__get(levelIndex);
							 ++ levelIndex;
							if (global::haxe.lang.Runtime.compare(playerLevel, ((int) (global::haxe.lang.Runtime.getField_f(@sp, "minLevel", 1771733650, true)) )) >= 0)
							{
								@playerNewEnemyChance = ((int) (global::haxe.lang.Runtime.getField_f(@sp, "pvp", 5596074, true)) );
								@npcNewEnemyChance = ((int) (global::haxe.lang.Runtime.getField_f(@sp, "pve", 5596063, true)) );
							}
							else
							{
								break;
							}

						}

					}

					int @realPlayerRnd = ((int) (0) );
					if (takenCellCounter > 0)
					{
						// Real-player odds are the pvp share times twice the NPC share of taken
						// cells, as a percent. Example: pvp 1, pve 1, 2 NPC cells of 4 taken gives
						// 0.5 * (4 / 4) * 100 = 50. With nothing taken the odds stay 0.
						@realPlayerRnd = ((int) (((int) ((((double) (@playerNewEnemyChance) ) / (((double) (@playerNewEnemyChance + @npcNewEnemyChance)) ) * ((((double) (2 * npcCount)) / ((double) (takenCellCounter))) * 100))) )) );
					}

					global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("realPlayerRnd: ", global::haxe.lang.Runtime.toString(@realPlayerRnd)), " | pvp: "), global::haxe.lang.Runtime.toString(@playerNewEnemyChance)), " | pve: "), global::haxe.lang.Runtime.toString(@npcNewEnemyChance)), " | enemiesNpcNow: "), global::haxe.lang.Runtime.toString(npcCount)), " | enemiesNow: "), global::haxe.lang.Runtime.toString(takenCellCounter)), " | (2*enemiesNpcNow/enemiesNow): "), global::haxe.lang.Runtime.toString((((double) ((2 * npcCount)) ) / ((double) (takenCellCounter))))), " | (pvp/(pvp + pve)"), global::haxe.lang.Runtime.toString((((double) (@playerNewEnemyChance) ) / ((double) (@playerNewEnemyChance + @npcNewEnemyChance))))), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{((double) (279) )}));
					// Below levelToRealSpawn the odds become -1, under any draw of int(random() *
					// 100) that is zero or more, so such players only get NPC spawns.
					if (playerLevel < global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array(new object[]{"spawnSettings", "levelToRealSpawn"}))))
					{
						global::haxe.Log.trace.__hx_invoke2_o(0.0, "level less then 5", 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{((double) (289) )}));
						@realPlayerRnd = ((int) (-1) );
					}

					global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("real player rnd : ", global::haxe.lang.Runtime.toString(@realPlayerRnd)), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{((double) (292) )}));
					string @mapId = default(string);
					// A real opponent also needs a user-owned zone; otherwise the try falls
					// through to the NPC branch.
					if ((@realPlayerRnd > ((int) ((((int) ((((double) (this.context.modules.random.random()) ) * 100))) ))) && (zoneLocs.length > 0)))
					{
						int @len = zoneLocs.length;
						@mapId = global::haxe.lang.Runtime.toString(zoneLocs.__get(((int) ((((int) ((((double) (this.context.modules.random.random()) ) * @len)) ))) )));
						zoneLocs.remove(@mapId);
						freeLocs.remove(@mapId);
						global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("spawn real player on ", @mapId), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{((double) (299) )}));
						// needSpawn true and needCheck false bypass the cooldown, since the pass
						// itself decides the timing; the cell is also removed from both lists so
						// it cannot be picked twice.
						this.changeEnemy(time, @mapId, ((object) (true) ), ((object) (false) ), null);
						// Deleting npcMapId afterwards clears any NPC record on the cell, as
						// changeEnemy only queues a request and does not touch the cell.
						this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", @mapId, "npcMapId"}));
					}
					else if (freeLocs.length > 0)
					{
						// NPC spawns draw from freeLocs, which includes story cells as well as
						// zones.
						int @len = freeLocs.length;
						@mapId = global::haxe.lang.Runtime.toString(freeLocs.__get(((int) ((((int) ((((double) (this.context.modules.random.random()) ) * @len)) ))) )));
						freeLocs.remove(@mapId);
						zoneLocs.remove(@mapId);
						global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("spawn npc on ", @mapId), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnBases", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{((double) (308) )}));
						// The NPC gets a battle report dated within the interval that starts at
						// npcSpawnIntervalStartTime, with a lost rating of -1, matched by the
						// changeRating(-1) call and a LoseCell event for the cell.
						this.spawnNpcBase(time, npcSpawnIntervalStartTime, @mapId, true, ((object) (-1) ), null);
						this.context.modules.player.changeRating(-1);
						this.context.commandEvents.events.push(global::rambo.Event.LoseCell(@mapId));
						 ++ npcCount;
					}

					// Only a successful spawn raises takenCellCounter, which lowers the next try's
					// chance and moves it toward the in-session limit.
					if (!string.Equals(@mapId, (string) null))
					{
						 ++ takenCellCounter;
					}

				}

			}

		}


		/// <summary>
		/// Replaces whatever occupies cellId with an NPC base: chooses an NPC map for the stored
		/// npcRating, writes its id, level and name into the open cell, clears the player fields,
		/// and optionally files a battle report. lostRating and mission are nullable and default to
		/// 0 and false.
		/// </summary>
		public virtual    void spawnNpcBase(double time, double intervalStartTime, string cellId, bool createReport, object lostRating, object mission)
		{
			bool @isMission = ( mission == null) ? ( false) : ( global::haxe.lang.Runtime.toBool(mission));
			int @intLossRating = ( lostRating == null) ? ( ((int) (0) )) : ( global::haxe.lang.Runtime.toInt(lostRating));
			global::haxe.Log.trace.__hx_invoke2_o(time, haxe.lang.Runtime.undefined, 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351, 1830310359}, new object[]{"spawnNpcBase", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx", new global::haxe.root.Array(new object[]{intervalStartTime})}, new int[]{1981972957}, new double[]{((double) (322) )}));
			object npcRating = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "npcRating"}));
			// A missing npcRating counts as 0; mission makes chooseNpcMap look one rating set
			// higher.
			string @npcMapId = this.chooseNpcMap(cellId, ((int) (((npcRating != null) ? (((int) (global::haxe.lang.Runtime.toInt(npcRating)) )) : (((int) (0) )))) ), ((object) (isMission) ));
			global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("new map ID : ", @npcMapId), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnNpcBase", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{((double) (325) )}));
			string name = default(string);
			// The cell definition's own name wins; the NPC base name is the fallback, and if both
			// are missing the call throws before storage is changed.
			string npcCellName = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId, "name"})));
			if (!string.Equals(npcCellName, (string) null))
			{
				name = npcCellName;
			}
			else
			{
				string @npcBaseName = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{"npcBases", @npcMapId, "name"})));
				if (!string.Equals(@npcBaseName, (string) null))
				{
					name = @npcBaseName;
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:329: characters 32-80)");
				}

			}

			// The NPC base must define a level; it is stored on the cell as an integer.
			object level = this.context.defs._get(new global::haxe.root.Array(new object[]{"npcBases", @npcMapId, "level"}));
			int @intLevel = 0;
			if (level != null)
			{
				@intLevel = global::haxe.lang.Runtime.toInt(level);
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:330: characters 20-69)");
			}

			object @cellData = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId}));
			// The result of CopyObject.copyObjectDynamic on the stored cell decides how the update
			// is written.
			object @newData = global::elravan.core.CopyObject.copyObjectDynamic(@cellData);
			// With a null result the fields are written one by one along storage paths, and
			// playerMapId, playerId and time are deleted, so the cell no longer looks player-held
			// or on cooldown.
			if (@newData == null)
			{
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "npcMapId"}), ((object) (@npcMapId) ));
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "level"}), ((object) (@intLevel) ));
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "name"}), ((object) (name) ));
				this.context.modules.battle.setCellBattleReward(cellId, ((object) (false) ));
				this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "playerMapId"}));
				this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "playerId"}));
				this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "time"}));
			}
			else
			{
				// Otherwise the same edits are made on the returned object, which is then stored
				// back in one step under the cell's path.
				global::haxe.lang.Runtime.setField(@newData, "npcMapId", 1890799606, ((object) (@npcMapId) ));
				global::haxe.lang.Runtime.setField(@newData, "level", 1919096196, ((object) (@intLevel) ));
				global::haxe.lang.Runtime.setField(@newData, "name", 1224700491, ((object) (name) ));
				global::haxe.root.Reflect.deleteField(@newData, "playerMapId");
				global::haxe.root.Reflect.deleteField(@newData, "playerId");
				global::haxe.root.Reflect.deleteField(@newData, "time");
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId}), ((object) (@newData) ));
				this.context.modules.battle.setCellBattleReward(cellId, ((object) (false) ));
			}

			if (createReport)
			{
				// The report time is a random point between intervalStartTime and time. Example:
				// start 40000, time 75000, draw 0.5 gives 40000 + floor(17500) = 57500. A start
				// after time gives a zero window and the start itself.
				double @commandTime = global::System.Math.Max(time - intervalStartTime, (( (double) (0) )));
				// Flooring keeps the report time on a whole millisecond.
				double @potentialTime = intervalStartTime + System.Math.Floor(this.context.modules.random.random() * @commandTime);
				object @report = this.createBattleReport("npc", cellId, @potentialTime, true, ((object) (@intLossRating) ));
				this.context.modules.battleReports.addReport(@report);
			}

		}


		/// <summary>
		/// Builds a report object for cellId from the open cell and its definition. It is only
		/// built and returned here; spawnNpcBase passes it to the battleReports module.
		/// </summary>
		public virtual    object createBattleReport(string type, string cellId, double commandTime, bool negative, object lostRating)
		{
			int @intLossRating = ( lostRating == null) ? ( ((int) (0) )) : ( global::haxe.lang.Runtime.toInt(lostRating));
			object @openCell = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId}));
			if (@openCell != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:364: characters 19-79)");
			}

			object @defCell = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
			if (@defCell != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:365: characters 22-70)");
			}

			// The map id starts empty, takes playerMapId when present, and is then replaced by
			// npcMapId when that exists, so an NPC map wins if a cell holds both.
			string mapId = "";
			if (global::haxe.root.Reflect.hasField(@openCell, "playerMapId"))
			{
				mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@openCell, "playerMapId", 167693942, true));
			}

			if (global::haxe.root.Reflect.hasField(@openCell, "npcMapId"))
			{
				mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@openCell, "npcMapId", 1890799606, true));
			}

			string cellType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@defCell, "type", 1292432058, true));
			// A cell without a level field is reported at level 0.
			int level = ((global::haxe.root.Reflect.hasField(@openCell, "level") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(@openCell, "level", 1919096196, true)) : 0));
			global::haxe.root.Array newSpawnRaw = new global::haxe.root.Array();
			// The report carries the loss rating, map id, cell type, negative flag, cell id,
			// report type, a new empty array and the level and time, with two further empty
			// strings, two false flags and two numeric fields at 0.
			object @report = new haxe.lang.DynamicObject(new int[]{261674273, 326631558, 658083499, 785057890, 796387232, 944645571, 1090963534, 1178368890, 1292432058, 1492251769, 1716301316, 1839296050}, new object[]{@intLossRating, mapId, cellType, "", "", negative, cellId, false, type, newSpawnRaw, false, ""}, new int[]{45804659, 515560333, 1291635725, 1543028212}, new double[]{((double) (level) ), ((double) (0) ), ((double) (commandTime) ), ((double) (0) )});
			return @report;
		}


		/// <summary>
		/// Marks the mine at cellId as held by the current user at mineLevel, clears the pending
		/// battle reward, and removes the stored name. commandTime is accepted but not read.
		/// </summary>
		public virtual    void captureMine(double commandTime, string cellId, int mineLevel)
		{
			object cell = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId}));
			if (cell != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:392: characters 31-91)");
			}

			// The object returned by copyObjectDynamic for the cell, viewed through
			// CastTools.as_MineMapCell, gets the new owner and level and is then stored whole
			// under the cell path.
			object cellCopy = global::elravan.core.CopyObject.copyObjectDynamic(global::rambo.CastTools.as_MineMapCell(cell));
			string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
			if (!string.Equals(userId, (string) null))
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:394: characters 24-63)");
			}

			global::haxe.lang.Runtime.setField(cellCopy, "playerId", 1213433244, ((object) (userId) ));
			global::haxe.lang.Runtime.setField(cellCopy, "mineLevel", 206537201, ((object) (mineLevel) ));
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId}), ((object) (cellCopy) ));
			// The name is deleted only after the cell has been stored again, so the delete applies
			// to the newly written object.
			this.context.modules.battle.removeCurrentBattleReward();
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "name"}));
		}


		/// <summary>
		/// Finds the first open cell, in orderedKeys order, whose playerMapId equals mapId and
		/// returns heroLimit from its definition read as a mine definition.
		/// </summary>
		public virtual    int getHeroLimit(string mapId)
		{
			object openCells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
			if (openCells != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:403: characters 20-72)");
			}

			int keyIndex = 0;
			global::haxe.root.Array cellKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (keyIndex < cellKeys.length)
			{
				string cID = global::haxe.lang.Runtime.toString(cellKeys.__get(keyIndex));
				 ++ keyIndex;
				// Cells with no playerMapId are skipped, so NPC-held cells never match.
				if (global::haxe.root.Reflect.hasField(global::haxe.root.Reflect.field(openCells, cID), "playerMapId") && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(openCells, cID), "playerMapId", 167693942, true)), mapId))
				{
					object defCell = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cID}));
					if (defCell != null)
					{
					}
					else
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:406: characters 30-78)");
					}

					return ((int) (((int) (global::haxe.lang.Runtime.getField_f(global::rambo.CastTools.to_GlobalMapCellMineDef(defCell), "heroLimit", 827600097, true)) )) );
				}

			}

			// 0 is returned when no open cell holds that player map.
			return ((int) (0) );
		}


		/// <summary>
		/// Assigns the current user as owner of every open playerBase or mission cell that has no
		/// playerId yet; cells that already have an owner keep it.
		/// </summary>
		public virtual    void initOwnCellsPlayerId()
		{
			object @openCells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
			if (@openCells != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:417: characters 20-72)");
			}

			string @userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
			if (!string.Equals(@userId, (string) null))
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:418: characters 23-64)");
			}

			int keyIndex = 0;
			global::haxe.root.Array cellKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(@openCells);
			while (keyIndex < cellKeys.length)
			{
				string @cID = global::haxe.lang.Runtime.toString(cellKeys.__get(keyIndex));
				 ++ keyIndex;
				object defCell = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", @cID}));
				if (defCell != null)
				{
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:421: characters 26-74)");
				}

				// Only these two types are claimed; other cell types are left untouched even when
				// they have no owner.
				if ((string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defCell, "type", 1292432058, true)), "playerBase") || string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defCell, "type", 1292432058, true)), "mission")))
				{
					if (!global::haxe.root.Reflect.hasField(global::haxe.root.Reflect.field(@openCells, @cID), "playerId"))
					{
						this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", @cID, "playerId"}), ((object) (@userId) ));
					}

				}

			}

		}


		/// <summary>
		/// Sets level on the first user-owned open cell whose definition
		/// CastTools.as_GlobalMapCellPlayerBaseDef accepts, and stops there; other owned base cells
		/// keep their level.
		/// </summary>
		public virtual    void setOwnBaseLevel(int level)
		{
			global::rambo.modules.GlobalMapModule self = this;
			object openCells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
			if (openCells != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:432: characters 20-72)");
			}

			string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
			if (!string.Equals(userId, (string) null))
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:433: characters 23-64)");
			}

			bool isChanged = false;
			int keyIndex = 0;
			global::haxe.root.Array cellKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (keyIndex < cellKeys.length)
			{
				string cID = global::haxe.lang.Runtime.toString(cellKeys.__get(keyIndex));
				 ++ keyIndex;
				object cell = global::haxe.root.Reflect.field(openCells, cID);
				if (global::haxe.root.Reflect.hasField(cell, "playerId"))
				{
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "playerId", 1213433244, true)), userId))
					{
						object def = self.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cID}));
						if (def != null)
						{
						}
						else
						{
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:438: characters 34-82)");
						}

						// A null from the cast means the cell is not a player base, and the search
						// moves to the next cell.
						if (global::rambo.CastTools.as_GlobalMapCellPlayerBaseDef(def) != null)
						{
							self.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cID, "level"}), ((object) (level) ));
							isChanged = true;
						}

					}

				}

				// isChanged is checked after each cell, so the loop ends right after the first
				// write.
				if (isChanged)
				{
					break;
				}

			}

		}


		/// <summary>
		/// Copies the mine level and owner from the storage root map, and the owner's name from
		/// owner.player.name, into the open cell at cellId. Each value is written only when
		/// present, so a missing one leaves the old value in place.
		/// </summary>
		public virtual    void updateMineLevel(string cellId)
		{
			global::rambo.modules.GlobalMapModule self = this;
			object cellMineLevel = this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "mineLevel"}));
			if (cellMineLevel != null)
			{
				self.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "mineLevel"}), ((object) (cellMineLevel) ));
			}

			string cellOwner = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "owner"})));
			if (!string.Equals(cellOwner, (string) null))
			{
				self.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "playerId"}), ((object) (cellOwner) ));
			}

			string ownerName = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"owner", "player", "name"})));
			if (!string.Equals(ownerName, (string) null))
			{
				self.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "name"}), ((object) (ownerName) ));
			}

		}


		/// <summary>
		/// Sets the open cell's level from owner.player.exp, converted through getLevel; nothing
		/// changes when that exp is absent.
		/// </summary>
		public virtual    void updateCellLevel(string cellId)
		{
			global::rambo.modules.GlobalMapModule self = this;
			object cellLevelRaw = this.context.storage._get(new global::haxe.root.Array(new object[]{"owner", "player", "exp"}));
			if (cellLevelRaw != null)
			{
				self.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "level"}), ((object) (self.context.modules.player.getLevel(global::haxe.lang.Runtime.toInt(cellLevelRaw))) ));
			}

		}


		/// <summary>
		/// A cell counts as open exactly when it has an entry in openCells, whatever that entry
		/// contains.
		/// </summary>
		public virtual    bool isCellOpen(string cellId)
		{
			return ! (this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId})) == null);
		}


		/// <summary>
		/// True only for an open cell whose record has a takeoverTime field; closed cells give
		/// false.
		/// </summary>
		public virtual    bool isCellEverTakeOver(string cellId)
		{
			bool result = false;
			object cell = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId}));
			if (cell != null)
			{
				result = global::haxe.root.Reflect.hasField(cell, "takeoverTime");
			}

			return result;
		}


		/// <summary>
		/// A cell is locked when its definition has a fogRestriction that is not met; no fog
		/// restriction means unlocked. Unknown cell ids throw.
		/// </summary>
		public virtual    bool isCellLocked(string cellId)
		{
			bool isClosed = false;
			object defCell = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
			if (defCell != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:476: characters 22-70)");
			}

			if (global::haxe.root.Reflect.hasField(defCell, "fogRestriction"))
			{
				isClosed = ! (this.context.modules.restrictions.areRestrictionsMet(global::haxe.lang.Runtime.getField(defCell, "fogRestriction", 1663583662, true)));
			}

			return isClosed;
		}


		/// <summary>
		/// A cell can be bought only if it has a cost, passes its buy rules, and borders an open
		/// cell that is not a clan base.
		/// </summary>
		public virtual    bool isCellBuyable(string cellId)
		{
			object defCell = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
			if (defCell != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:484: characters 22-70)");
			}

			// Without a buyRestriction, buyability depends on the type not being decor.
			bool canBuy = !string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defCell, "type", 1292432058, true)), "decor");
			// A missing cost ends the check before restrictions or neighbours are looked at.
			if (! (global::haxe.root.Reflect.hasField(defCell, "cost")))
			{
				return false;
			}

			// A buyRestriction replaces the decor-based result entirely with whether the
			// restriction is met.
			if (global::haxe.root.Reflect.hasField(defCell, "buyRestriction"))
			{
				canBuy = this.context.modules.restrictions.areRestrictionsMet(global::haxe.lang.Runtime.getField(defCell, "buyRestriction", 443260518, true));
			}

			return canBuy && this.isNeighbourCellOpen(cellId);
		}


		/// <summary>
		/// Checks the four edge neighbours of the cell, found through globalMapCellIndex by grid
		/// coordinates, and returns true on the first one that is open and not a clanBase.
		/// </summary>
		public virtual    bool isNeighbourCellOpen(string cellId)
		{
			global::rambo.modules.GlobalMapModule self = this;
			object defCell = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
			if (defCell != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:495: characters 22-70)");
			}

			{
				int xStep = -1;
				while (xStep < 2)

				{
					// Both loops run from -1 to 1; the post-increment keeps i and j at the value
					// before the step.
					int i = xStep++;
					{
						int yStep = -1;
						while (yStep < 2)

						{
							int j = yStep++;
							// Skips the centre and the four diagonals, leaving offsets (-1,0),
							// (0,-1), (0,1) and (1,0).
							if (((i == 0) && (j == 0)) || ((i != 0) && (j != 0)))
							{
								continue;
							}

							bool result = false;
							// The index key is x and y joined by "x". Example: coords (3,5) check
							// "2x5", "3x4", "3x6" and "4x5", in that order. A key missing from the
							// index means no neighbour there.
							string neighbourId = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMapCellIndex", global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.toString(((int) (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(defCell, "coords", 1216652318, true), "x", 120, true)) + i)) )), "x"), global::haxe.lang.Runtime.toString(((int) (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(defCell, "coords", 1216652318, true), "y", 121, true)) + j)) )))})));
							if ((!string.Equals(neighbourId, (string) null) && self.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", neighbourId})) != null))
							{
								string cellType = global::haxe.lang.Runtime.toString(self.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", neighbourId, "type"})));
								if (!string.Equals(cellType, (string) null))
								{
								}
								else
								{
									throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:503: characters 33-82)");
								}

								// An open neighbour must have a type; clanBase neighbours do not
								// count as a link.
								result = !string.Equals(cellType, "clanBase");
							}

							if (result)
							{
								return true;
							}

						}

					}

				}

			}

			return false;
		}


		/// <summary>
		/// Opens cellId on the player's request: checks that it is closed and passes its fog and
		/// buy restrictions, requires an open neighbour unless it is a clan base, charges the cost,
		/// stores the cell through setOpenCell, opens any extra cells the definition lists, then
		/// records the cell and emits an OpenCell event.
		/// </summary>
		public virtual    void openCell(double commandTime, string cellId, bool spendReal)
		{
			global::rambo.modules.GlobalMapModule self = this;
			// Reopening is refused so a cell is not charged or reset twice.
			if (this.isCellOpen(cellId))
			{
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Ячейка ", cellId), " уже открыта!"));
			}

			object defCell = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
			if (defCell != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:517: characters 22-70)");
			}

			// Both restriction kinds are enforced through ensureRestrictionsMet, which
			// isCellBuyable and isCellLocked only query.
			if (global::haxe.root.Reflect.hasField(defCell, "fogRestriction"))
			{
				this.context.modules.restrictions.ensureRestrictionsMet(global::haxe.lang.Runtime.getField(defCell, "fogRestriction", 1663583662, true));
			}

			if (global::haxe.root.Reflect.hasField(defCell, "buyRestriction"))
			{
				this.context.modules.restrictions.ensureRestrictionsMet(global::haxe.lang.Runtime.getField(defCell, "buyRestriction", 443260518, true));
			}

			bool openFromBase = false;
			string type = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId, "type"})));
			if (!string.Equals(type, (string) null))
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:521: characters 12-65)");
			}

			// Clan bases can be opened without an open neighbour; every other type needs one.
			if (!string.Equals(type, "clanBase"))
			{
				openFromBase = ! (this.isNeighbourCellOpen(cellId));
			}
			else
			{
				openFromBase = false;
			}

			if (openFromBase)
			{
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Не можем открыть ячейку ", cellId), ", так как не открыта хотя бы одна соседняя ячейка"));
			}

			// Resources are spent before any cell is written; spendReal is passed through, and the
			// reason names the cell being opened.
			if (global::haxe.root.Reflect.hasField(defCell, "cost"))
			{
				self.context.modules.player.spendResources(global::haxe.lang.Runtime.getField(defCell, "cost", 1103412813, true), global::rambo.ResourceChangeReason.CellOpen(cellId), ((object) (spendReal) ));
			}

			// setOpenCell builds the stored record for the cell, including any NPC or matchmaking
			// setup from its owner field.
			this.setOpenCell(commandTime, cellId);
			// Cells listed in the definition's openCells field open for free alongside this one,
			// skipping any already open, and with no neighbour or restriction checks.
			if (global::haxe.root.Reflect.hasField(defCell, "openCells"))
			{
				global::haxe.root.Array neighbourTypes = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(defCell, "openCells", 921025639, true)) );
				int neighbourIndex = 0;
				while (neighbourIndex < neighbourTypes.length)
				{
					string neighbourType = global::haxe.lang.Runtime.toString(neighbourTypes.__get(neighbourIndex));
					 ++ neighbourIndex;
					if (this.isCellOpen(neighbourType))
					{
						continue;
					}

					this.setOpenCell(commandTime, neighbourType);
				}

			}

			// lastOpenedCell records only the requested cell, not the extra ones.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "lastOpenedCell"}), ((object) (cellId) ));
			this.context.commandEvents.events.push(global::rambo.Event.OpenCell(cellId));
		}


		/// <summary>
		/// Builds the stored record for cellId from its definition type and owner, and writes it
		/// into openCells. The cost is not checked here, so openCell relies on this as its storage
		/// step.
		/// </summary>
		public virtual    void setOpenCell(double commandTime, string cellId)
		{
			global::rambo.modules.GlobalMapModule self = this;
			object defCell = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
			if (defCell != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:555: characters 22-70)");
			}

			object cell = null;
			// Mine cells start with the cell id and the definition's mineLevel, mission cells with
			// the cell id and the current user as owner, and all other types with the cell id
			// only.
			switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defCell, "type", 1292432058, true)))
			{
				case "mine":
				{
					object mineLevel = global::haxe.lang.Runtime.getField_f(global::rambo.CastTools.to_GlobalMapCellMineDef(defCell), "mineLevel", 206537201, true);
					cell = new haxe.lang.DynamicObject(new int[]{75664925, 206537201}, new object[]{cellId, mineLevel}, new int[]{}, new double[]{});
					break;
				}

				
				case "mission":
				{
					string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
					if (!string.Equals(userId, (string) null))
					{
					}
					else
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:562: characters 47-86)");
					}

					cell = new haxe.lang.DynamicObject(new int[]{75664925, 1213433244}, new object[]{cellId, userId}, new int[]{}, new double[]{});
					break;
				}

				
				default:
				{
					cell = new haxe.lang.DynamicObject(new int[]{75664925}, new object[]{cellId}, new int[]{}, new double[]{});
					break;
				}

			}

			bool isNpcCell = false;
			// Only definitions with an owner field get an opponent; the rest are stored as plain
			// open cells.
			if (global::haxe.root.Reflect.hasField(defCell, "owner"))
			{
				bool isPlayerOwner = string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defCell, "owner", 947296307, true)), "player");
				bool isLowLevelZone = false;
				if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defCell, "type", 1292432058, true)), "zone"))
				{
					global::rambo.modules.PlayerModule player = self.context.modules.player;
					object exp = player.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "exp"}));
					// Player-owned zones are handed to NPCs while the player is below level 4; a
					// missing exp counts as level getLevel(0).
					isLowLevelZone = player.getLevel(exp != null ? global::haxe.lang.Runtime.toInt(exp) : 0) < 4;
				}
				else
				{
					isLowLevelZone = false;
				}

				if (isLowLevelZone)
				{
					isPlayerOwner = false;
				}

				if (isPlayerOwner)
				{
					// A player-owned cell asks matchmaking for an opponent. With null flags the
					// cooldown check runs, but the cell is not stored yet, so it finds no time and
					// passes.
					self.changeEnemy(commandTime, cellId, null, null, null);
				}
				else
				{
					object defaultNpcRatingRaw = self.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "npcRating"}));
					int defaultNpcRating = ((int) (((defaultNpcRatingRaw != null) ? (((int) (global::haxe.lang.Runtime.toInt(defaultNpcRatingRaw)) )) : (((int) (0) )))) );
					// A fixed npcDefaultMapId in the definition wins; otherwise one is chosen by
					// the stored npcRating, with 0 when missing.
					string npcMapId = global::haxe.root.Reflect.hasField(defCell, "npcDefaultMapId") ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defCell, "npcDefaultMapId", 703682711, true))) : (self.chooseNpcMap(cellId, defaultNpcRating, null));
					object npcBase = self.context.defs._get(new global::haxe.root.Array(new object[]{"npcBases", npcMapId}));
					if (npcBase != null)
					{
					}
					else
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:579: characters 34-77)");
					}

					global::haxe.lang.Runtime.setField(cell, "level", 1919096196, ((object) (((int) (global::haxe.lang.Runtime.getField_f(npcBase, "level", 1919096196, true)) )) ));
					string name = default(string);
					string npcCellName = global::haxe.lang.Runtime.toString(self.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId, "name"})));
					if (!string.Equals(npcCellName, (string) null))
					{
						name = npcCellName;
					}
					else
					{
						string npcBaseName = global::haxe.lang.Runtime.toString(self.context.defs._get(new global::haxe.root.Array(new object[]{"npcBases", npcMapId, "name"})));
						if (!string.Equals(npcBaseName, (string) null))
						{
							name = npcBaseName;
						}
						else
						{
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:583: characters 40-88)");
						}

					}

					global::haxe.lang.Runtime.setField(cell, "name", 1224700491, ((object) (name) ));
					global::haxe.lang.Runtime.setField(cell, "npcMapId", 1890799606, ((object) (npcMapId) ));
					isNpcCell = true;
				}

			}

			// The record is written before setCellBattleReward is called, so the reward is set on
			// a cell that already exists in storage.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId}), ((object) (cell) ));
			if (isNpcCell)
			{
				this.context.modules.battle.setCellBattleReward(cellId, ((object) (false) ));
			}

		}


		/// <summary>
		/// Picks an NPC map id for cellId from the npcPack named in its definition. Sets whose
		/// minLevel to maxLevel range contains npcRating supply candidates, maps already on open
		/// NPC cells are removed, and the search moves up one rating when nothing is left. It may
		/// return null.
		/// </summary>
		public virtual    string chooseNpcMap(string cellId, int npcRating, object mission)
		{
			bool isMission = ( mission == null) ? ( false) : ( global::haxe.lang.Runtime.toBool(mission));
			string packID = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId, "npcPack"})));
			if (!string.Equals(packID, (string) null))
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:596: characters 22-78)");
			}

			bool extraSearch = true;
			global::haxe.root.Array mapCandidates = new global::haxe.root.Array(new object[]{});
			global::haxe.root.Array pack = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"npcPacks", packID}))) );
			if (pack != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:601: characters 22-64)");
			}

			{
				int setIndex = 0;
				int setCount = pack.length;
				while (setIndex < setCount)

				{
					int i = setIndex++;
					object @set = pack.__get(i);
					// Both bounds are inclusive, and every matching set contributes, so
					// overlapping ranges pool their mapIds.
					if ((global::haxe.lang.Runtime.compare(npcRating, ((int) (global::haxe.lang.Runtime.getField_f(@set, "minLevel", 1771733650, true)) )) >= 0 && global::haxe.lang.Runtime.compare(npcRating, ((int) (global::haxe.lang.Runtime.getField_f(@set, "maxLevel", 478177344, true)) )) <= 0))
					{
						// For missions the set after the matching one is used instead, unless the
						// matching set is the last in the pack.
						if ((isMission && i < (pack.length - 1)))
						{
							@set = pack.__get(((int) ((i + 1)) ));
						}

						int mapIndex = 0;
						global::haxe.root.Array mapIds = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(@set, "mapIds", 956578556, true)) );
						while (mapIndex < mapIds.length)
						{
							string map = global::haxe.lang.Runtime.toString(mapIds.__get(mapIndex));
							 ++ mapIndex;
							mapCandidates.push(map);
						}

						// Reaching the top of the pack, or the second from the top for missions,
						// turns off both the duplicate filtering and the retry with a higher
						// rating.
						if ((i == (pack.length - 1) || (isMission && i == (pack.length - 2))))
						{
							extraSearch = false;
						}

					}

				}

			}

			// A rating that no set covers throws, including a retry that climbed past every set.
			if (mapCandidates.length == 0)
			{
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("No npc map for cell ", cellId), " and npcRating "), global::haxe.lang.Runtime.toString(npcRating)));
			}

			// Each open NPC cell removes at most one matching candidate, so a map listed twice in
			// the pack needs two cells using it before it runs out.
			if (extraSearch)
			{
				object @openCells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
				if (@openCells != null)
				{
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:623: characters 24-76)");
				}

				int keyIndex = 0;
				global::haxe.root.Array cellKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(@openCells);
				while (keyIndex < cellKeys.length)
				{
					string cell = global::haxe.lang.Runtime.toString(cellKeys.__get(keyIndex));
					 ++ keyIndex;
					object @openCell = global::haxe.root.Reflect.field(@openCells, cell);
					if (global::haxe.root.Reflect.hasField(@openCell, "npcMapId"))
					{
						int candidateIndex = 0;
						while (candidateIndex < mapCandidates.length)
						{
							string map = global::haxe.lang.Runtime.toString(mapCandidates.__get(candidateIndex));
							 ++ candidateIndex;
							if (string.Equals(map, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@openCell, "npcMapId", 1890799606, true))))
							{
								mapCandidates.remove(map);
								break;
							}

						}

					}

				}

			}

			// A random index picks the result; duplicate entries make a map proportionally more
			// likely.
			if (mapCandidates.length > 0)
			{
				int len = mapCandidates.length;
				return global::haxe.lang.Runtime.toString(mapCandidates.__get(((int) ((((int) ((((double) (this.context.modules.random.random()) ) * len)) ))) )));
			}
			else
			{
				if (extraSearch)
				{
					global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("No npc map for cell ", cellId), " and npcRating "), global::haxe.lang.Runtime.toString(npcRating)), ", trying rating+1"), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"chooseNpcMap", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{((double) (642) )}));
					// The retry passes null, so the mission flag is dropped. Example: rating 3
					// with every candidate in use retries at 4, and so on until a top set is
					// reached.
					return this.chooseNpcMap(cellId, npcRating + 1, null);
				}
				else
				{
					global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("No candidates found for ", cellId), " and npcRating "), global::haxe.lang.Runtime.toString(npcRating)), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"chooseNpcMap", "rambo.modules.GlobalMapModule", "GlobalMapModule.hx"}, new int[]{1981972957}, new double[]{((double) (646) )}));
					// At the top set with no map left, null is returned instead of throwing.
					return null;
				}

			}

		}


		/// <summary>
		/// Dispatches on the resource type: "bucks" is collected from owned zones, and any other
		/// type from owned mines of that type.
		/// </summary>
		public virtual    void collectTribute(string resType, double commandTime)
		{
			object openCells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
			if (openCells != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:653: characters 24-76)");
			}

			if (string.Equals(resType, "bucks"))
			{
				this.collectZonesTribute(openCells, commandTime);
			}
			else
			{
				this.collectMinesTribute(openCells, resType, commandTime);
			}

		}


		/// <summary>
		/// Pays out bucks for the time that owned zones have been held since their last collection,
		/// at a rate that rises with the number of zones counted, capped by the tributesTable
		/// limits for that count.
		/// </summary>
		public virtual    void collectZonesTribute(object openCells, double commandTime)
		{
			global::rambo.modules.GlobalMapModule self = this;
			object zonesTribute = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			global::haxe.root.Array zonesTakeoverTime = new global::haxe.root.Array();
			// The callback, given zonesTakeoverTime, commandTime and this module, gets one call
			// per owned, taken-over, non-base cell with its collection start time; the list is
			// then sorted with a separate comparator.
			this.doForOwnCells(openCells, new global::rambo.modules.GlobalMapModule_collectZonesTribute_668__Fun(zonesTakeoverTime, commandTime, self));
			zonesTakeoverTime.sort(new global::rambo.modules.GlobalMapModule_collectZonesTribute_676__Fun());
			// The limit row is looked up by the number of entries before commandTime is appended.
			object tributeLimit = this.getTributeLimit(zonesTakeoverTime.length);
			// commandTime closes the last period, so n entries make n intervals after it is
			// appended.
			zonesTakeoverTime.push(commandTime);
			{
				int markIndex = 1;
				int markCount = zonesTakeoverTime.length;
				while (markIndex < markCount)

				{
					int i = markIndex++;
					double timeFromMark = global::haxe.lang.Runtime.toDouble(zonesTakeoverTime.__get(i)) - global::haxe.lang.Runtime.toDouble(zonesTakeoverTime.__get(i - 1));
					// Interval i is charged at the rate for i zones, with the millisecond gap
					// divided by 3600000 into hours. Example: entries 0 and 3600000 with
					// commandTime 7200000 charge one hour at the rate for 1 zone and one hour at
					// the rate for 2.
					zonesTribute = global::rambo.ResourceTools.add(zonesTribute, global::rambo.ResourceTools.mul(this.getZonesTributeRate(i), timeFromMark / 3600000));
				}

			}

			int keyIndex = 0;
			global::haxe.root.Array tributeKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(zonesTribute);
			// Each accumulated resource is capped at its limit, and resources that have no limit
			// entry are dropped.
			while (keyIndex < tributeKeys.length)
			{
				string t = global::haxe.lang.Runtime.toString(tributeKeys.__get(keyIndex));
				 ++ keyIndex;
				if (global::haxe.root.Reflect.hasField(tributeLimit, t))
				{
					if ((global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(zonesTribute, t)) > global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(tributeLimit, t))))
					{
						global::haxe.root.Reflect.setField(zonesTribute, t, ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(tributeLimit, t))) ));
					}

				}
				else
				{
					global::haxe.root.Reflect.deleteField(zonesTribute, t);
				}

			}

			// Only the capped totals are credited, tagged as a tribute collection.
			this.context.modules.player.addResources(zonesTribute, global::rambo.ResourceChangeReason.TributeCollect);
		}


		/// <summary>
		/// Pays out tribute of resType from owned mines. The per-cell amounts are worked out by a
		/// callback that is given the remaining storage capacity for resType.
		/// </summary>
		public virtual    void collectMinesTribute(object openCells, string resType, double commandTime)
		{
			global::rambo.modules.GlobalMapModule self = this;
			// A one-element array lets the callback add into a total it shares with this method.
			int[] minesTribute = new int[]{((int) (0) )};
			int @storageRemainingCapacity = this.context.modules.player.getRemainStorageCapacity(resType);
			this.doForOwnCells(openCells, new global::rambo.modules.GlobalMapModule_collectMinesTribute_710__Fun(minesTribute, resType, @storageRemainingCapacity, commandTime, self));
			this.context.modules.player.addOneResource(resType, ((int) (minesTribute[0]) ), global::rambo.ResourceChangeReason.TributeCollect);
		}


		/// <summary>
		/// Calls callback once per open cell that the current user owns, that has a takeoverTime,
		/// and whose definition type is not playerBase. It passes the cell key, its definition, and
		/// the time the next collection should count from.
		/// </summary>
		public virtual    void doForOwnCells(object openCells, haxe.lang.Function callback)
		{
			global::rambo.modules.GlobalMapModule self = this;
			string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
			if (!string.Equals(userId, (string) null))
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:783: characters 21-60)");
			}

			int keyIndex = 0;
			global::haxe.root.Array cellKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (keyIndex < cellKeys.length)
			{
				string cID = global::haxe.lang.Runtime.toString(cellKeys.__get(keyIndex));
				 ++ keyIndex;
				object cell = global::haxe.root.Reflect.field(openCells, cID);
				if (global::haxe.root.Reflect.hasField(cell, "playerId"))
				{
					string cellPlayerId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "playerId", 1213433244, true));
					// The definition is looked up through the cell record's own cellId field
					// rather than the map key.
					object defCell = self.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true))}));
					if (defCell != null)
					{
					}
					else
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:787: characters 30-87)");
					}

					if ((((string.Equals(cellPlayerId, userId) && !string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defCell, "type", 1292432058, true)), "playerBase"))) && global::haxe.root.Reflect.hasField(cell, "takeoverTime")))
					{
						double takeoverTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(cell, "takeoverTime", 1823906504, true));
						double beginningTime = ((double) (takeoverTime) );
						// Collection counts from the later of takeoverTime and lastTributeTime.
						// Example: takeover 1000 and last tribute 5000 start at 5000; a last
						// tribute of 500 is ignored in favour of 1000.
						if (global::haxe.root.Reflect.hasField(cell, "lastTributeTime"))
						{
							double currentTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(cell, "lastTributeTime", 1418071462, true));
							if ((currentTime > takeoverTime))
							{
								beginningTime = ((double) (currentTime) );
							}

						}

						// The callback gets three arguments; the trailing undefined fills an
						// unused fourth slot.
						callback.__hx_invoke3_o(0.0, cID, 0.0, defCell, beginningTime, haxe.lang.Runtime.undefined);
					}

				}

			}

		}


		/// <summary>
		/// Counts open zone, story and equip cells held by the current user; getResTributeRate uses
		/// this count to pick the bucks rate row.
		/// </summary>
		public virtual    int getOwnZones()
		{
			global::rambo.modules.GlobalMapModule self = this;
			object openCells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
			if (openCells != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:802: characters 24-76)");
			}

			int ownZones = ((int) (0) );
			string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
			if (!string.Equals(userId, (string) null))
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:804: characters 21-60)");
			}

			int keyIndex = 0;
			global::haxe.root.Array cellKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (keyIndex < cellKeys.length)
			{
				string cID = global::haxe.lang.Runtime.toString(cellKeys.__get(keyIndex));
				 ++ keyIndex;
				object cell = global::haxe.root.Reflect.field(openCells, cID);
				if (global::haxe.root.Reflect.hasField(cell, "playerId"))
				{
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "playerId", 1213433244, true)), userId))
					{
						object defCell = self.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true))}));
						if (defCell != null)
						{
						}
						else
						{
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:809: characters 34-91)");
						}

						// Unlike doForOwnCells, a takeoverTime is not required here, so owned
						// cells count even before any takeover.
						if ((string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defCell, "type", 1292432058, true)), "zone") || string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defCell, "type", 1292432058, true)), "story")) || string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defCell, "type", 1292432058, true)), "equip"))
						{
							 ++ ownZones;
						}

					}

				}

			}

			return ownZones;
		}


		/// <summary>
		/// Gives the hourly tribute rate for a resource: for "bucks" the zone rate for the current
		/// zone count, for other types a total worked out per owned mine by a callback.
		/// </summary>
		public virtual    int getResTributeRate(string type)
		{
			global::rambo.modules.GlobalMapModule self = this;
			if (string.Equals(type, "bucks"))
			{
				// A zone rate row without a "bucks" entry throws rather than reporting 0.
				object rates = this.getZonesTributeRate(this.getOwnZones());
				if (!global::haxe.root.Reflect.hasField(rates, type))
				{
					throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Tributes table should contain rate for ResourceType: ", type));
				}

				return ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(rates, type))) );
			}

			// For mines, a shared one-element total is filled by the callback, which is also given
			// the MineProduce perk value for this type.
			int[] @out = new int[]{((int) (0) )};
			object openCells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
			if (openCells != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:830: characters 24-76)");
			}

			double miningProductivity = this.context.modules.perks.getPerksValueFromSelf("MineProduce", type);
			this.doForOwnCells(openCells, new global::rambo.modules.GlobalMapModule_getResTributeRate_834__Fun(type, @out, miningProductivity, openCells, self));
			return @out[0];
		}


		/// <summary>
		/// Reads row sectorsCount of tributesTable and returns, per resource, the integer rate
		/// scaled by one plus the ZoneProduce perk. Example: rate 10 with a perk of 0.25 gives
		/// int(12.5) = 12.
		/// </summary>
		public virtual    object getZonesTributeRate(int sectorsCount)
		{
			object rates = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"tributesTable"}))) ).__get(((int) (sectorsCount) ));
			object zonesTributeRates = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			int keyIndex = 0;
			global::haxe.root.Array rateKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(rates);
			while (keyIndex < rateKeys.length)
			{
				string t = global::haxe.lang.Runtime.toString(rateKeys.__get(keyIndex));
				 ++ keyIndex;
				double coef = 1.0;
				coef += this.context.modules.perks.getPerksValueFromSelf("ZoneProduce", t);
				// The rate is truncated to an int before scaling, and the product is truncated
				// again.
				global::haxe.root.Reflect.setField(zonesTributeRates, t, ((int) ((((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(rates, t), "rate", 1269060320, true)) )) * coef) ));
			}

			return zonesTributeRates;
		}


		/// <summary>
		/// Reads row sectorsCount of tributesTable and returns each resource's integer limit, which
		/// collectZonesTribute uses as a cap.
		/// </summary>
		public virtual    object getTributeLimit(int sectorsCount)
		{
			object rates = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"tributesTable"}))) ).__get(((int) (sectorsCount) ));
			object tributeLimit = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			int keyIndex = 0;
			global::haxe.root.Array rateKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(rates);
			while (keyIndex < rateKeys.length)
			{
				string t = global::haxe.lang.Runtime.toString(rateKeys.__get(keyIndex));
				 ++ keyIndex;
				global::haxe.root.Reflect.setField(tributeLimit, t, ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(rates, t), "limit", 1963007803, true)) ));
			}

			return tributeLimit;
		}


		/// <summary>
		/// Returns the first open cell record whose playerMapId or npcMapId equals mapId, or null
		/// when none does.
		/// </summary>
		public virtual    object getCellByMapId(string mapId)
		{
			object openCells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
			if (openCells != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:889: characters 20-72)");
			}

			int keyIndex = 0;
			global::haxe.root.Array cellKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (keyIndex < cellKeys.length)
			{
				string cID = global::haxe.lang.Runtime.toString(cellKeys.__get(keyIndex));
				 ++ keyIndex;
				object cell = global::haxe.root.Reflect.field(openCells, cID);
				if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "playerMapId", 167693942, true)), mapId) || string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "npcMapId", 1890799606, true)), mapId))
				{
					return cell;
				}

			}

			return null;
		}


		/// <summary>
		/// Among open cells of type cellType that hold no player or NPC map, returns the cellId of
		/// the one with the latest takeoverTime.
		/// </summary>
		public virtual    string getLastCapturedCell(string cellType)
		{
			string @out = default(string);
			double lastTakeoverTime = ((double) (0) );
			object openCells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
			if (openCells != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:903: characters 20-72)");
			}

			int keyIndex = 0;
			global::haxe.root.Array cellKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (keyIndex < cellKeys.length)
			{
				string cell = global::haxe.lang.Runtime.toString(cellKeys.__get(keyIndex));
				 ++ keyIndex;
				object openCell = global::haxe.root.Reflect.field(openCells, cell);
				object defCell = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cell}));
				if (defCell != null)
				{
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:906: characters 22-66)");
				}

				// The time must be strictly greater, so a cell without takeoverTime, counted as 0,
				// is never chosen, and on a tie the first in key order wins.
				if ((((((!global::haxe.root.Reflect.hasField(openCell, "playerMapId") && !global::haxe.root.Reflect.hasField(openCell, "npcMapId"))) && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defCell, "type", 1292432058, true)), cellType))) && ((global::haxe.root.Reflect.hasField(openCell, "takeoverTime") ? global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(openCell, "takeoverTime", 1823906504, true)) : (( (double) (0) ) )) > lastTakeoverTime)))
				{
					@out = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(openCell, "cellId", 75664925, true));
					lastTakeoverTime = ((global::haxe.root.Reflect.hasField(openCell, "takeoverTime") ? global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(openCell, "takeoverTime", 1823906504, true)) : (( (double) (0) ) )));
				}

			}

			return @out;
		}


		/// <summary>
		/// Returns the cellId of the first open zone, in key order, that holds a non-empty
		/// playerMapId owned by someone else, or null when none does.
		/// </summary>
		public virtual    string getFirstPlayerEnemyBaseCellId()
		{
			string @out = default(string);
			object openCells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
			if (openCells != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:922: characters 20-72)");
			}

			int keyIndex = 0;
			global::haxe.root.Array cellKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
			while (keyIndex < cellKeys.length)
			{
				string cell = global::haxe.lang.Runtime.toString(cellKeys.__get(keyIndex));
				 ++ keyIndex;
				object openCell = global::haxe.root.Reflect.field(openCells, cell);
				object defCell = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cell}));
				if (defCell != null)
				{
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:925: characters 22-66)");
				}

				bool isEnemyZone = false;
				bool isEnemyMap = false;
				// Both null and empty playerMapId mean no player map, so such cells are never
				// counted as enemy cells.
				if (!string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(openCell, "playerMapId", 167693942, true)), (string) null) && !string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(openCell, "playerMapId", 167693942, true)), ""))
				{
					string cellUserId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(openCell, "playerId", 1213433244, true));
					string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
					if (!string.Equals(userId, (string) null))
					{
					}
					else
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:927: characters 33-72)");
					}

					isEnemyMap = !string.Equals(cellUserId, userId);
				}
				else
				{
					isEnemyMap = false;
				}

				if (isEnemyMap)
				{
					isEnemyZone = string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defCell, "type", 1292432058, true)), "zone");
				}
				else
				{
					isEnemyZone = false;
				}

				if (isEnemyZone)
				{
					@out = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(openCell, "cellId", 75664925, true));
					break;
				}

			}

			return @out;
		}


		/// <summary>
		/// Finds a cell where the consumable materialId can be earned: the captureCell named in its
		/// restriction if that cell has never been taken over, otherwise the first open cell held
		/// by another player whose battle reward offers that consumable. Returns null if neither is
		/// found.
		/// </summary>
		public virtual    string getCellIdByMaterialId(string materialId)
		{
			string @out = default(string);
			object battleReward = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", materialId}));
			if (battleReward != null)
			{
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:938: characters 18-75)");
			}

			object restriction = default(object);
			if (global::haxe.root.Reflect.hasField(battleReward, "restriction"))
			{
				restriction = global::haxe.lang.Runtime.getField(battleReward, "restriction", 996864012, true);
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Field \"restriction\" is missing");
			}

			object captureCell = default(object);
			if (global::haxe.root.Reflect.hasField(restriction, "captureCell"))
			{
				captureCell = global::haxe.lang.Runtime.getField(restriction, "captureCell", 1354881352, true);
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Field \"captureCell\" is missing");
			}

			string cId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(captureCell, "id", 23515, true));
			// Cells without a takeoverTime, including cells not yet open, count as never taken
			// over, so they are returned at once.
			if (!this.isCellEverTakeOver(cId))
			{
				@out = cId;
			}
			else
			{
				object openCells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
				if (openCells != null)
				{
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:946: characters 24-76)");
				}

				int keyIndex = 0;
				global::haxe.root.Array cellKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
				while (keyIndex < cellKeys.length)
				{
					string cell = global::haxe.lang.Runtime.toString(cellKeys.__get(keyIndex));
					 ++ keyIndex;
					object openCell = global::haxe.root.Reflect.field(openCells, cell);
					object defCell = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cell}));
					if (defCell != null)
					{
					}
					else
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:949: characters 26-70)");
					}

					bool isOtherPlayerCell = false;
					bool hasProperReward = false;
					bool hasOwnReward = false;
					// A cell qualifies only if its battleReward has a consumables entry whose id
					// equals materialId.
					if (global::haxe.root.Reflect.hasField(openCell, "battleReward"))
					{
						object reward = default(object);
						if (global::haxe.root.Reflect.hasField(openCell, "battleReward"))
						{
							reward = global::haxe.lang.Runtime.getField(openCell, "battleReward", 2141130439, true);
						}
						else
						{
							throw haxe.lang.HaxeException.wrap("Field \"battleReward\" is missing");
						}

						hasOwnReward = global::haxe.root.Reflect.hasField(reward, "consumables");
					}
					else
					{
						hasOwnReward = false;
					}

					if (hasOwnReward)
					{
						object reward1 = default(object);
						if (global::haxe.root.Reflect.hasField(openCell, "battleReward"))
						{
							reward1 = global::haxe.lang.Runtime.getField(openCell, "battleReward", 2141130439, true);
						}
						else
						{
							throw haxe.lang.HaxeException.wrap("Field \"battleReward\" is missing");
						}

						object consumables = default(object);
						if (global::haxe.root.Reflect.hasField(reward1, "consumables"))
						{
							consumables = global::haxe.lang.Runtime.getField(reward1, "consumables", 1021241968, true);
						}
						else
						{
							throw haxe.lang.HaxeException.wrap("Field \"consumables\" is missing");
						}

						hasProperReward = string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(consumables, "id", 23515, true)), materialId);
					}
					else
					{
						hasProperReward = false;
					}

					if (hasProperReward)
					{
						string userCellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(openCell, "playerId", 1213433244, true));
						string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
						if (!string.Equals(userId, (string) null))
						{
						}
						else
						{
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:952: characters 37-76)");
						}

						// Cells with no playerId compare unequal to the user, so they are treated
						// as held by another player.
						isOtherPlayerCell = !string.Equals(userCellId, userId);
					}
					else
					{
						isOtherPlayerCell = false;
					}

					if (isOtherPlayerCell)
					{
						@out = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(openCell, "cellId", 75664925, true));
						break;
					}

				}

			}

			return @out;
		}

        /// <summary>
        /// Sets the context field when the hash matches it; any other field is passed to the base
        /// class.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
        {
            switch (hash)
            {
                case 427267567:
                    {
                        this.context = ((global::rambo.Context)(value));
                        return value;
                    }
                default:
                    return base.__hx_setField(field, hash, value, handleProperties);
            }
        }


        /// <summary>
        /// Reading a method name returns a closure bound to this instance, and reading context
        /// returns the field; unknown hashes fall through to the base class.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            switch (hash)
            {
                case 141006092:
                    {
                        return new global::haxe.lang.Closure(this, "getCellIdByMaterialId", 141006092);
                    }


                case 2084827387:
                    {
                        return new global::haxe.lang.Closure(this, "getFirstPlayerEnemyBaseCellId", 2084827387);
                    }


                case 1334690316:
                    {
                        return new global::haxe.lang.Closure(this, "getLastCapturedCell", 1334690316);
                    }


                case 170420680:
                    {
                        return new global::haxe.lang.Closure(this, "getCellByMapId", 170420680);
                    }


                case 1437276610:
                    {
                        return new global::haxe.lang.Closure(this, "getTributeLimit", 1437276610);
                    }


                case 163669598:
                    {
                        return new global::haxe.lang.Closure(this, "getZonesTributeRate", 163669598);
                    }


                case 1186340069:
                    {
                        return new global::haxe.lang.Closure(this, "getResTributeRate", 1186340069);
                    }


                case 1582421847:
                    {
                        return new global::haxe.lang.Closure(this, "getOwnZones", 1582421847);
                    }


                case 453539529:
                    {
                        return new global::haxe.lang.Closure(this, "doForOwnCells", 453539529);
                    }


                case 2092547801:
                    {
                        return new global::haxe.lang.Closure(this, "collectMinesTribute", 2092547801);
                    }


                case 1487459186:
                    {
                        return new global::haxe.lang.Closure(this, "collectZonesTribute", 1487459186);
                    }


                case 1838865445:
                    {
                        return new global::haxe.lang.Closure(this, "collectTribute", 1838865445);
                    }


                case 643601778:
                    {
                        return new global::haxe.lang.Closure(this, "chooseNpcMap", 643601778);
                    }


                case 324651086:
                    {
                        return new global::haxe.lang.Closure(this, "setOpenCell", 324651086);
                    }


                case 1660485260:
                    {
                        return new global::haxe.lang.Closure(this, "openCell", 1660485260);
                    }


                case 1719429695:
                    {
                        return new global::haxe.lang.Closure(this, "isNeighbourCellOpen", 1719429695);
                    }


                case 1205336724:
                    {
                        return new global::haxe.lang.Closure(this, "isCellBuyable", 1205336724);
                    }


                case 584820950:
                    {
                        return new global::haxe.lang.Closure(this, "isCellLocked", 584820950);
                    }


                case 1814209349:
                    {
                        return new global::haxe.lang.Closure(this, "isCellEverTakeOver", 1814209349);
                    }


                case 327670934:
                    {
                        return new global::haxe.lang.Closure(this, "isCellOpen", 327670934);
                    }


                case 855050553:
                    {
                        return new global::haxe.lang.Closure(this, "updateCellLevel", 855050553);
                    }


                case 1541034664:
                    {
                        return new global::haxe.lang.Closure(this, "updateMineLevel", 1541034664);
                    }


                case 1278498639:
                    {
                        return new global::haxe.lang.Closure(this, "setOwnBaseLevel", 1278498639);
                    }


                case 2135586903:
                    {
                        return new global::haxe.lang.Closure(this, "initOwnCellsPlayerId", 2135586903);
                    }


                case 1084934507:
                    {
                        return new global::haxe.lang.Closure(this, "getHeroLimit", 1084934507);
                    }


                case 1465976377:
                    {
                        return new global::haxe.lang.Closure(this, "captureMine", 1465976377);
                    }


                case 1965518120:
                    {
                        return new global::haxe.lang.Closure(this, "createBattleReport", 1965518120);
                    }


                case 142707095:
                    {
                        return new global::haxe.lang.Closure(this, "spawnNpcBase", 142707095);
                    }


                case 1741849351:
                    {
                        return new global::haxe.lang.Closure(this, "spawnBases", 1741849351);
                    }


                case 193713974:
                    {
                        return new global::haxe.lang.Closure(this, "getSpawnLimit", 193713974);
                    }


                case 1601626896:
                    {
                        return new global::haxe.lang.Closure(this, "spawnMissionNpc", 1601626896);
                    }


                case 547089388:
                    {
                        return new global::haxe.lang.Closure(this, "spawnBase", 547089388);
                    }


                case 672784209:
                    {
                        return new global::haxe.lang.Closure(this, "selectCohort", 672784209);
                    }


                case 373340856:
                    {
                        return new global::haxe.lang.Closure(this, "changeEnemy", 373340856);
                    }


                case 427267567:
                    {
                        return this.context;
                    }


                default:
                    {
                        return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                    }

            }

        }


        /// <summary>
        /// Calls a method by hash, converting each dynargs entry to the parameter type. Methods
        /// that return void break out of the switch and yield null.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
        {
            switch (hash)
            {
                case 141006092:
                    {
                        return this.getCellIdByMaterialId(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }


                case 2084827387:
                    {
                        return this.getFirstPlayerEnemyBaseCellId();
                    }


                case 1334690316:
                    {
                        return this.getLastCapturedCell(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }


                case 170420680:
                    {
                        return this.getCellByMapId(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }


                case 1437276610:
                    {
                        return this.getTributeLimit(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ));
                    }


                case 163669598:
                    {
                        return this.getZonesTributeRate(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ));
                    }


                case 1186340069:
                    {
                        return this.getResTributeRate(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }


                case 1582421847:
                    {
                        return this.getOwnZones();
                    }


                case 453539529:
                    {
                        this.doForOwnCells(dynargs.__get(0), ((global::haxe.lang.Function)(dynargs.__get(1))));
                        break;
                    }


                case 2092547801:
                    {
                        this.collectMinesTribute(dynargs.__get(0), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)));
                        break;
                    }


                case 1487459186:
                    {
                        this.collectZonesTribute(dynargs.__get(0), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
                        break;
                    }


                case 1838865445:
                    {
                        this.collectTribute(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
                        break;
                    }


                case 643601778:
                    {
                        return this.chooseNpcMap(global::haxe.lang.Runtime.toString(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), dynargs.__get(2));
                    }


                case 324651086:
                    {
                        this.setOpenCell(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
                        break;
                    }


                case 1660485260:
                    {
                        this.openCell(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2)));
                        break;
                    }


                case 1719429695:
                    {
                        return this.isNeighbourCellOpen(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }


                case 1205336724:
                    {
                        return this.isCellBuyable(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }


                case 584820950:
                    {
                        return this.isCellLocked(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }


                case 1814209349:
                    {
                        return this.isCellEverTakeOver(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }


                case 327670934:
                    {
                        return this.isCellOpen(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }


                case 855050553:
                    {
                        this.updateCellLevel(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                        break;
                    }


                case 1541034664:
                    {
                        this.updateMineLevel(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                        break;
                    }


                case 1278498639:
                    {
                        this.setOwnBaseLevel(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ));
                        break;
                    }


                case 2135586903:
                    {
                        this.initOwnCellsPlayerId();
                        break;
                    }


                case 1084934507:
                    {
                        return this.getHeroLimit(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }


                case 1465976377:
                    {
                        this.captureMine(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(2))) ));
                        break;
                    }


                case 1965518120:
                    {
                        return this.createBattleReport(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)), global::haxe.lang.Runtime.toBool(dynargs.__get(3)), dynargs.__get(4));
                    }


                case 142707095:
                    {
                        this.spawnNpcBase(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)), global::haxe.lang.Runtime.toBool(dynargs.__get(3)), dynargs.__get(4), dynargs.__get(5));
                        break;
                    }


                case 1741849351:
                    {
                        this.spawnBases(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(2))) ));
                        break;
                    }


                case 193713974:
                    {
                        return this.getSpawnLimit(dynargs.__get(0), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
                    }


                case 1601626896:
                    {
                        return this.spawnMissionNpc(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
                    }


                case 547089388:
                    {
                        this.spawnBase(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
                        break;
                    }


                case 672784209:
                    {
                        return this.selectCohort(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ));
                    }


                case 373340856:
                    {
                        this.changeEnemy(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), dynargs.__get(2), dynargs.__get(3), ((global::haxe.root.Array)(dynargs.__get(4))));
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
        /// Adds context to the list of field names ahead of the base class's own fields.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr)
        {
            baseArr.push("context");
            {
                base.__hx_getFields(baseArr);
            }

        }

	}
}
