/*
 * Applies a matchmaking service result to one open cell of the player's global map. storeResult
 * files the result under self.services inside a matchmaking key, useResult checks and unwraps it,
 * and applyResult does the work. applyResult compares the cell's stored occupant with the player.
 * It then spawns an NPC base, hands a known zone opponent to changeEnemy, or rewrites the cell
 * with the new opponent's data. On the rewrite path it emits an opponent-changed client event or,
 * for a new request on a cell the player held, docks one rating point and files a report from
 * createBattleReport. updateBattleReports retargets NPC reports to the cell's new map.
 */
using System;
using haxe.lang;
using haxe.root;

namespace rambo.services{
	public class MatchmakingServiceHandler : global::rambo.RamboServiceHandler, global::haxe.lang.IHxObject{
		/// <summary>
		/// Skips the context setup performed by the other constructor.
		/// </summary>
		public    MatchmakingServiceHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY){
		}
		
		
        public    MatchmakingServiceHandler(global::rambo.Context context) : base(haxe.lang.EmptyObject.EMPTY){
			global::rambo.services.MatchmakingServiceHandler.__hx_ctor_rambo_services_MatchmakingServiceHandler(this, context);
		}
		
		
        /// <summary>
        /// Passes the context to the base initializer; all storage, defs and module access below
        /// goes through it.
        /// </summary>
        public static   void __hx_ctor_rambo_services_MatchmakingServiceHandler(global::rambo.services.MatchmakingServiceHandler __hx_this, global::rambo.Context context){
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// data must carry sectorId; opponentId, mapId and newRequest are read on most paths, while
		/// clanId, flagId, xp and name are optional. The time argument stamps the cell and any
		/// report.
		/// </summary>
		public virtual   void applyResult(double time, object data){
			global::rambo.services.MatchmakingServiceHandler handler = this;
			string sectorId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "sectorId", 1126600993, true));
			object cell = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", sectorId}));
			object prevCell = ( (!(object.Equals(cell, default(object)) )) ? (cell) : (default(object)) );
			// Logs flagId, or the text "not flag", before any check, so it runs even when the cell
			// is missing.
			global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), ( (global::haxe.root.Reflect.hasField(data, "flagId")) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "flagId", 941199015, true))) : ("not flag") ), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"applyResult", "rambo.services.MatchmakingServiceHandler", "MatchmakingServiceHandler.hx"}, new int[]{1981972957}, new double[]{((double) (13) )}));
			// A sector that is not among openCells is ignored and nothing in storage changes.
			if (( object.Equals(prevCell, default(object)) )) {
				return;
			}
			
			bool prevIsPlayerId = false;
			// prevIsPlayerId becomes true only when the cell's stored playerId equals this
			// player's userId. An unoccupied cell leaves it false and keeps any battleReward.
			if (global::haxe.root.Reflect.hasField(prevCell, "playerId")) {
				string prevPlayerId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(prevCell, "playerId", 1213433244, true));
				string userId = global::haxe.lang.Runtime.toString(handler.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "userId"})));
				if (( object.Equals(userId, default(object)) ))  {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/MatchmakingServiceHandler.hx:19: characters 44-83)");
				}
				
				prevIsPlayerId = object.Equals(prevPlayerId, userId);
				// A cell held by another player loses its stored battleReward before being
				// reassigned.
				if (( ! (prevIsPlayerId)  )) {
					handler.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", sectorId, "battleReward"}));
				}
				
			}
			
			object cellDef = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"globalMap", "cells", sectorId}));
			if (( object.Equals(cellDef, default(object)) ))  {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/MatchmakingServiceHandler.hx:24: characters 25-73)");
			}
			
			// A zone cell with opponentId "-1" gets an NPC base instead of a player.
			// prevIsPlayerId is passed along, and the two trailing arguments are null.
			if ((object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)), "zone") && object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "opponentId", 596663000, true)), "-1"))) {
				this.context.modules.globalMap.spawnNpcBase(time, time, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "sectorId", 1126600993, true)), prevIsPlayerId, default(global::haxe.root.Array<object>), default(object));
			}
			else  {
				// Collects the distinct playerIds found on zone cells across all open cells, the
				// current sector included. Any open cell without a definition throws.
				global::haxe.root.Array<object> otherPlayerIds = new global::haxe.root.Array<object>(new object[]{});
				object cells = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells"}));
				if (( object.Equals(cells, default(object)) ))  {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/MatchmakingServiceHandler.hx:33: characters 28-80)");
				}
				
				global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(cells);
				{
					int _g1 = 0;
					while ((_g1 < keys.length)) {
						string key1 = global::haxe.lang.Runtime.toString(keys.__get(_g1));
						++_g1;
						object entry = global::haxe.root.Reflect.@field(cells, key1);
						object cellData = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"globalMap", "cells", key1}));
						if (( object.Equals(cellData, default(object)) ))  {
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/MatchmakingServiceHandler.hx:36: characters 30-82)");
						}
						
						if ((object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellData, "type", 1292432058, true)), "zone") && global::haxe.root.Reflect.hasField(entry, "playerId"))) {
							string playerId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(entry, "playerId", 1213433244, true));
							// indexOf keeps the list free of duplicates. Example: zones held by
							// p7, p7 and p9 give [p7, p9], and a mine held by p5 is not counted
							// because only zone cells qualify.
							if ((otherPlayerIds.indexOf(playerId, default(object)) == -1)) {
								otherPlayerIds.push(playerId);
							}
							
						}
						
					}
					
				}
				
				// An opponent already holding a zone is not written into this cell; changeEnemy
				// gets the list instead. The early return also skips the LoseCell event and the
				// tutorial call at the end.
				if ((object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)), "zone") && (otherPlayerIds.indexOf(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "opponentId", 596663000, true)), default(object)) != -1))) {
					this.context.modules.globalMap.changeEnemy(time, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "sectorId", 1126600993, true)), ((object) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(data, "newRequest", 25625295, true))) ), ((object) (false) ), otherPlayerIds);
					return;
				}
				
				// Works on a copy so prevCell keeps the old occupant for the checks below. Storage
				// changes only at the single write once all fields are set.
				object newCell = global::elravan.core.CopyObject.copyObjectDynamic(prevCell);
				// With an opponent present, the cell takes its id, clan and flag. Fields the
				// payload lacks are deleted so nothing of the previous occupant's remains.
				if (!(object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "opponentId", 596663000, true)), default(object))))  {
					global::haxe.lang.Runtime.setField(newCell, "playerId", 1213433244, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "opponentId", 596663000, true)));
					if (global::haxe.root.Reflect.hasField(data, "clanId")) {
						global::haxe.lang.Runtime.setField(newCell, "playerClanId", 16672658, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "clanId", 84724049, true)));
					}
					else  {
						global::haxe.root.Reflect.deleteField(newCell, "playerClanId");
					}
					
					if (global::haxe.root.Reflect.hasField(data, "flagId")) {
						global::haxe.lang.Runtime.setField(newCell, "flagId", 941199015, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "flagId", 941199015, true)));
					}
					else  {
						global::haxe.root.Reflect.deleteField(newCell, "flagId");
					}
					
					// A mine taken from a previous player loses its mineLevel; a mine held by no
					// player keeps the one it has.
					if ((object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)), "mine") && global::haxe.root.Reflect.hasField(prevCell, "playerId"))) {
						global::haxe.root.Reflect.deleteField(newCell, "mineLevel");
					}
					
				}
				else  {
					// With no opponent, the cell is cleared of occupant and flag, and a mine gets
					// its mineLevel reset from its definition.
					global::haxe.root.Reflect.deleteField(newCell, "playerId");
					global::haxe.root.Reflect.deleteField(newCell, "flagId");
					if (object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)), "mine")) {
						global::haxe.lang.Runtime.setField(newCell, "mineLevel", 206537201, ((int) (global::haxe.lang.Runtime.getField_f(CastTools.to_GlobalMapCellMineDef(cellDef), "mineLevel", 206537201, true)) ));
					}
					
				}
				
				// For a request that is not new, OpponentChanged uses the level and
				// attackAttemptCounter still stored for the old cell, with 0 for either one if
				// missing. playerLevel is getLevel of the payload's xp, or of 0 when xp is absent.
				if ( ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(data, "newRequest", 25625295, true))) ) {
					int playerLevel = this.context.modules.player.getLevel(( (global::haxe.root.Reflect.hasField(data, "xp")) ? (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(data, "xp", 26872, true))) : (default(int)) ));
					object cellLevel = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", sectorId, "level"}));
					object attackAttempts = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", sectorId, "attackAttemptCounter"}));
					this.context.storage.changes.push(global::elravan.core.Change.ClientEvent(ClientEvent.OpponentChanged(sectorId, ( (!(object.Equals(cellLevel, default(object)) )) ? (global::haxe.lang.Runtime.toInt(cellLevel)) : (default(int)) ), playerLevel, ( (!(object.Equals(attackAttempts, default(object)) )) ? (global::haxe.lang.Runtime.toInt(attackAttempts)) : (default(int)) ))));
					// NPC battle reports that point at the old map are moved to the new mapId, but
					// only when the old cell recorded a playerMapId.
					if (global::haxe.root.Reflect.hasField(prevCell, "playerMapId")) {
						handler.updateBattleReports(sectorId, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(prevCell, "playerMapId", 167693942, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "mapId", 52439447, true)));
					}
					
				}
				else if (prevIsPlayerId) {
					this.context.modules.player.changeRating(-1);
					object report = this.createBattleReport(sectorId, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "mapId", 52439447, true)), time, -1);
					this.context.modules.battleReports.addReport(report);
				}
				
				// Final cell fields: npcMapId is dropped, and playerMapId, time, name (empty when
				// absent) and a level derived from xp through getLevel are set. The copy then
				// replaces the stored cell.
				global::haxe.root.Reflect.deleteField(newCell, "npcMapId");
				global::haxe.lang.Runtime.setField(newCell, "playerMapId", 167693942, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "mapId", 52439447, true)));
				global::haxe.lang.Runtime.setField(newCell, "time", 1291635725, time);
				global::haxe.lang.Runtime.setField(newCell, "name", 1224700491, ( (global::haxe.root.Reflect.hasField(data, "name")) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "name", 1224700491, true))) : (string.Empty) ));
				global::haxe.lang.Runtime.setField(newCell, "level", 1919096196, ((int) (this.context.modules.player.getLevel(( (global::haxe.root.Reflect.hasField(data, "xp")) ? (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(data, "xp", 26872, true))) : (default(int)) ))) ));
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", sectorId}), newCell);
				this.context.modules.battle.setCellBattleReward(sectorId, ((object) (false) ));
			}
			
			// Reached on the NPC-spawn and rewrite paths but not after changeEnemy. A cell the
			// player held is reported as lost through commandEvents.
			if (prevIsPlayerId) {
				this.context.commandEvents.events.push(Event.LoseCell(sectorId));
			}
			
			// On the same two paths, a zone cell also triggers the tutorial hook.
			if (object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)), "zone")) {
				this.context.modules.tutorial.RealPlayerOnGlobalMap();
			}
			
		}
		
		
		/// <summary>
		/// Rewrites targetMapId to newMapId on each stored report of type npc whose targetCellId is
		/// cellId and whose targetMapId equals prevMapId. Reports marked successfullRevenge true
		/// are skipped. Throws if self.battleReports is missing. Example: {type npc, targetCellId
		/// c1, targetMapId m1} with prevMapId m1 and newMapId m2 ends at m2; a report at m3 is left
		/// alone.
		/// </summary>
		public virtual   void updateBattleReports(string cellId, string prevMapId, string newMapId){
			object _g = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "battleReports"}));
			if (( object.Equals(_g, default(object)) ))  {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/MatchmakingServiceHandler.hx:128: characters 28-74)");
			}
			
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(_g);
			{
				int _g1 = 0;
				while ((_g1 < keys.length)) {
					string key = global::haxe.lang.Runtime.toString(keys.__get(_g1));
					++_g1;
					object obj = global::haxe.root.Reflect.@field(_g, key);
					// A report with no successfullRevenge field counts as not revenged and can
					// still be rewritten.
					if (!object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(obj, "type", 1292432058, true)), "npc")
						|| !object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(obj, "targetCellId", 1090963534, true)), cellId)
						|| !object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(obj, "targetMapId", 326631558, true)), prevMapId)
						|| (global::haxe.root.Reflect.hasField(obj, "successfullRevenge") && global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(obj, "successfullRevenge", 808238840, true)))) {
						continue;
					}
					
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", key, "targetMapId"}), newMapId);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Builds, but does not store, an npc battle report for cellId from the cell as it stands
		/// in storage now. Throws if the cell or its definition is missing.
		/// </summary>
		public virtual   object createBattleReport(string cellId, string mapId, double commandTime, int lostRating){
			object cell = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId}));
			if (( object.Equals(cell, default(object)) ))  {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/MatchmakingServiceHandler.hx:141: characters 19-79)");
			}
			
			object cellData = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"globalMap", "cells", cellId}));
			if (( object.Equals(cellData, default(object)) ))  {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/MatchmakingServiceHandler.hx:142: characters 22-70)");
			}
			
			string cellType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellData, "type", 1292432058, true));
			// A cell without a level records 0.
			int cellLevel = ( (global::haxe.root.Reflect.hasField(cell, "level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(cell, "level", 1919096196, true))) : (default(int)) );
			global::haxe.root.Array<object> attackStatus = new global::haxe.root.Array<object>();
			// The report's type is npc, targetCellId and targetMapId are cellId and mapId, and
			// time is commandTime. The remaining fields hold lostRating, the cell type, the level
			// as a double, an empty array and fixed empty-string, boolean and zero values.
			return new global::haxe.lang.DynamicObject(new int[]{261674273, 326631558, 658083499, 785057890, 796387232, 944645571, 1090963534, 1178368890, 1292432058, 1492251769, 1716301316, 1839296050}, new object[]{lostRating, mapId, cellType, string.Empty, string.Empty, true, cellId, false, "npc", attackStatus, false, string.Empty}, new int[]{45804659, 515560333, 1291635725, 1543028212}, new double[]{((double) (cellLevel) ), 0, commandTime, 0});
		}
		
		
		/// <summary>
		/// Saves the raw result under self.services by its id, with result.data nested under the
		/// matchmaking key that useResult requires.
		/// </summary>
		public override   void storeResult(object result){
			{
				global::haxe.root.Array<object> path = new global::haxe.root.Array<object>(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
				object resultEntry = default(object);
				{
					string resultId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true));
					string resultType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true));
					object wrappedData = default(object);
					{
						object resultData = global::haxe.lang.Runtime.getField(result, "data", 1113806378, true);
						object obj = new global::haxe.lang.DynamicObject(new int[]{156730800}, new object[]{resultData}, new int[]{}, new double[]{});
						wrappedData = obj;
					}
					
					object obj1 = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{resultId, wrappedData, resultType}, new int[]{}, new double[]{});
					resultEntry = obj1;
				}
				
				this.context.storage._set(path, resultEntry);
			}
			
		}
		
		
		/// <summary>
		/// Throws if nothing is stored for id, or if the stored data's first field is not
		/// matchmaking. Otherwise applyResult receives the unwrapped payload and the given time.
		/// </summary>
		public override   void useResult(string id, double time){
			object serviceData = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "services", id}));
			if (( object.Equals(serviceData, default(object)) ))  {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			object data = default(object);
			if (global::System.String.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(serviceData, "data", 1113806378, true)).__get(0)), "matchmaking")) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(serviceData, "data", 1113806378, true), "matchmaking", 156730800, true);
			}
			else  {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается matchmaking"));
			}
			
			this.applyResult(time, data);
		}
		
		
		/// <summary>
		/// Five method names resolve to closures bound to this instance; any other hash goes to the
		/// base class.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			switch (hash){
				case 1057945732:
				{
					return new global::haxe.lang.Closure(this, "useResult", 1057945732);
				}
				
				
				case 433885086:
				{
					return new global::haxe.lang.Closure(this, "storeResult", 433885086);
				}
				
				
				case 1965518120:
				{
					return new global::haxe.lang.Closure(this, "createBattleReport", 1965518120);
				}
				
				
				case 1082643230:
				{
					return new global::haxe.lang.Closure(this, "updateBattleReports", 1082643230);
				}
				
				
				case 1149184235:
				{
					return new global::haxe.lang.Closure(this, "applyResult", 1149184235);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Arguments are converted from the dynamic array in order. createBattleReport returns its
		/// report, while updateBattleReports and applyResult return null after running. storeResult
		/// and useResult use the slow reflective call.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs){
			switch (hash){
				case 433885086:
				case 1057945732:
				{
					return ((object) (global::haxe.lang.Runtime.slowCallField(this, field, dynargs)) );
				}
				
				
				case 1965518120:
				{
					return this.createBattleReport(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(3))) ));
				}
				
				
				case 1082643230:
				{
					this.updateBattleReports(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)));
					break;
				}
				
				
				case 1149184235:
				{
					this.applyResult(((double) (global::haxe.lang.Runtime.toDouble(dynargs.__get(0))) ), dynargs.__get(1));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
	}
}
