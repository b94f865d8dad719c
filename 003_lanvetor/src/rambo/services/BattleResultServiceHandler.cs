/*
 * Applies a stored battle outcome to the player's state on their own map. storeResult files the
 * raw result under self.services.<id>, and a later useResult with that id unwraps the battleResult
 * payload and passes it to applyResult. applyResult checks map ownership and player level, then
 * charges rating and plundered resources on a loss unless the loss cap is reached. It then records
 * lastBattleResult, updates the defence winrate and cohort, spawns hero tombs on playerBase
 * battles, and appends the report. The loss-cap helpers read the report history and the
 * looseBlockers settings, and every persistent value lives in context.storage.
 */
using System;
using haxe.lang;
using haxe.root;

namespace rambo.services {
	public class BattleResultServiceHandler : global::rambo.RamboServiceHandler {
		
		/// <summary>
		/// Passes no context on; only the Context constructor below hands one to the base
		/// initialiser, and every method here reads this.context.
		/// </summary>
		public BattleResultServiceHandler(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public BattleResultServiceHandler(global::rambo.Context context) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.BattleResultServiceHandler.__hx_ctor_rambo_services_BattleResultServiceHandler(this, context);
		}
		
		
		/// <summary>
		/// Forwards the context to RamboServiceHandler's initialiser; this class adds no fields of
		/// its own.
		/// </summary>
		public static void __hx_ctor_rambo_services_BattleResultServiceHandler(global::rambo.services.BattleResultServiceHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(((global::rambo.RamboServiceHandler) (__hx_this) ), context);
		}
		
		
		/// <summary>
		/// Expects data with battleReport, result, time and buildingDamage fields. The method
		/// returns early, leaving storage and reports untouched, when the player's level is below
		/// spawnSettings.levelToRealSpawn or when a lost playerBase battle goes over the loss cap.
		/// </summary>
		public virtual void applyResult(double time, object data) {
			// Throws before any state changes unless the current map is the player's primary owned
			// map.
			if (( ! (this.context.modules.map.isPrimaryOwnedMap()) )) {
				throw global::haxe.lang.HaxeException.wrap("Нельзя применять сервис BattleResult не на своей карте (TODO?)");
			}
			
			global::rambo.modules.PlayerModule mod = this.context.modules.player;
			// Missing experience counts as 0, so the level is whatever getLevel returns for 0.
			object tmp = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "exp"}));
			// Players below levelToRealSpawn get no rating change, no report and no event; the
			// whole result is dropped.
			if ((mod.getLevel(( ( tmp != default(object) ) ? global::haxe.lang.Runtime.toInt(tmp) : 0 )) < global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"spawnSettings", "levelToRealSpawn"}))))) {
				return ;
			}
			
			// The report goes through copyObjectDynamic; lostResources, lostRating and shieldSave
			// are set on this object, and addReport stores this object.
			object battleReport = global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(data, "battleReport", 2064199692, true));
			// Loss branch: the rating and resource penalty depends on the target type.
			if (( ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(data, "result", 142895325, true))) )) {
				int lostRating = 0;
				object lostResources = default(object);
				switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(battleReport, "targetType", 658083499, true)))
				{
					case "mine":
					{
						// A lost mine costs one rating point and no resources.
						lostRating = -1;
						lostResources = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
						break;
					}
					
					
					case "playerBase":
					{
						// When this loss would exceed the cap for the player's level, everything
						// is skipped: no penalty, no lastBattleResult, no tombs and no report.
						if (this.isPlayerHadEnough(global::haxe.lang.Runtime.getField_f(data, "time", 1291635725, true))) {
							global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "Skip player loosing", ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"applyResult", "rambo.services.BattleResultServiceHandler", "BattleResultServiceHandler.hx"}, new int[]{1981972957}, new double[]{((double) (23) )}));
							return ;
						}
						
						lostRating = -1;
						// Plundering is computed at the battle's own data.time, not at the time
						// argument.
						lostResources = this.context.modules.map.applyPlundering(global::haxe.lang.Runtime.getField_f(data, "time", 1291635725, true));
						// shieldSave is true when a shield buff still has time left at data.time.
						global::haxe.lang.Runtime.setField(battleReport, "shieldSave", (int) (1794300998), ((object) (( this.context.modules.buffs.getFirstActiveBuffOfTypeTimeLeft("shield", global::haxe.lang.Runtime.getField_f(data, "time", 1291635725, true)) > 0.0 )) ));
						break;
					}
					
					
					default:
					{
						// Unknown target types lose nothing, but the report still gets a zero
						// rating and an empty resource object.
						lostRating = 0;
						lostResources = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
						break;
					}
					
				}
				
				
				// Called even with 0, so every loss passes through changeRating once.
				this.context.modules.player.changeRating(lostRating);
				global::haxe.lang.Runtime.setField(battleReport, "lostResources", (int) (1348579681), ((object) (lostResources) ));
				global::haxe.lang.Runtime.setField(battleReport, "lostRating", (int) (261674273), ((object) (lostRating) ));
			}
			
			// Stored for wins and losses alike, replacing the previous lastBattleResult.
			object lastBattleResult = new global::haxe.lang.DynamicObject(new int[]{501518447}, new object[]{global::haxe.lang.Runtime.getField(data, "buildingDamage", 1062403, true)}, new int[]{1291635725}, new double[]{global::haxe.lang.Runtime.getField_f(data, "time", 1291635725, true)});
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "lastBattleResult"}), lastBattleResult);
			// Any target other than mine counts as an enemy base here, including unknown types.
			bool enemyBase = ( ! (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(battleReport, "targetType", 658083499, true)), "mine")) );
			bool enemyHaveLosses = this.enemyHadArmyLosses(battleReport);
			if (enemyBase) {
				// A win in which the enemy lost no squad and no hero is left out of the defence
				// winrate; every loss counts.
				if ((enemyHaveLosses || ( ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(data, "result", 142895325, true))) ))) {
					this.updateDefenceWinrate(global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(data, "result", 142895325, true)));
				}
				
			}
			
			// Tombs use applyResult's time argument, while plundering and shields above use
			// data.time.
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(battleReport, "targetType", 658083499, true)), "playerBase")) {
				this.updateHeroTombs(battleReport, time);
			}
			
			// Appended last, so the loss-count scan in isPlayerHadEnough ran without this report.
			this.context.modules.battleReports.addReport(battleReport);
			// DefendBase is pushed only when result is true.
			if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(data, "result", 142895325, true))) {
				this.context.commandEvents.events.push(global::rambo.Event.DefendBase);
			}
			
		}
		
		
		/// <summary>
		/// Keeps a rolling list of defence outcomes under self.defenceResults, with 1 for a win and
		/// 0 for a loss. It then stores in self.defenceCohort the index of the first entry in
		/// matchmakingCohorts.defenceCohorts whose maxWinrate is at least the current winrate.
		/// </summary>
		public virtual void updateDefenceWinrate(bool victory) {
			global::haxe.root.Array<object> defenceResults = default(global::haxe.root.Array<object>);
			if (( ((global::haxe.root.Array<object>) (this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "defenceResults"}))) ) != default(global::haxe.root.Array<object>) )) {
				global::haxe.root.Array<object> storedResults = ((global::haxe.root.Array<object>) (this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "defenceResults"}))) );
				if (storedResults != default(global::haxe.root.Array<object>)) {
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/BattleResultServiceHandler.hx:61: characters 25-72)");
				}
				
				// The new outcome is added to the copyObjectDynamic result, and the list is
				// written back at the end.
				defenceResults = ((global::haxe.root.Array<object>) (global::elravan.core.CopyObject.copyObjectDynamic(storedResults)) );
			}
			else {
				defenceResults = new global::haxe.root.Array<object>(new object[]{});
			}
			
			defenceResults.push(( victory ? (1) : (0) ));
			object matchmakingCohorts = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"matchmakingCohorts"}));
			int defenceCounter = ((int) (global::haxe.lang.Runtime.getField_f(matchmakingCohorts, "defenceCounter", 1234767180, true)) );
			// Drops entries from the front until at most defenceCounter remain. With a
			// defenceCounter of 0 or below the list empties, and the winrate below becomes 0/0,
			// which is NaN.
			while ((defenceResults.length > defenceCounter)) {
				defenceResults.shift();
			}
			
			double wins = ((double) (0) );
			{
				int r = 0;
				int resultCount = defenceResults.length;
				while (( r < resultCount )) {
					wins += global::haxe.lang.Runtime.toInt(defenceResults[r++]);
				}
				
			}
			
			// Example: stored [1,0,1] plus a loss gives [1,0,1,0]; defenceCounter 3 trims this to
			// [0,1,0], so wins is 1 and winrate is about 0.333.
			double winrate = ((double) (wins / ((double) (defenceResults.length) )) );
			int cohort = default(int);
			{
				int c = 0;
				// cohort is set on every pass, so if no maxWinrate reaches the winrate the last
				// index is kept; an empty cohort list leaves it at 0. Example: maxWinrate values
				// 0.25, 0.5 and 1.0 with winrate 0.333 give cohort 1.
				int cohortCount = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(matchmakingCohorts, "defenceCohorts", 1309360622, true)) ).length;
				while (( c < cohortCount )) {
					int index = c++;
					cohort = index;
					if (( global::haxe.lang.Runtime.compare(((object) (winrate) ), ((object) (global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(matchmakingCohorts, "defenceCohorts", 1309360622, true)) )[index], "maxWinrate", 1540338360, true)) )) <= 0 )) {
						break;
					}
					
				}
				
			}
			
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "defenceCohort"}), cohort);
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "defenceResults"}), defenceResults);
		}
		
		
		/// <summary>
		/// Returns true as soon as any squad has squadDead above 0 or carries a hero with a dead
		/// field. Only the presence of dead is tested, not its value. An empty squads list gives
		/// false.
		/// </summary>
		public virtual bool enemyHadArmyLosses(object report) {
			{
				int i = 0;
				global::haxe.root.Array<object> squads = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(report, "squads", 1492251769, true)) );
				while (( i < squads.length )) {
					object squadReport = squads[i];
					i++;
					if ((global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(squadReport, "squadDead", 217403006, true)) )) ), ((object) (0) )) > 0)) {
						return true;
					}
					
					bool heroDead = default(bool);
					if (global::haxe.root.Reflect.hasField(squadReport, "hero")) {
						object hero = default(object);
						if (global::haxe.root.Reflect.hasField(squadReport, "hero")) {
							hero = global::haxe.lang.Runtime.getField(squadReport, "hero", 1158363130, true);
						}
						else {
							throw global::haxe.lang.HaxeException.wrap("Field \"hero\" is missing");
						}
						
						heroDead = global::haxe.root.Reflect.hasField(hero, "dead");
					}
					else {
						heroDead = false;
					}
					
					if (heroDead) {
						return true;
					}
					
				}
				
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Adds one to the existing count to include the loss now being processed. Example: with
		/// maxLoosings 3 and 3 counted losses, the total of 4 exceeds the cap and the loss is
		/// skipped.
		/// </summary>
		public virtual bool isPlayerHadEnough(double time) {
			int maxLooslings = this.getMaxLoosings();
			int currentLooslings = ( this.getLoosingCount(time) + 1 );
			global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Current loosing count = ", global::haxe.lang.Runtime.toString(((object) (currentLooslings) ))), " | Max loosing count = "), global::haxe.lang.Runtime.toString(((object) (maxLooslings) ))), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"isPlayerHadEnough", "rambo.services.BattleResultServiceHandler", "BattleResultServiceHandler.hx"}, new int[]{1981972957}, new double[]{((double) (95) )}));
			return currentLooslings > maxLooslings;
		}
		
		
		/// <summary>
		/// Counts matching reports (type player, targetType playerBase, success true) inside one
		/// window of width 8.64E+07 that newLoosingtime falls into. Reports are scanned in reverse
		/// of the getReports order. A report more than 8.64E+07 past the window start opens a new
		/// window and resets the count, unless a window holding newLoosingtime was already found,
		/// in which case the scan stops. If no such window is found, the result is 0.
		/// </summary>
		public virtual int getLoosingCount(double newLoosingtime) {
			// reverse acts on the copyObjectDynamic result rather than on the list that getReports
			// returned.
			global::haxe.root.Array<object> reports = ((global::haxe.root.Array<object>) (global::elravan.core.CopyObject.copyObjectDynamic(this.context.modules.battleReports.getReports())) );
			reports.reverse();
			// Because the window start begins at 0, the first matching report with a time above
			// 8.64E+07 always opens a window.
			double firstSuccessTime = ((double) (0) );
			int count = 0;
			bool find = false;
			int i = 0;
			while (( i < reports.length )) {
				object report = reports[i];
				i++;
				if ((string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(report, "type", 1292432058, true)), "player") && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(report, "targetType", 658083499, true)), "playerBase") && global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(report, "success", 944645571, true)))) {
					if ((global::haxe.lang.Runtime.getField_f(report, "time", 1291635725, true) - firstSuccessTime > 8.64E+07)) {
						if (find) {
							break;
						}
						
						firstSuccessTime = global::haxe.lang.Runtime.getField_f(report, "time", 1291635725, true);
						count = 0;
					}
					
					count++;
					// Example with a large T: matches at T and T+10 and newLoosingtime T+20. T
					// opens a window with count 1 and sets find; T+10 stays in that window, so the
					// result is 2.
					if (( ( ! (find) ) && (newLoosingtime - firstSuccessTime <= 8.64E+07) )) {
						find = true;
					}
					
				}
				
			}
			
			if ( ! (find) ) {
				count = 0;
			}
			
			return count;
		}
		
		
		/// <summary>
		/// Returns maxLoosings of the first looseBlockers entry whose upperLevel is at least the
		/// player's level; first match wins, so entry order matters. Example: entries {upperLevel
		/// 5, maxLoosings 2} and {upperLevel 20, maxLoosings 4} give 4 at level 7, and level 25
		/// matches none and throws.
		/// </summary>
		public virtual int getMaxLoosings() {
			rambo.modules.PlayerModule mod = this.context.modules.player;
			object tmp = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "exp"}));
			int currentLevel = mod.getLevel(( ( tmp != default(object) ) ? global::haxe.lang.Runtime.toInt(tmp) : 0 ));
			global::haxe.root.Array<object> looseBlockerSettings = ((global::haxe.root.Array<object>) (this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"commonVariables", "looseBlockers"}))) );
			{
				int i = 0;
				while (( i < looseBlockerSettings.length )) {
					object blockerSetting = looseBlockerSettings[i];
					i++;
					if (( global::haxe.lang.Runtime.compare(((object) (currentLevel) ), ((object) (((int) (global::haxe.lang.Runtime.getField_f(blockerSetting, "upperLevel", 871377090, true)) )) )) <= 0 )) {
						return ((int) (global::haxe.lang.Runtime.getField_f(blockerSetting, "maxLoosings", 2101979644, true)) );
					}
					
				}
				
			}
			
			throw global::haxe.lang.HaxeException.wrap("bad commonVariables.looseBlockers settings");
		}
		
		
		/// <summary>
		/// Creates a map tomb for each squad whose hero has a dead field, capping tombs at
		/// commonVariables.maxHeroTombs by deleting existing ones in ascending itemId order.
		/// heroTombsGenerated counts tombs made since the last reset and is zeroed once time
		/// reaches heroTombsGeneratedResetTime.
		/// </summary>
		public virtual void updateHeroTombs(object report, double time) {
			int maxHeroTombs = global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"commonVariables", "maxHeroTombs"})));
			object tmp = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "heroTombsGenerated"}));
			int heroTombsGenerated = ( ( tmp != default(object) ) ? global::haxe.lang.Runtime.toInt(tmp) : 0 );
			object tmp1 = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "heroTombsGeneratedResetTime"}));
			// A missing reset time counts as 0, so the first call always zeroes the counter and
			// stores a reset time.
			if ((time >= ( ( tmp1 != default(object) ) ? global::haxe.lang.Runtime.toDouble(tmp1) : ((double) (0) ) ))) {
				global::elravan.core.DataStorage storage = this.context.storage;
				int tzOffset = 0;
				// tzOffset is read from self.tzOffset through the timeZone module's context
				// storage; a missing value counts as 0.
				object tzOffsetValue = this.context.modules.timeZone.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "tzOffset"}));
				if (tzOffsetValue != default(object)) {
					tzOffset = global::haxe.lang.Runtime.toInt(tzOffsetValue);
				}
				else {
					tzOffset = 0;
				}
				
				// The next reset is the start of the 8.64E+07 window holding time, shifted by
				// tzOffset, plus one window. Example with tzOffset 0 and time 129,600,000: the
				// remainder is 43,200,000, which leaves 86,400,000, and adding 86,400,000 stores
				// 172,800,000.
				storage._set(new global::haxe.root.Array<object>(new object[]{"self", "heroTombsGeneratedResetTime"}), global::System.Math.Floor(time + tzOffset - ( time + tzOffset ) % 8.64E+07 - tzOffset + 0.5) + 8.64E+07);
				heroTombsGenerated = 0;
			}
			
			global::haxe.root.Array<object> heroTombs = new global::haxe.root.Array<object>(new object[]{});
			// Throws when map.items is absent; items for which as_HeroTomb returns null are not
			// collected.
			object itemsCollection = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"map", "items"}));
			if (itemsCollection != default(object)) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/BattleResultServiceHandler.hx:160: characters 23-60)");
			}
			
			{
				int i = 0;
				global::haxe.root.Array<object> keys = global::haxe.root.Reflect.fields(itemsCollection);
				while (( i < keys.length )) {
					string key = global::haxe.lang.Runtime.toString(keys[i]);
					i++;
					object item = global::rambo.CastTools.as_HeroTomb(global::haxe.root.Reflect.@field(itemsCollection, key));
					if (item != null) {
						heroTombs.push(item);
					}
					
				}
				
			}
			
			// One shared comparator instance is kept in __hx_current and created on first use.
			global::rambo.services.BattleResultServiceHandler_updateHeroTombs_169__Fun compareByItemId;
			if (global::rambo.services.BattleResultServiceHandler_updateHeroTombs_169__Fun.__hx_current != null) {
				compareByItemId = global::rambo.services.BattleResultServiceHandler_updateHeroTombs_169__Fun.__hx_current;
			}
			else {
				compareByItemId = new global::rambo.services.BattleResultServiceHandler_updateHeroTombs_169__Fun();
				global::rambo.services.BattleResultServiceHandler_updateHeroTombs_169__Fun.__hx_current = compareByItemId;
			}
			
			// Ascending itemId order makes shift below remove the tomb with the lowest itemId
			// first.
			heroTombs.sort(compareByItemId);
			// The cap check uses the larger of two values: tombs generated since the reset, and
			// tombs now on the map.
			int aliveTombsExists = heroTombsGenerated;
			if ((aliveTombsExists < heroTombs.length)) {
				aliveTombsExists = ((int) (heroTombs.length) );
			}
			
			{
				int i = 0;
				global::haxe.root.Array<object> squads = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(report, "squads", 1492251769, true)) );
				while (( i < squads.length )) {
					object squadReport = squads[i];
					i++;
					if (global::haxe.root.Reflect.hasField(squadReport, "hero")) {
						object hero = global::haxe.lang.Runtime.getField(squadReport, "hero", 1158363130, true);
						if (global::haxe.root.Reflect.hasField(hero, "dead")) {
							object deadHero = global::haxe.lang.Runtime.getField(hero, "dead", 1114001060, true);
							bool shouldSpawn = true;
							// aliveTombsExists is not lowered after a deletion, so once at the cap
							// each further spawn in this call removes one tomb; if none is left,
							// that hero gets no tomb. Example: cap 3, generated 1, two tombs on
							// the map, two dead heroes. The first hero spawns a tomb (count 3);
							// the second deletes the lowest itemId tomb and spawns one;
							// heroTombsGenerated ends at 3.
							if (( aliveTombsExists >= maxHeroTombs )) {
								object oldestTomb = heroTombs.shift();
								if (( oldestTomb == null )) {
									shouldSpawn = false;
								}
								else {
									this.context.mapStorage.deleteItem(((int) (global::haxe.lang.Runtime.getField_f(oldestTomb, "itemId", 151629774, true)) ));
								}
								
							}
							
							if (shouldSpawn) {
								// fusionCounter is read from the hero entry and truncated to int.
								this.context.modules.map.createHeroTomb(time, deadHero, ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) ));
								aliveTombsExists++;
								heroTombsGenerated++;
							}
							
						}
						
					}
					
				}
				
			}
			
			// Written even when no tomb was created, so a reset above is saved as 0.
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "heroTombsGenerated"}), heroTombsGenerated);
		}
		
		
		/// <summary>
		/// Saves the result under self.services.&lt;id&gt; as {id, type, data}. The raw data is
		/// wrapped in a one-field object keyed battleResult, which is the key useResult checks. A
		/// later result with the same id overwrites this one.
		/// </summary>
		public override void storeResult(object result) {
			global::haxe.root.Array<object> storageKeyPush = new global::haxe.root.Array<object>(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
			object storagePush = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true)), new global::haxe.lang.DynamicObject(new int[]{2097765429}, new object[]{global::haxe.lang.Runtime.getField(result, "data", 1113806378, true)}, new int[]{}, new double[]{}), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true))}, new int[]{}, new double[]{});
			this.context.storage._set(storageKeyPush, storagePush);
		}
		
		
		/// <summary>
		/// Loads the entry that storeResult saved for id and throws if it is absent. It then
		/// applies the battleResult payload with the given time. The entry stays in storage.
		/// </summary>
		public override void useResult(string id, double time) {
			object tmp = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "services", id}));
			if (tmp != default(object)) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			object data = tmp;
			object dataValue;
			// Only the first field name of the wrapper is compared with battleResult; any other
			// name throws with the service id in the message.
			if (string.Equals(((string) (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(data, "data", 1113806378, true))[0])) ), "battleResult")) {
				dataValue = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "data", 1113806378, true), "battleResult", 2097765429, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается battleResult"));
			}
			
			this.applyResult(time, dataValue);
		}
		
		
		/// <summary>
		/// Resolves this class's method names to closures bound to this; any other name goes to the
		/// base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1057945732:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "useResult", 1057945732)) );
					}
					
					
					case 433885086:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "storeResult", 433885086)) );
					}
					
					
					case 537584448:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateHeroTombs", 537584448)) );
					}
					
					
					case 82312454:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getMaxLoosings", 82312454)) );
					}
					
					
					case 1125511082:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getLoosingCount", 1125511082)) );
					}
					
					
					case 1334407920:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "isPlayerHadEnough", 1334407920)) );
					}
					
					
					case 1263319889:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "enemyHadArmyLosses", 1263319889)) );
					}
					
					
					case 545050421:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateDefenceWinrate", 545050421)) );
					}
					
					
					case 1149184235:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "applyResult", 1149184235)) );
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Dispatches dynamic calls by the hash argument. storeResult and useResult go through
		/// slowCallField, and the rest are called directly with unboxed arguments. Void methods
		/// break out and return null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array<object> dynargs) {
			switch (hash) {
				case 433885086:
				case 1057945732:
				{
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 537584448:
				{
					this.updateHeroTombs(dynargs[0], global::haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 82312454:
				{
					return this.getMaxLoosings();
				}
				
				
				case 1125511082:
				{
					return this.getLoosingCount(global::haxe.lang.Runtime.toDouble(dynargs[0]));
				}
				
				
				case 1334407920:
				{
					return this.isPlayerHadEnough(global::haxe.lang.Runtime.toDouble(dynargs[0]));
				}
				
				
				case 1263319889:
				{
					return this.enemyHadArmyLosses(dynargs[0]);
				}
				
				
				case 545050421:
				{
					this.updateDefenceWinrate(global::haxe.lang.Runtime.toBool(dynargs[0]));
					break;
				}
				
				
				case 1149184235:
				{
					this.applyResult(global::haxe.lang.Runtime.toDouble(dynargs[0]), ((object) (dynargs[1]) ));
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
