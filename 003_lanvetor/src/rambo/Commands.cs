/*
 * Turns named player commands into changes on the shared game state. execute first offers each
 * command to the tutorial module and falls back to the _execute switch, which converts positional
 * arguments and calls the matching method; it then runs the achievement and mission passes and
 * empties the per-command event list. Most methods forward to a module on the shared Context and
 * pass commandTime, while a few read and write the storage tree directly through key paths such as
 * self/player or map/items. Session start replays pending service results in numeric id order and
 * turns a stored battle result into building damage that restores over time. commandTime is read
 * throughout but never assigned here, so whatever it holds when execute runs is the time every
 * step sees.
 */
using System.Collections.Generic;
using haxe.root;
using haxe.ds;
using haxe.lang;
using elravan.core;
namespace rambo {
	/// <summary>
	/// Every public command method is also reachable by name through _execute. Apart from the
	/// context and commandTime, the class keeps no state of its own, so two instances sharing one
	/// Context act on the same storage.
	/// </summary>
	public class Commands : ICommands
	{
		private static Dictionary<string, int> __hx_string_id_map;
		/// <summary>
		/// Shared access point to modules, storage, defs, services, mapStorage and commandEvents;
		/// the constructor assigns it once and every method reaches game state only through it.
		/// </summary>
		public Context context;
		public Commands( Context context ) {
			this.context = context;
		}
		/// <summary>
		/// Entry point for one command. The tutorial may answer the command itself; otherwise the
		/// normal dispatch runs. Either way the achievement and mission passes follow and the event
		/// list is reset. The return value is whatever the tutorial or the called method produced,
		/// null for commands without a result.
		/// </summary>
		public virtual  object execute( string name, Array args ) {
			object result = null;
			// tryExecute returns a haxe.ds.Option: index 0 is Some and carries the tutorial's own
			// result in params[0]; index 1 is None, meaning the tutorial left the command to
			// regular dispatch.
			Option tutorialResult = context.modules.tutorial.tryExecute(this.commandTime, name, args);
			switch (tutorialResult.index) {
			case 0:
				// Regular dispatch is skipped entirely here, so the method behind the name does
				// not run when the tutorial claims the command.
				result = tutorialResult.@params[0];
				break;
			case 1:
				result = this._execute(name, args);
				break;
			}
			// Runs after every command, tutorial-handled ones included, and uses the same
			// commandTime. No exception handling surrounds the call above, so a command that
			// throws never reaches these passes.
			context.modules.achievements.processAchievements(this.commandTime);
			context.modules.missions.processMissions(this.commandTime);
			// The list is replaced only after both passes, so anything they read from
			// commandEvents still holds this command's events; the next command starts from a
			// fresh empty array.
			context.commandEvents.events = new Array<object>(new object[]{});
			return result;
		}
		/// <summary>
		/// Session setup, in a fixed order: apply pending service results, clear expired clan join
		/// cooldowns, initialise the session with the client's timezone offset, apply any stored
		/// battle result, then notify the tutorial. Each step after the first sees the state left
		/// by the ones before it.
		/// </summary>
		public virtual  void sessionStart( int tzOffset ) {
			Commands self = this;
			// Pending services live under self/services as an object keyed by service id. When
			// that path is empty the replay is skipped and setup continues.
			object svcs = context.storage._get(new Array(new object[]{((string) ("self") ), ((string) ("services") )}));
			if (( svcs != null )) {
				int index = 0;
				// Results are applied in the order of the numeric suffix of each id, not in the
				// object's field order; an invalid id throws before any result is applied.
				Array serviceIds = this.getSortedServiceIds(svcs);
				while (( index < serviceIds.length )) {
					string svcId = global::haxe.lang.Runtime.toString(serviceIds.__get(index));
					 ++index;
					// Same call as useServiceResult, made once per stored id with the session's
					// commandTime.
					self.context.services.useResult(svcId, this.commandTime);
				}
			}
			context.modules.clan.clearExpiredClanJoinCooldowns(this.commandTime);
			context.initializeSession(this.commandTime, tzOffset);
			// A result left under self/lastBattleResult is turned into building damage here.
			// applyLastBattleResult deletes it afterwards, so it is applied once per stored
			// result.
			object lastBattleResult = context.storage._get(new Array(new object[]{((string) ("self") ), ((string) ("lastBattleResult") )}));
			if (( lastBattleResult != null )) {
				this.applyLastBattleResult(lastBattleResult);
			}
			context.modules.tutorial.SessionStart();
		}
		/// <summary>
		/// Returns the service ids sorted by their trailing number. Each id must be a run of
		/// digits, or a prefix ending in underscore, optional digits and underscore, followed by
		/// digits. The trailing digits are zero-padded to 19 characters and used as keys of a
		/// temporary object, so string order of the keys matches numeric order. Example: "svc_3_12"
		/// and "svc_3_9" give keys ending in "12" and "09", and "svc_3_9" comes first.
		/// </summary>
		public virtual  Array getSortedServiceIds( object services ) {
			// Group 2 captures the digit run after the final underscore, or the whole string when
			// it is only digits. An id such as "abc_7", with a single underscore and letters
			// before it, does not match.
			EReg svcIdRegex = new EReg(((string) ("^(\\w+_\\d*_)?(\\d+)$") ), ((string) ("") ));
			DynamicObject sortedDynamicObject = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			int fieldIndex = 0;
			Array fields = global::haxe.root.Reflect.fields(services);
			while (( fieldIndex < fields.length )) {
				string svcId = global::haxe.lang.Runtime.toString(fields.__get(fieldIndex));
				 ++fieldIndex;
				// The first id that fails the pattern aborts the whole sort with an exception
				// naming that id.
				if ((! (svcIdRegex.match(svcId)) )) {
					throw HaxeException.wrap(global::haxe.lang.Runtime.concat(((string) ("Invalid service id ") ), svcId));
				}
				// Keys are built from the number alone, so two ids whose trailing digits are
				// equal, such as "a_1_5" and "b_2_5", map to the same key. The later one
				// overwrites the earlier, and only one of them is returned.
				haxe.root.Reflect.setField(sortedDynamicObject, haxe.root.StringTools.lpad(svcIdRegex.matched(2), ((string) ("0") ), 19), svcId);
			}
			Array svcIdsArray = new Array(new object[]{});
			int keyIndex = 0;
			// The result order is the order orderedKeys gives for the padded keys; equal padding
			// width is what lets string order stand in for numeric order.
			Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(sortedDynamicObject);
			while (( keyIndex < keys.length )) {
				string key = global::haxe.lang.Runtime.toString(keys.__get(keyIndex));
				 ++keyIndex;
				// Each padded key is mapped back to the full original id, so callers get ids in
				// the same form as they are stored.
				svcIdsArray.push(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(sortedDynamicObject, key)));
			}
			return svcIdsArray;
		}
		/// <summary>
		/// Stores the player's region under self/player/region.
		/// </summary>
		public virtual  void setRegion( string region ) {
			// A null or empty argument falls back to commonVariables/defaultRegion from defs, so
			// an empty string from the client never reaches storage.
			string region1 = ( ( (! (string.Equals(region, default(string))) ) && ( region.Length > 0 ) ) ? region : global::haxe.lang.Runtime.toString(context.defs._get(new Array(new object[]{((string) ("commonVariables") ), ((string) ("defaultRegion") )}))) );
			context.storage._set(new Array(new object[]{((string) ("self") ), ((string) ("player") ), ((string) ("region") )}), ((object) (region1) ));
		}
		/// <summary>
		/// Marks every building on the current map as fully damaged, except those listed in the
		/// captured mine's newItems, and then removes that cell's mineUpgrades record. map/cellId,
		/// the cell's mineUpgrades and map/items must all exist; any missing one throws before
		/// anything changes.
		/// </summary>
		public virtual  void applyMineCapture() {
			string cellId = global::haxe.lang.Runtime.toString(context.storage._get(new Array(new object[]{((string) ("map") ), ((string) ("cellId") )})));
			if ((! (string.Equals(cellId, default(string))) )) {
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/Commands.hx:81: characters 21-59)");
			}
			// The upgrade record is looked up per cell, under map/mineUpgrades/<cellId>.
			object mineUpgrades = context.storage._get(new Array(new object[]{((string) ("map") ), ((string) ("mineUpgrades") ), cellId}));
			if (mineUpgrades != null) {
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/Commands.hx:82: characters 23-75)");
			}
			object items = context.storage._get(new Array(new object[]{((string) ("map") ), ((string) ("items") )}));
			if (items != null) {
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/Commands.hx:84: characters 23-60)");
			}
			int index = 0;
			Array itemIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			while (( index < itemIds.length )) {
				string itemId = global::haxe.lang.Runtime.toString(itemIds.__get(index));
				 ++index;
				// Items whose id appears as a field of newItems are skipped and keep their current
				// state.
				if ((! (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(mineUpgrades, ((string) ("newItems") ), 1700196224, true), itemId)) )) {
					// A remaining health of 0 gives a health ratio of 0, so the damage state lasts
					// the full restoreDuration of the item's level.
					this.applyBuildingDamage(global::haxe.root.Reflect.field(items, itemId), 0);
				}
			}
			// With the record deleted, a second call for the same cell fails at the mineUpgrades
			// null check.
			context.storage._delete(new Array(new object[]{((string) ("map") ), ((string) ("mineUpgrades") ), cellId}));
		}
		/// <summary>
		/// Applies a battle result's damage object, whose fields are item ids and whose values are
		/// remaining health on a 0 to 10000 scale, then removes self/lastBattleResult.
		/// </summary>
		public virtual  void applyLastBattleResult( object result ) {
			Commands self = this;
			int index = 0;
			Array ids = global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(result, ((string) ("damage") ), 501518447, true));
			while (( index < ids.length )) {
				string id = global::haxe.lang.Runtime.toString(ids.__get(index));
				 ++index;
				// Items that no longer exist under map/items are skipped silently instead of
				// throwing.
				object item = context.storage._get(new Array(new object[]{((string) ("map") ), ((string) ("items") ), id}));
				// Values of 10000 or more count as undamaged and leave the item untouched;
				// anything below, including 0, gets a damage state.
				if (( ( item != null ) && ( global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(result, ((string) ("damage") ), 501518447, true), id)) < 10000 ) )) {
					self.applyBuildingDamage(item, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(result, ((string) ("damage") ), 501518447, true), id)));
				}
			}
			// Deletion happens even when no item was damaged, so the stored result is consumed
			// exactly once.
			context.storage._delete(new Array(new object[]{((string) ("self") ), ((string) ("lastBattleResult") )}));
		}
		/// <summary>
		/// Writes a timed damageState for one map item. remainingHealth is on a 0 to 10000 scale
		/// and decides what share of the level's restoreDuration is still left. Throws when the
		/// item's defId has no entry in defs mapItems.
		/// </summary>
		public virtual  void applyBuildingDamage( object item, int remainingHealth ) {
			// item must carry defId, level and itemId; the level indexes the levels array of the
			// definition.
			object defItem = context.defs._get(new Array(new object[]{((string) ("mapItems") ), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, ((string) ("defId") ), 1461859584, true))}));
			if (defItem != null) {
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/Commands.hx:104: characters 18-63)");
			}
			// Items whose current level has zero health cannot be damaged, so nothing is written
			// for them.
			if (( ((int) (global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(defItem, ((string) ("levels") ), 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(item, ((string) ("level") ), 1919096196, true)) )), ((string) ("health") ), 2097555612, true)) ) == 0 )) {
				return;
			}
			// Converts to a ratio rounded to two decimals. Example: 2500 gives 2500 / 10000 * 100
			// + 0.5 = 25.5, floored to 25, so 0.25; 3333 gives 33.83, floored to 33, so 0.33.
			double healthRatio = ( global::System.Math.Floor(( ( ((double) (remainingHealth) ) / 10000.0 ) * (100.0) + 0.5 )) / (100.0) );
			// The missing share of health scales the restore time. Example: a restoreDuration of
			// 600 with a ratio of 0.25 gives 600 * 0.75 = 450.
			double restoreDuration = ( ((int) (global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(defItem, ((string) ("levels") ), 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(item, ((string) ("level") ), 1919096196, true)) )), ((string) ("restoreDuration") ), 1874669762, true)) ) * ( 1.0 - healthRatio ) );
			// Stored under map/items/<itemId>/damageState, with the item's own itemId as the key.
			// The object holds three numbers: commandTime as the start, endTime as commandTime
			// plus the restore duration, and the raw remainingHealth. clearMapItemDamage reads
			// endTime.
			context.storage._set(new Array(new object[]{((string) ("map") ), ((string) ("items") ), global::haxe.root.Std.@string(((object) (((int) (global::haxe.lang.Runtime.getField_f(item, ((string) ("itemId") ), 151629774, true)) )) )), ((string) ("damageState") )}), ((object) (new DynamicObject(new int[]{}, new object[]{}, new int[]{99632527, 790726024, 1787203203}, new double[]{this.commandTime, ( this.commandTime + restoreDuration ), ((double) (remainingHealth) )})) ));
		}
		/// <summary>
		/// Always stores the name. A temporary name leaves isNameDefined as it was, and this method
		/// never sets it back to false.
		/// </summary>
		public virtual  void setPlayerName( string name, bool isTemp ) {
			context.storage._set(new Array(new object[]{((string) ("self") ), ((string) ("player") ), ((string) ("name") )}), ((object) (name) ));
			if ((! (isTemp) )) {
				context.storage._set(new Array(new object[]{((string) ("self") ), ((string) ("player") ), ((string) ("isNameDefined") )}), ((object) (true) ));
			}
		}
		/// <summary>
		/// Writes the two values under separate self keys; each call overwrites both.
		/// </summary>
		public virtual  void setTrackingId( string id, string source ) {
			context.storage._set(new Array(new object[]{((string) ("self") ), ((string) ("appsFlyerCampaign") )}), ((object) (id) ));
			context.storage._set(new Array(new object[]{((string) ("self") ), ((string) ("appsFlyerSource") )}), ((object) (source) ));
		}
		public virtual  void skipTutorStage() {
		}
		/// <summary>
		/// Removes an item's damageState once its restore time has run out. Throws when the item
		/// has no damage state.
		/// </summary>
		public virtual  void clearMapItemDamage( int itemId ) {
			object itemDamageState = context.storage._get(new Array(new object[]{((string) ("map") ), ((string) ("items") ), global::haxe.root.Std.@string(((object) (itemId) )), ((string) ("damageState") )}));
			if (itemDamageState != null) {
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/Commands.hx:140: characters 26-83)");
			}
			// Throws when commandTime is still before endTime; a command at exactly endTime is
			// allowed and deletes the state.
			if (( global::haxe.lang.Runtime.compare(((object) (this.commandTime) ), ((object) (global::haxe.lang.Runtime.getField_f(itemDamageState, ((string) ("endTime") ), 790726024, true)) )) < 0 )) {
				throw HaxeException.wrap("попытка удалить состояние повреждения здания раньше времени!");
			}
			context.storage._delete(new Array(new object[]{((string) ("map") ), ((string) ("items") ), global::haxe.root.Std.@string(((object) (itemId) )), ((string) ("damageState") )}));
		}
		/// <summary>
		/// A placement by coordinates passes a null slot id; buyMapItemInSlot does the opposite.
		/// </summary>
		public virtual  void buyMapItem( string defId, int x, int y, bool spendReal ) {
			context.modules.map.createItem(this.commandTime, defId, x, y, spendReal, default(string));
		}
		/// <summary>
		/// A slot placement passes 0, 0 as coordinates, so the slot id is what places the item.
		/// </summary>
		public virtual  void buyMapItemInSlot( string defId, string slotId, bool spendReal ) {
			context.modules.map.createItem(this.commandTime, defId, 0, 0, spendReal, slotId);
		}
		/// <summary>
		/// Normal completion and speedUpMapItemBuilding share finishCreateItem; only the last flag
		/// differs, false here and true for the speed-up.
		/// </summary>
		public virtual  void finishMapItemBuilding( int itemId ) {
			context.modules.map.finishCreateItem(this.commandTime, itemId, false);
		}
		public virtual  void abortMapItemBuilding( int itemId ) {
			context.modules.map.abortCreateItem(this.commandTime, itemId);
		}
		public virtual  void speedUpMapItemBuilding( int itemId ) {
			context.modules.map.finishCreateItem(this.commandTime, itemId, true);
		}
		/// <summary>
		/// Unlike most commands, selling passes no time.
		/// </summary>
		public virtual  void sellMapItem( int itemId ) {
			context.modules.map.deleteItem(itemId);
		}
		/// <summary>
		/// Moving works on context.mapStorage and needs no time, unlike most map commands, which
		/// pass commandTime.
		/// </summary>
		public virtual  void moveMapItem( int itemId, int x, int y ) {
			context.modules.map.moveItem(context.mapStorage, itemId, x, y);
		}
		/// <summary>
		/// Both items and their target coordinates go to the module in one call, in the same order
		/// as the arguments.
		/// </summary>
		public virtual  void swapMapItems( int itemId1, int x1, int y1, int itemId2, int x2, int y2 ) {
			context.modules.map.swapItems(context.mapStorage, itemId1, x1, y1, itemId2, x2, y2);
		}
		public virtual  void collectResource( int itemId ) {
			context.modules.map.collectResource(this.commandTime, itemId);
		}
		/// <summary>
		/// instantly and spendReal are passed through as they are; their effect depends on
		/// setUpgradeState.
		/// </summary>
		public virtual  void startMapItemUpgrade( int itemId, bool instantly, bool spendReal ) {
			context.modules.map.setUpgradeState(this.commandTime, itemId, instantly, spendReal);
		}
		/// <summary>
		/// Shares finishUpgrade with speedUpMapItemUpgrade; the flag is false here and true there.
		/// </summary>
		public virtual  void finishMapItemUpgrade( int itemId ) {
			context.modules.map.finishUpgrade(this.commandTime, itemId, false);
		}
		public virtual  void abortMapItemUpgrade( int itemId ) {
			context.modules.map.abortUpgrade(this.commandTime, itemId);
		}
		public virtual  void speedUpMapItemUpgrade( int itemId ) {
			context.modules.map.finishUpgrade(this.commandTime, itemId, true);
		}
		public virtual  void storeServices() {
			context.services.storeServices();
		}
		/// <summary>
		/// Applies one service result at commandTime; sessionStart makes the same call for every
		/// stored service.
		/// </summary>
		public virtual  void useServiceResult( string serviceId ) {
			context.services.useResult(serviceId, this.commandTime);
		}
		/// <summary>
		/// Fixed extra arguments go to changeEnemy: false boxed as object, a null string and a null
		/// object.
		/// </summary>
		public virtual  void changeEnemy( string cellId ) {
			context.modules.globalMap.changeEnemy(this.commandTime, cellId, ((object) (false) ), default(string), null);
		}
		/// <summary>
		/// The strengthen tutorial step is marked complete only after recruiting returns, so a
		/// recruit that throws leaves it unmarked.
		/// </summary>
		public virtual  void recruitUnits( int groundId, string unitId, bool spendReal, bool instant ) {
			context.modules.units.recruitUnits(groundId, unitId, spendReal, instant, this.commandTime);
			context.modules.tutorial.setStrengthenTutorComplete();
		}
		/// <summary>
		/// Same tutorial marking as recruitUnits, after recruiting into every squad.
		/// </summary>
		public virtual  void recruitUnitsToAllSquads( bool spendReal, bool instant ) {
			context.modules.units.recruitUnitsToAllSquads(spendReal, instant, this.commandTime);
			context.modules.tutorial.setStrengthenTutorComplete();
		}
		/// <summary>
		/// Unit, action and mine research follow one pattern: start takes instantly and spendReal,
		/// while finish, speed-up and abort take only the definition id and commandTime.
		/// </summary>
		public virtual  void startUnitUpgrade( string unitDefId, bool instantly, bool spendReal ) {
			context.modules.research.startUpgradeUnit(this.commandTime, unitDefId, instantly, spendReal);
		}
		public virtual  void finishUnitUpgrade( string unitDefId ) {
			context.modules.research.finishUpgradeUnit(this.commandTime, unitDefId);
		}
		public virtual  void speedUpUnitUpgrade( string unitDefId ) {
			context.modules.research.speedUpUpgradeUnit(this.commandTime, unitDefId);
		}
		public virtual  void abortUnitUpgrade( string unitDefId ) {
			context.modules.research.abortUpgradeUnit(this.commandTime, unitDefId);
		}
		/// <summary>
		/// Action research; same start, finish, speed-up and abort pattern as unit research.
		/// </summary>
		public virtual  void startActionUpgrade( string actionDefId, bool instantly, bool spendReal ) {
			context.modules.research.startUpgradeAction(this.commandTime, actionDefId, instantly, spendReal);
		}
		public virtual  void finishActionUpgrade( string actionDefId ) {
			context.modules.research.finishUpgradeAction(this.commandTime, actionDefId);
		}
		public virtual  void speedUpActionUpgrade( string actionDefId ) {
			context.modules.research.speedUpUpgradeAction(this.commandTime, actionDefId);
		}
		public virtual  void abortActionUpgrade( string actionDefId ) {
			context.modules.research.abortUpgradeAction(this.commandTime, actionDefId);
		}
		/// <summary>
		/// Mine research; same pattern, keyed by mine definition id.
		/// </summary>
		public virtual  void startMineUpgrade( string mineDefId, bool instantly, bool spendReal ) {
			context.modules.research.startUpgradeMine(this.commandTime, mineDefId, instantly, spendReal);
		}
		public virtual  void finishMineUpgrade( string mineDefId ) {
			context.modules.research.finishUpgradeMine(this.commandTime, mineDefId);
		}
		public virtual  void speedUpMineUpgrade( string mineDefId ) {
			context.modules.research.speedUpUpgradeMine(this.commandTime, mineDefId);
		}
		public virtual  void abortMineUpgrade( string mineDefId ) {
			context.modules.research.abortUpgradeMine(this.commandTime, mineDefId);
		}
		/// <summary>
		/// Units take the ground id first and the time last, the reverse of the map and research
		/// order.
		/// </summary>
		public virtual  void updateUnits( int groundId ) {
			context.modules.units.updateUnits(groundId, this.commandTime);
		}
		/// <summary>
		/// Only the tutorial is told about the retreat; no battle module call is made here.
		/// </summary>
		public virtual  void battleRetreat() {
			context.modules.tutorial.battleRetreat();
		}
		public virtual  void updateAllSquads() {
			context.modules.units.updateAllSquads(this.commandTime);
		}
		public virtual  void speedUpTraining( int groundId ) {
			context.modules.units.speedUpTraining(groundId, this.commandTime);
		}
		public virtual  void abortTraining( int groundId ) {
			context.modules.units.abortTraining(groundId, this.commandTime);
		}
		/// <summary>
		/// Battle starts pass no time; cells are addressed by string id and battle reports by
		/// integer id.
		/// </summary>
		public virtual  void startCellBattle( string cellId, bool spendReal ) {
			context.modules.battle.startCellBattle(cellId, spendReal);
		}
		public virtual  void startBattleReportBattle( int battleReportId, bool spendReal ) {
			context.modules.battle.startBattleReportBattle(battleReportId, spendReal);
		}
		/// <summary>
		/// The battle is settled before the tutorial listener runs, and the returned value comes
		/// from endBattle alone.
		/// </summary>
		public virtual  object battleEnd( Array actions, int duration ) {
			object battleResult = context.modules.battle.endBattle(this.commandTime, actions, duration);
			context.modules.tutorial.battleEndListener(actions, duration);
			return battleResult;
		}
		/// <summary>
		/// The tutorial hears about the cell only after openCell returns without an exception.
		/// </summary>
		public virtual  void openGlobalMapCell( string cellId, bool spendReal ) {
			context.modules.globalMap.openCell(this.commandTime, cellId, spendReal);
			context.modules.tutorial.cellOpened(cellId);
		}
		public virtual  void updateMineLevel( string cellId ) {
			context.modules.globalMap.updateMineLevel(cellId);
		}
		public virtual  void updateCellLevel( string cellId ) {
			context.modules.globalMap.updateCellLevel(cellId);
		}
		/// <summary>
		/// Passes a null second argument to setCellBattleReward.
		/// </summary>
		public virtual  void setCellBattleReward( string cellId ) {
			context.modules.battle.setCellBattleReward(cellId, default(string));
		}
		public virtual  void setBattleReportBattleReward( int battleReportId ) {
			context.modules.battle.setBattleReportBattleReward(battleReportId);
		}
		public virtual  void placeHero( int heroId, int x, int y ) {
			context.modules.heroes.placeHero(this.commandTime, heroId, x, y);
		}
		public virtual  void AddTutorialBattleCoins() {
			context.modules.tutorial.AddTutorialBattleCoins();
		}
		public virtual  void AddTutorialOpenCellCoins() {
			context.modules.tutorial.AddTutorialOpenCellCoins();
		}
		/// <summary>
		/// The command name says training ground, but the call is setHeroToSquad with squadId and
		/// heroId in that order.
		/// </summary>
		public virtual  void addHeroToTrainingGround( int squadId, int heroId ) {
			context.modules.heroes.setHeroToSquad(this.commandTime, squadId, heroId);
		}
		public virtual  void moveHeroToStorage( int heroId ) {
			context.modules.heroes.moveHeroToStorage(this.commandTime, heroId);
		}
		public virtual  void speedUpHeroDeath( int heroId ) {
			context.modules.heroes.speedUpHeroDeath(this.commandTime, heroId);
		}
		public virtual  void tickHeroDeath( int heroId ) {
			context.modules.heroes.tickHeroDeath(this.commandTime, heroId);
		}
		public virtual  void buyChest( string defId ) {
			context.modules.chests.buyChest(defId, this.commandTime);
		}
		public virtual  void buyChestPack( string defId ) {
			context.modules.chests.buyChestPack(defId, this.commandTime);
		}
		/// <summary>
		/// Opening goes through the regular open reason and returns the contents array from the
		/// chests module.
		/// </summary>
		public virtual  Array openChest( string defId ) {
			return context.modules.chests.openChest(defId, global::rambo.ChestOpenReason.Regular);
		}
		public virtual  void claimFreeChest() {
			context.modules.chests.claimFreeChest(this.commandTime);
		}
		/// <summary>
		/// Unique free chests are claimed by id without a time, unlike claimFreeChest.
		/// </summary>
		public virtual  void claimUniqueFreeChest( int id ) {
			context.modules.chests.claimUniqueFreeChest(id);
		}
		public virtual  void clearObstacle( int itemId, bool spendReal ) {
			context.modules.obstacles.clear(itemId, this.commandTime, spendReal);
		}
		public virtual  void collectTribute( string resType ) {
			context.modules.globalMap.collectTribute(resType, this.commandTime);
		}
		public virtual  void collectClanWarReward() {
			context.modules.player.collectClanWarReward();
		}
		/// <summary>
		/// fuseHero always receives false as its second argument; only spendReal comes from the
		/// client.
		/// </summary>
		public virtual  void fuseHero( int heroId, bool spendReal ) {
			context.modules.heroes.fuseHero(heroId, false, spendReal);
		}
		/// <summary>
		/// Returns the module's result as is, so execute can hand it back to the caller.
		/// </summary>
		public virtual  object boostHero( int heroId, object consumables, Array heroes, bool spendReal ) {
			return context.modules.heroes.boostHero(heroId, consumables, heroes, this.commandTime, spendReal);
		}
		public virtual  void sellBoostConsumables( string boostConsumableId, int value ) {
			context.modules.heroes.sellHeroBoostConsumable(boostConsumableId, value);
		}
		/// <summary>
		/// free is boxed to object before it is passed.
		/// </summary>
		public virtual  void activateBuff( string buffId, bool free ) {
			context.modules.buffs.activateBuff(buffId, this.commandTime, ((object) (free) ));
		}
		public virtual  void deactivateBuff( string buffId ) {
			context.modules.buffs.deactivateBuff(buffId);
		}
		public virtual  void tryStartTutorialShieldOff() {
			context.modules.tutorial.shieldOff();
		}
		public virtual  void markReportsAsViewed( Array types ) {
			context.modules.battleReports.markReportsAsViewed(types);
		}
		public virtual  void removeBattleReports( Array types ) {
			context.modules.battleReports.removeReports(types);
		}
		/// <summary>
		/// The command name differs from the call: it spawns a base through spawnBase.
		/// </summary>
		public virtual  void spawnEnemy() {
			context.modules.globalMap.spawnBase(this.commandTime);
		}
		public virtual  void updateMissions() {
			context.modules.missions.updateMissions(this.commandTime);
		}
		public virtual  void startMissionStageQuest( string missionType, string reputation ) {
			context.modules.missions.startStageQuest(missionType, reputation, this.commandTime);
		}
		/// <summary>
		/// Sets seen to true on every current mission that does not have it yet; missions already
		/// seen are not written again. Nothing happens when self/missions/currentMissions is
		/// absent.
		/// </summary>
		public virtual  void markMissionAsSeen() {
			Commands self = this;
			object missions = context.storage._get(new Array(new object[]{((string) ("self") ), ((string) ("missions") ), ((string) ("currentMissions") )}));
			if (( missions != null )) {
				int index = 0;
				Array missionTypes = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(missions);
				while (( index < missionTypes.length )) {
					string missionType = global::haxe.lang.Runtime.toString(missionTypes.__get(index));
					 ++index;
					// A missing seen field reads as false, so such missions are marked too.
					if ((! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(missions, missionType), ((string) ("seen") ), 1280345467, true))) )) {
						self.context.storage._set(new Array(new object[]{((string) ("self") ), ((string) ("missions") ), ((string) ("currentMissions") ), missionType, ((string) ("seen") )}), ((object) (true) ));
					}
				}
			}
		}
		public virtual  void finishMissionByTime( string missionType ) {
			context.modules.missions.finishMissionByTime(missionType);
		}
		/// <summary>
		/// Returns the missions module result for execute to pass back.
		/// </summary>
		public virtual  object removeFinishedMission( string missionType ) {
			return context.modules.missions.removeFinishedMission(missionType, this.commandTime);
		}
		public virtual  object collectMissionQuestReward( string missionType, bool forceCollect ) {
			return context.modules.missions.collectMissionQuestReward(missionType, this.commandTime, ((object) (forceCollect) ));
		}
		public virtual  void collectHeroTombs() {
			context.modules.map.collectHeroTombs();
		}
		public virtual  void collectAchievementReward( string achievementId ) {
			context.modules.achievements.collectAchievementReward(achievementId, this.commandTime);
		}
		public virtual  void inviteFbFriends( string requestId, Array userIds ) {
			context.modules.invites.inviteFbFriends(requestId, userIds);
		}
		public virtual  void claimRegisterReward( int rewardIdx ) {
			context.modules.invites.claimRegisterReward(rewardIdx);
		}
		public virtual  void claimLevelReward( string userId ) {
			context.modules.invites.claimLevelReward(userId);
		}
		/// <summary>
		/// Removes the whole message, reward included, whether or not the reward was claimed.
		/// </summary>
		public virtual  void deleteInboxMessage( string id ) {
			context.storage._delete(new Array(new object[]{((string) ("self") ), ((string) ("inboxMessages") ), id}));
		}
		/// <summary>
		/// Only sets the viewed flag; the message and its reward stay.
		/// </summary>
		public virtual  void markInboxMessageAsViewed( string id ) {
			context.storage._set(new Array(new object[]{((string) ("self") ), ((string) ("inboxMessages") ), id, ((string) ("viewed") )}), ((object) (true) ));
		}
		/// <summary>
		/// Grants the reward attached to an inbox message and returns one entry per hero granted
		/// and per chest opened, each entry holding a contents list and a label. Throws when the
		/// message does not exist or its time window has passed. Afterwards only the reward field
		/// is deleted, so the message remains and a repeat claim returns an empty array.
		/// </summary>
		public virtual  Array claimInboxMessageRewards( string id ) {
			Commands self = this;
			object message = context.storage._get(new Array(new object[]{((string) ("self") ), ((string) ("inboxMessages") ), id}));
			if (message != null) {
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/Commands.hx:477: characters 27-77)");
			}
			Array result = new Array();
			// The window is time + duration; a claim at exactly that moment still succeeds, and
			// one later throws.
			if (( this.commandTime > ( global::haxe.lang.Runtime.getField_f(message, ((string) ("time") ), 1291635725, true) + global::haxe.lang.Runtime.getField_f(message, ((string) ("duration") ), 344854356, true) ) )) {
				throw HaxeException.wrap("Время этой новости уже прошло. Нельзя забрать награду");
			}
			// A message without a reward returns an empty array and changes nothing.
			if (global::haxe.root.Reflect.hasField(message, ((string) ("reward") ))) {
				object reward = global::haxe.lang.Runtime.getField(message, ((string) ("reward") ), 186260335, true);
				// Resources are added in one call, tagged with the inbox reward reason, and
				// produce no result entry.
				if (global::haxe.root.Reflect.hasField(reward, ((string) ("resources") ))) {
					self.context.modules.player.addResources(global::haxe.lang.Runtime.getField(reward, ((string) ("resources") ), 967890917, true), global::rambo.ResourceChangeReason.InboxReward);
				}
				if (global::haxe.root.Reflect.hasField(reward, ((string) ("heroes") ))) {
					Array heroes = ((Array) (global::haxe.lang.Runtime.getField(reward, ((string) ("heroes") ), 138740456, true)) );
					int heroIndex = 0;
					while (( heroIndex < heroes.length )) {
						object hero = heroes.__get(heroIndex);
						 ++heroIndex;
						object res = default(object);
						object hero1 = null;
						// boost is optional; when the hero entry has none, null is passed to
						// addHero.
						int heroId = self.context.modules.heroes.addHero(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, ((string) ("defId") ), 1461859584, true)), ( global::haxe.root.Reflect.hasField(hero, ((string) ("boost") )) ? global::haxe.lang.Runtime.getField(hero, ((string) ("boost") ), 922232611, true) : null ));
						// Each hero produces its own entry: a one-element list holding an object
						// with the new hero's id, labelled "goldChest" so it has the same shape as
						// a chest opening.
						hero1 = new DynamicObject(new int[]{}, new object[]{}, new int[]{1158363130}, new double[]{((double) (heroId) )});
						Array rewardHeroes = new Array(new object[]{hero1});
						res = new DynamicObject(new int[]{142895325, 1169598145}, new object[]{rewardHeroes, ((string) ("goldChest") )}, new int[]{}, new double[]{});
						result.push(res);
					}
				}
				if (global::haxe.root.Reflect.hasField(reward, ((string) ("chests") ))) {
					object chests = global::haxe.lang.Runtime.getField(reward, ((string) ("chests") ), 974865042, true);
					int chestIndex = 0;
					Array chestIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(chests);
					while (( chestIndex < chestIds.length )) {
						string chestId = global::haxe.lang.Runtime.toString(chestIds.__get(chestIndex));
						 ++chestIndex;
						int count = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(chests, chestId));
						// Chests are first added to the inventory and then opened one by one, so
						// count chests of one id give count separate result entries.
						self.context.modules.chests.addChests(chestId, count, global::rambo.ChestAddReason.InboxReward);
						int openedCount = 0;
						while (( openedCount < count )) {
							 ++openedCount;
							object res1 = default(object);
							Array chestContent = self.context.modules.chests.openChest(chestId, global::rambo.ChestOpenReason.Regular);
							// Each opening is recorded with its contents and the chest id as
							// label.
							res1 = new DynamicObject(new int[]{142895325, 1169598145}, new object[]{chestContent, ((string) (chestId) )}, new int[]{}, new double[]{});
							result.push(res1);
						}
					}
				}
				// Deleting only the reward makes the claim one-time while keeping the message
				// itself.
				self.context.storage._delete(new Array(new object[]{((string) ("self") ), ((string) ("inboxMessages") ), id, ((string) ("reward") )}));
			}
			return result;
		}
		public virtual  void clearCurrentAdviceId() {
			context.storage._delete(new Array(new object[]{((string) ("self") ), ((string) ("currentAdvice") )}));
		}
		public virtual  void setCurrentAdviceId( int adviceId, string data ) {
			// The advice object starts with a single numeric field holding adviceId; data is added
			// only when provided.
			object adviceObject = new DynamicObject(new int[]{}, new object[]{}, new int[]{23515}, new double[]{((double) (adviceId) )});
			// A null data leaves the field absent rather than storing null; an empty string is
			// still stored.
			if ((! (string.Equals(data, default(string))) )) {
				haxe.lang.Runtime.setField(adviceObject, ((string) ("data") ), 1113806378, ((object) (data) ));
			}
			// Replaces any previous current advice as a whole.
			context.storage._set(new Array(new object[]{((string) ("self") ), ((string) ("currentAdvice") )}), ((object) (adviceObject) ));
		}
		public virtual  void setMellanoId( string id ) {
			// Stores the given id under self/mellanoDistinctId, overwriting any earlier value.
			context.storage._set(new Array(new object[]{((string) ("self") ), ((string) ("mellanoDistinctId") )}), ((object) (id) ));
		}
		public virtual  void clearLastPackBought( string productValueId ) {
			context.modules.offers.clearLastPackBought(productValueId);
		}
		/// <summary>
		/// Grants commonVariables/facebookReward once per player. The received flag is set before
		/// the reward is applied, and it is also set when applyReward is false, so a call without
		/// the reward closes the grant for good.
		/// </summary>
		public virtual  void applyFacebookReward( bool applyReward ) {
			object receivedReward = context.storage._get(new Array(new object[]{((string) ("self") ), ((string) ("facebookRewardReceived") )}));
			// A stored flag that is present and true ends the call; a missing or false flag lets
			// it continue.
			if (( ( receivedReward != null ) && global::haxe.lang.Runtime.toBool(receivedReward) )) {
				return;
			}
			context.storage._set(new Array(new object[]{((string) ("self") ), ((string) ("facebookRewardReceived") )}), ((object) (true) ));
			if (applyReward) {
				object defReward = context.defs._get(new Array(new object[]{((string) ("commonVariables") ), ((string) ("facebookReward") )}));
				// Only the resources part of the defined reward is applied here.
				if (global::haxe.root.Reflect.hasField(defReward, ((string) ("resources") ))) {
					context.modules.player.addResources(global::haxe.lang.Runtime.getField(defReward, ((string) ("resources") ), 967890917, true), global::rambo.ResourceChangeReason.FacebookReward);
				}
			}
		}
		public virtual  void startWatchVideo( string adContentOption ) {
			context.modules.videoOffers.startWatchAd(this.commandTime, adContentOption);
		}
		/// <summary>
		/// Passes the client's args object through untouched.
		/// </summary>
		public virtual  void receiveAdReward( string adContentOption, object args ) {
			context.modules.videoOffers.rewardAdReward(this.commandTime, adContentOption, args);
		}
		/// <summary>
		/// The ad content id comes first here and the time last, the reverse of the other video
		/// commands.
		/// </summary>
		public virtual  void receiveVideoOfferReward( string adContentId ) {
			context.modules.videoOffers.receiveSurpriseReward(adContentId, this.commandTime);
		}
		public virtual  void tickTournamentEnd() {
			context.modules.tournament.tickTournamentEnd(this.commandTime);
		}
		/// <summary>
		/// Returns the tournament module's result for execute to pass back.
		/// </summary>
		public virtual  object receiveTournamentReward() {
			return context.modules.tournament.receiveTournamentReward(this.commandTime);
		}
		public virtual  void preprocessPrizePack( string name ) {
			context.modules.prizes.preprocessPrizePack(name);
		}
		/// <summary>
		/// The contracts module addresses slots by string, so every slot command converts its
		/// integer id with Std.string, for example 3 becomes "3".
		/// </summary>
		public virtual  void updateContracts() {
			context.modules.contracts.updateContracts(this.commandTime);
		}
		public virtual  void updateContract( int contractSlotId, bool needAvailableToAddCheck, bool speedUp ) {
			context.modules.contracts.updateContract(global::haxe.root.Std.@string(((object) (contractSlotId) )), needAvailableToAddCheck, speedUp, this.commandTime);
		}
		public virtual  void startContract( int contractSlotId, bool spendReal ) {
			context.modules.contracts.startContract(global::haxe.root.Std.@string(((object) (contractSlotId) )), spendReal, this.commandTime);
		}
		public virtual  void finishContract( int contractSlotId, bool speedUp ) {
			context.modules.contracts.finishContract(global::haxe.root.Std.@string(((object) (contractSlotId) )), speedUp, this.commandTime);
		}
		public virtual  void resetCompletedContractsCount() {
			context.modules.contracts.resetCompletedContractsCount(this.commandTime);
		}
		public virtual  object collectContractReward( int contractSlotId ) {
			return context.modules.contracts.collectContractReward(global::haxe.root.Std.@string(((object) (contractSlotId) )), this.commandTime);
		}
		/// <summary>
		/// Collects overhead resources at commandTime with no slot argument.
		/// </summary>
		public virtual  void collectAirportOverheadResources() {
			context.modules.contracts.collectOverheadResources(this.commandTime);
		}
		public virtual  void replaceContract( int contractSlotId ) {
			context.modules.contracts.replaceContract(global::haxe.root.Std.@string(((object) (contractSlotId) )), this.commandTime);
		}
		/// <summary>
		/// force is passed through; refreshItems decides whether a refresh happens before its
		/// normal time.
		/// </summary>
		public virtual  void refreshBlackMarket( bool force ) {
			context.modules.blackMarket.refreshItems(this.commandTime, force);
		}
		public virtual  void buyBlackMarketItem( string id, int count, bool spendReal ) {
			context.modules.blackMarket.buyItem(this.commandTime, id, count, spendReal);
		}
		/// <summary>
		/// Client arguments go straight to createClan, with commandTime placed first.
		/// </summary>
		public virtual  void createClan( string name, string desc, bool open, int minLevel, int minRating, int logo, bool spendReal ) {
			context.modules.clan.createClan(this.commandTime, name, desc, open, minLevel, minRating, logo, spendReal);
		}
		public virtual  void tryResetClanDonateResourcesLimit() {
			context.modules.player.tryResetClanDonateResourcesLimit(this.commandTime);
		}
		/// <summary>
		/// Calls the reset without a time, unlike the try variant, which passes commandTime.
		/// </summary>
		public virtual  void resetClanDonateResourcesLimitForReal() {
			context.modules.player.resetClanDonateResourcesLimitForReal();
		}
		public virtual  void setClanWarHero( int attackId, int squadId, int heroId ) {
			context.modules.clan.setClanWarHero(attackId, squadId, heroId);
		}
		public virtual  void setClanWarUnits( int attackId, int squadId, string unitId, bool spendReal ) {
			context.modules.clan.setClanWarUnits(attackId, squadId, unitId, spendReal);
		}
		/// <summary>
		/// Maps a command name to its method, converting each positional argument with the Runtime
		/// helpers. A new command needs both a method and a case here. Only the cases that return a
		/// method's value give a result; all the others return null. Names are matched exactly and
		/// are case-sensitive.
		/// </summary>
		public virtual  object _execute( string name, Array args ) {
			switch (name) {
			case "AddTutorialBattleCoins":{
				this.AddTutorialBattleCoins();
				return null;
			}
			case "AddTutorialOpenCellCoins":{
				this.AddTutorialOpenCellCoins();
				return null;
			}
			case "abortActionUpgrade":{
				this.abortActionUpgrade(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "abortMapItemBuilding":{
				this.abortMapItemBuilding(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "abortMapItemUpgrade":{
				this.abortMapItemUpgrade(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "abortMineUpgrade":{
				this.abortMineUpgrade(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "abortTraining":{
				this.abortTraining(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "abortUnitUpgrade":{
				this.abortUnitUpgrade(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "activateBuff":{
				// Arguments are read by position: index 0 is the buff id as a string, index 1 the
				// free flag.
				this.activateBuff(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)));
				return null;
			}
			case "addHeroToTrainingGround":{
				this.addHeroToTrainingGround(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toInt(args.__get(1)));
				return null;
			}
			case "applyFacebookReward":{
				this.applyFacebookReward(global::haxe.lang.Runtime.toBool(args.__get(0)));
				return null;
			}
			case "applyMineCapture":{
				this.applyMineCapture();
				return null;
			}
			case "battleEnd":{
				// The actions array is cast directly, and duration is converted to int.
				return this.battleEnd(((Array) (args.__get(0)) ), global::haxe.lang.Runtime.toInt(args.__get(1)));
			}
			case "battleRetreat":{
				this.battleRetreat();
				return null;
			}
			case "boostHero":{
				// The consumables argument is passed as a raw object, and the hero list is cast to
				// Array.
				return this.boostHero(global::haxe.lang.Runtime.toInt(args.__get(0)), args.__get(1), ((Array) (args.__get(2)) ), global::haxe.lang.Runtime.toBool(args.__get(3)));
			}
			case "buyBlackMarketItem":{
				this.buyBlackMarketItem(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toInt(args.__get(1)), global::haxe.lang.Runtime.toBool(args.__get(2)));
				return null;
			}
			case "buyChest":{
				this.buyChest(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "buyChestPack":{
				this.buyChestPack(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "buyMapItem":{
				// Order is defId, x, y, spendReal, the same as the method's parameters.
				this.buyMapItem(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toInt(args.__get(1)), global::haxe.lang.Runtime.toInt(args.__get(2)), global::haxe.lang.Runtime.toBool(args.__get(3)));
				return null;
			}
			case "buyMapItemInSlot":{
				this.buyMapItemInSlot(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toString(args.__get(1)), global::haxe.lang.Runtime.toBool(args.__get(2)));
				return null;
			}
			case "changeEnemy":{
				this.changeEnemy(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "claimFreeChest":{
				this.claimFreeChest();
				return null;
			}
			case "claimInboxMessageRewards":{
				return this.claimInboxMessageRewards(global::haxe.lang.Runtime.toString(args.__get(0)));
			}
			case "claimLevelReward":{
				this.claimLevelReward(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "claimRegisterReward":{
				this.claimRegisterReward(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "claimUniqueFreeChest":{
				this.claimUniqueFreeChest(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "clearCurrentAdviceId":{
				this.clearCurrentAdviceId();
				return null;
			}
			case "clearLastPackBought":{
				this.clearLastPackBought(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "clearMapItemDamage":{
				this.clearMapItemDamage(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "clearObstacle":{
				this.clearObstacle(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)));
				return null;
			}
			case "collectAchievementReward":{
				this.collectAchievementReward(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "collectAirportOverheadResources":{
				this.collectAirportOverheadResources();
				return null;
			}
			case "collectClanWarReward":{
				this.collectClanWarReward();
				return null;
			}
			case "collectContractReward":{
				return this.collectContractReward(global::haxe.lang.Runtime.toInt(args.__get(0)));
			}
			case "collectHeroTombs":{
				this.collectHeroTombs();
				return null;
			}
			case "collectMissionQuestReward":{
				return this.collectMissionQuestReward(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)));
			}
			case "collectResource":{
				this.collectResource(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "collectTribute":{
				this.collectTribute(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "createClan":{
				// Seven positional arguments: name, description, open flag, minimum level, minimum
				// rating, logo, spendReal.
				this.createClan(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toString(args.__get(1)), global::haxe.lang.Runtime.toBool(args.__get(2)), global::haxe.lang.Runtime.toInt(args.__get(3)), global::haxe.lang.Runtime.toInt(args.__get(4)), global::haxe.lang.Runtime.toInt(args.__get(5)), global::haxe.lang.Runtime.toBool(args.__get(6)));
				return null;
			}
			case "deactivateBuff":{
				this.deactivateBuff(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "deleteInboxMessage":{
				this.deleteInboxMessage(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "finishActionUpgrade":{
				this.finishActionUpgrade(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "finishContract":{
				this.finishContract(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)));
				return null;
			}
			case "finishMapItemBuilding":{
				this.finishMapItemBuilding(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "finishMapItemUpgrade":{
				this.finishMapItemUpgrade(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "finishMineUpgrade":{
				this.finishMineUpgrade(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "finishMissionByTime":{
				this.finishMissionByTime(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "finishUnitUpgrade":{
				this.finishUnitUpgrade(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "fuseHero":{
				this.fuseHero(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)));
				return null;
			}
			case "inviteFbFriends":{
				this.inviteFbFriends(global::haxe.lang.Runtime.toString(args.__get(0)), ((Array) (args.__get(1)) ));
				return null;
			}
			case "markInboxMessageAsViewed":{
				this.markInboxMessageAsViewed(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "markMissionAsSeen":{
				this.markMissionAsSeen();
				return null;
			}
			case "markReportsAsViewed":{
				// Report types are cast straight to Array with no element conversion.
				this.markReportsAsViewed(((global::haxe.root.Array) (args.__get(0)) ));
				return null;
			}
			case "moveHeroToStorage":{
				this.moveHeroToStorage(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "moveMapItem":{
				this.moveMapItem(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toInt(args.__get(1)), global::haxe.lang.Runtime.toInt(args.__get(2)));
				return null;
			}
			case "openChest":{
				return this.openChest(global::haxe.lang.Runtime.toString(args.__get(0)));
			}
			case "openGlobalMapCell":{
				this.openGlobalMapCell(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)));
				return null;
			}
			case "placeHero":{
				this.placeHero(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toInt(args.__get(1)), global::haxe.lang.Runtime.toInt(args.__get(2)));
				return null;
			}
			case "preprocessPrizePack":{
				this.preprocessPrizePack(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "receiveAdReward":{
				// The second argument passes through unconverted as an object.
				this.receiveAdReward(global::haxe.lang.Runtime.toString(args.__get(0)), args.__get(1));
				return null;
			}
			case "receiveTournamentReward":{
				return this.receiveTournamentReward();
			}
			case "receiveVideoOfferReward":{
				this.receiveVideoOfferReward(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "recruitUnits":{
				this.recruitUnits(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toString(args.__get(1)), global::haxe.lang.Runtime.toBool(args.__get(2)), global::haxe.lang.Runtime.toBool(args.__get(3)));
				return null;
			}
			case "recruitUnitsToAllSquads":{
				this.recruitUnitsToAllSquads(global::haxe.lang.Runtime.toBool(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)));
				return null;
			}
			case "refreshBlackMarket":{
				this.refreshBlackMarket(global::haxe.lang.Runtime.toBool(args.__get(0)));
				return null;
			}
			case "removeBattleReports":{
				this.removeBattleReports(((global::haxe.root.Array) (args.__get(0)) ));
				return null;
			}
			case "removeFinishedMission":{
				return this.removeFinishedMission(global::haxe.lang.Runtime.toString(args.__get(0)));
			}
			case "replaceContract":{
				this.replaceContract(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "resetClanDonateResourcesLimitForReal":{
				this.resetClanDonateResourcesLimitForReal();
				return null;
			}
			case "resetCompletedContractsCount":{
				this.resetCompletedContractsCount();
				return null;
			}
			case "sellBoostConsumables":{
				this.sellBoostConsumables(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toInt(args.__get(1)));
				return null;
			}
			case "sellMapItem":{
				this.sellMapItem(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "sessionStart":{
				// Session start can also arrive as an ordinary command; the timezone offset is the
				// only argument.
				this.sessionStart(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "setBattleReportBattleReward":{
				this.setBattleReportBattleReward(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "setCellBattleReward":{
				this.setCellBattleReward(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "setClanWarHero":{
				this.setClanWarHero(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toInt(args.__get(1)), global::haxe.lang.Runtime.toInt(args.__get(2)));
				return null;
			}
			case "setClanWarUnits":{
				this.setClanWarUnits(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toInt(args.__get(1)), global::haxe.lang.Runtime.toString(args.__get(2)), global::haxe.lang.Runtime.toBool(args.__get(3)));
				return null;
			}
			case "setCurrentAdviceId":{
				// A null second argument reaches setCurrentAdviceId as null and so stores no data
				// field.
				this.setCurrentAdviceId(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toString(args.__get(1)));
				return null;
			}
			case "setMellanoId":{
				this.setMellanoId(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "setPlayerName":{
				this.setPlayerName(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)));
				return null;
			}
			case "setRegion":{
				this.setRegion(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "setTrackingId":{
				this.setTrackingId(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toString(args.__get(1)));
				return null;
			}
			case "skipTutorStage":{
				this.skipTutorStage();
				return null;
			}
			case "spawnEnemy":{
				this.spawnEnemy();
				return null;
			}
			case "speedUpActionUpgrade":{
				this.speedUpActionUpgrade(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "speedUpHeroDeath":{
				this.speedUpHeroDeath(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "speedUpMapItemBuilding":{
				this.speedUpMapItemBuilding(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "speedUpMapItemUpgrade":{
				this.speedUpMapItemUpgrade(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "speedUpMineUpgrade":{
				this.speedUpMineUpgrade(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "speedUpTraining":{
				this.speedUpTraining(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "speedUpUnitUpgrade":{
				this.speedUpUnitUpgrade(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "startActionUpgrade":{
				this.startActionUpgrade(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)), global::haxe.lang.Runtime.toBool(args.__get(2)));
				return null;
			}
			case "startBattleReportBattle":{
				this.startBattleReportBattle(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)));
				return null;
			}
			case "startCellBattle":{
				this.startCellBattle(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)));
				return null;
			}
			case "startContract":{
				this.startContract(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)));
				return null;
			}
			case "startMapItemUpgrade":{
				this.startMapItemUpgrade(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)), global::haxe.lang.Runtime.toBool(args.__get(2)));
				return null;
			}
			case "startMineUpgrade":{
				this.startMineUpgrade(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)), global::haxe.lang.Runtime.toBool(args.__get(2)));
				return null;
			}
			case "startMissionStageQuest":{
				this.startMissionStageQuest(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toString(args.__get(1)));
				return null;
			}
			case "startUnitUpgrade":{
				this.startUnitUpgrade(global::haxe.lang.Runtime.toString(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)), global::haxe.lang.Runtime.toBool(args.__get(2)));
				return null;
			}
			case "startWatchVideo":{
				this.startWatchVideo(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "storeServices":{
				this.storeServices();
				return null;
			}
			case "swapMapItems":{
				// Six integers: the first item id and its x and y, then the second item id and its
				// x and y.
				this.swapMapItems(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toInt(args.__get(1)), global::haxe.lang.Runtime.toInt(args.__get(2)), global::haxe.lang.Runtime.toInt(args.__get(3)), global::haxe.lang.Runtime.toInt(args.__get(4)), global::haxe.lang.Runtime.toInt(args.__get(5)));
				return null;
			}
			case "tickHeroDeath":{
				this.tickHeroDeath(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "tickTournamentEnd":{
				this.tickTournamentEnd();
				return null;
			}
			case "tryResetClanDonateResourcesLimit":{
				this.tryResetClanDonateResourcesLimit();
				return null;
			}
			case "tryStartTutorialShieldOff":{
				this.tryStartTutorialShieldOff();
				return null;
			}
			case "updateAllSquads":{
				this.updateAllSquads();
				return null;
			}
			case "updateCellLevel":{
				this.updateCellLevel(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "updateContract":{
				this.updateContract(global::haxe.lang.Runtime.toInt(args.__get(0)), global::haxe.lang.Runtime.toBool(args.__get(1)), global::haxe.lang.Runtime.toBool(args.__get(2)));
				return null;
			}
			case "updateContracts":{
				this.updateContracts();
				return null;
			}
			case "updateMineLevel":{
				this.updateMineLevel(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			case "updateMissions":{
				this.updateMissions();
				return null;
			}
			case "updateUnits":{
				this.updateUnits(global::haxe.lang.Runtime.toInt(args.__get(0)));
				return null;
			}
			case "useServiceResult":{
				this.useServiceResult(global::haxe.lang.Runtime.toString(args.__get(0)));
				return null;
			}
			default:
			{
				// Any name without a case throws, naming the command; execute reaches this only
				// when the tutorial returned None.
				throw HaxeException.wrap(global::haxe.lang.Runtime.concat(((string) ("Unknown command ") ), name));
			}
			}
		}
		/// <summary>
		/// Time used by every timed command and by execute's achievement and mission passes.
		/// Nothing in this class assigns it, so it holds whatever its owner last wrote, 0 by
		/// default.
		/// </summary>
		public double commandTime;
	}
}
