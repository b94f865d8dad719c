/*
 * Handles the player's clan actions: creating a clan, applying clan data after a join, clearing
 * expired join cooldowns, computing clan rating and level, and setting up clan-war squads by
 * assigning heroes and recruiting units. State lives in the shared context: player data in
 * context.storage under "self", fixed tables in context.defs, and outgoing work on the storage
 * change list, the server command list and the command event list. The constructor attaches a
 * DockLevelListener to the map storage, and that listener keeps the dock level createClan
 * requires. For war squads, setClanWarHero may place a count-0 unit placeholder,
 * calculateClanWarUnitRecruit prices a fill, and setClanWarUnits pays that price and writes the
 * slot.
 */
using System;

using haxe.root;

namespace rambo.modules {
	public class ClanModule : haxe.lang.HxObject {
		
		/// <summary>
		/// Builds an instance with no context and no map listener. Every method dereferences
		/// context, so an instance built this way needs context set, for example through
		/// __hx_setField, before use.
		/// </summary>
		public ClanModule(haxe.lang.EmptyObject empty) {
		}
		
		
		public ClanModule(Context ctx) {
			rambo.modules.ClanModule.__hx_ctor_rambo_modules_ClanModule(this, ctx);
		}
		
		
		/// <summary>
		/// The context is stored first because the listener is handed context.storage. The listener
		/// then keeps self.levels.dock current as the dock is placed, finished, relevelled or
		/// removed, and that is the value createClan checks.
		/// </summary>
		public static void __hx_ctor_rambo_modules_ClanModule(rambo.modules.ClanModule __hx_this, Context ctx) {
			__hx_this.context = ctx;
			__hx_this.context.mapStorage.addChangeListener(new rambo.modules._ClanModule.DockLevelListener(__hx_this.context.storage));
		}
		
		
		/// <summary>
		/// All state this module reads or changes sits behind this context; the class holds nothing
		/// else.
		/// </summary>
		public Context context;
		
		/// <summary>
		/// Fails unless a dock level is recorded and is not -1, the value the dock listener writes
		/// while the dock is still being built. On success it queues a withdrawClanRequest server
		/// command and builds a clan whose only member is this user as leader, carrying their
		/// current player rating. It then queues a createClan service change for the user holding
		/// the clan and spendReal; nothing is written under self here.
		/// </summary>
		public virtual void createClan(double time, string name, string desc, bool open, int minLevel, int minRating, int logo, bool spendReal) {
			object dock = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "levels", "dock"}));
			// A missing value is mapped to -1, so an absent dock and one still being built are
			// rejected alike.
			if (( ( (( dock != null )) ? (global::haxe.lang.Runtime.toInt(dock)) : (-1) ) == -1 )) {
				throw haxe.lang.HaxeException.wrap("Механика кланов недоступна - не восстановлен причал!");
			}
			
			this.context.serverCommands.changes.push(global::elravan.core.Change.ExecuteServerCommand("withdrawClanRequest", new global::haxe.root.Array(new object[]{})));
			string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
			if (( userId == null )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ClanModule.hx:61: characters 21-60)");
			}
			
			object rating = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "rating"}));
			// Members are keyed by userId. The entry holds the id, the role "leader" and the
			// rating, which is 0 when the player has none and is the field calculateClanRating
			// later sums.
			object members = global::haxe.root._DynamicObject.DynamicObject_Impl_.make(userId, new global::haxe.lang.DynamicObject(new int[]{1106197254, 1269754742}, new object[]{userId, "leader"}, new int[]{998913053}, new double[]{( (( rating != null )) ? (global::haxe.lang.Runtime.toInt(rating)) : (0) )}));
			object clanHeadquartersDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", "clanHeadquarters"}));
			if ((clanHeadquartersDef == null)) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ClanModule.hx:64: characters 30-95)");
			}
			
			object clan = null;
			object squads = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// Starting capacity comes from the first entry of the headquarters levels and is run
			// through CopyObject.copyObjectDynamic before it is placed in the clan.
			object capacity = global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::rambo.CastTools.to_ClanHeadquartersDef(clanHeadquartersDef), "levels", 609205871, true)) ).__get(0), "capacity", 1136329018, true));
			// With the leader as the only member, the weighted sum has one term: their rating
			// times the percent of the bracket that position 0 falls in. For example, 1200 × 1
			// gives 1200.
			int power = this.calculateClanRating(members);
			// The clan starts with exp 0, its rating set to power, empty squads, and the given
			// name, description, open flag, logo, time, minimum level and minimum rating.
			clan = new global::haxe.lang.DynamicObject(new int[]{23515, 404853830, 443559129, 967890917, 1064642652, 1224700491, 1236534218, 1595738364}, new object[]{"m", capacity, members, squads, "playerCarrierAir", name, open, desc}, new int[]{5049501, 60652492, 218907595, 349320015, 998913053, 1203216235, 1378456045, 1632514425, 1771733650, 2096228120}, new double[]{0.0, time, 0.0, minRating, power, logo, 0.0, 0.0, minLevel, 1.0});
			this.context.storage.changes.push(global::elravan.core.Change.CreateService("createClan", "user", userId, new global::haxe.lang.DynamicObject(new int[]{1103259606, 1984962012}, new object[]{clan, spendReal}, new int[]{}, new double[]{})));
		}
		
		
		/// <summary>
		/// Entries in self.clanJoinCooldowns map a key to an expiry time. Each entry whose time is
		/// at or before the given time is deleted, and when no unexpired entry remains the whole
		/// map is deleted too, which also clears an empty map. For example, {a: 100, b: 200} at
		/// time 150 deletes a and keeps the map; at time 250 both entries go and the map goes with
		/// them.
		/// </summary>
		public virtual void clearExpiredClanJoinCooldowns(double time) {
			object expired = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "clanJoinCooldowns"}));
			if ((expired != null)) {
				// Stays true only if every entry checked on this pass had expired.
				bool expired1 = true;
				int expired2 = 0;
				global::haxe.root.Array tmp1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(expired);
				while (( expired2 < tmp1.length )) {
					string key = global::haxe.lang.Runtime.toString(tmp1.__get(expired2));
					expired2++;
					if ((time >= global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.@field(expired, key)))) {
						this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "clanJoinCooldowns", key}));
					}
					else {
						expired1 = false;
					}
					
				}
				
				if (expired1) {
					this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "clanJoinCooldowns"}));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Copies clan-side data into the player's own storage: the perks trees, the id of the
		/// clan's last war (or removal of any stored id when the clan has none) and, when join is
		/// true, the player's role. The ClanCreated client event and the JoinClan command event are
		/// pushed whatever join is. self.userId must be set even when join is false, or the call
		/// throws after the earlier writes.
		/// </summary>
		public virtual void applyClanJoin(object clan, bool join) {
			if (global::haxe.root.Reflect.hasField(clan, "perksTrees")) {
				this.context.modules.clanPerks.addInitialTree(global::haxe.lang.Runtime.getField(clan, "perksTrees", 1478286160, true));
			}
			
			if (global::haxe.root.Reflect.hasField(clan, "lastWarResultInfo")) {
				global::elravan.core.DataStorage __temp_expr23 = this.context.storage;
				object tmp = null;
				if (global::haxe.root.Reflect.hasField(clan, "lastWarResultInfo")) {
					tmp = global::haxe.lang.Runtime.getField(clan, "lastWarResultInfo", 173649661, true);
				}
				else {
					throw haxe.lang.HaxeException.wrap("Field \"lastWarResultInfo\" is missing");
				}
				
				// Only warId is kept from lastWarResultInfo.
				__temp_expr23._set(new global::haxe.root.Array(new object[]{"self", "lastClanWarId"}), ((object) (global::haxe.lang.Runtime.getField_f(tmp, "warId", 1159953187, true)) ));
			}
			else {
				this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "lastClanWarId"}));
			}
			
			string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
			if (( userId == null )) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ClanModule.hx:117: characters 21-60)");
			}
			
			if (join) {
				// A user not listed in the clan's members defaults to "soldier"; a listed user
				// gets their stored role, such as "leader" for the creator set up in createClan.
				string clanRole = "soldier";
				if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(clan, "members", 443559129, true), userId)) {
					clanRole = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(clan, "members", 443559129, true), userId), "role", 1269754742, true));
				}
				
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "clanRole"}), ((object) (clanRole) ));
			}
			
			this.context.storage.changes.push(global::elravan.core.Change.ClientEvent(global::rambo.ClientEvent.ClanCreated(clan, join)));
			this.context.commandEvents.events.push(global::rambo.Event.JoinClan);
		}
		
		
		/// <summary>
		/// Sums member ratings weighted by rank. Ratings are sorted highest first, each position
		/// multiplies its rating by the percent of the clan.powerPlaces bracket it falls in, and
		/// the total is truncated to an int. Once a 0-based position exceeds the current bracket's
		/// maxPlace, the next bracket is used. For example, ratings 100, 500 and 300 with brackets
		/// {maxPlace 1, percent 1} and {maxPlace 9, percent 0.5} give 500 + 300 + 100 × 0.5 = 850.
		/// With no members the result is 0.
		/// </summary>
		public virtual int calculateClanRating(object members) {
			global::haxe.root.Array powers = new global::haxe.root.Array(new object[]{});
			int i = 0;
			global::haxe.root.Array tmp1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(members);
			while (( i < tmp1.length )) {
				string key = global::haxe.lang.Runtime.toString(tmp1.__get(i));
				i++;
				// Each rating is truncated to an int before sorting.
				powers.push(((object) (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.@field(members, key), "rating", 998913053, true)) )) ));
			}
			
			rambo.modules.ClanModule_calculateClanRating_134__Fun comparator;
			// One comparator instance is cached in a static field and reused across calls.
			if (( rambo.modules.ClanModule_calculateClanRating_134__Fun.__hx_current != null )) {
				comparator = rambo.modules.ClanModule_calculateClanRating_134__Fun.__hx_current;
			}
			else {
				comparator = new rambo.modules.ClanModule_calculateClanRating_134__Fun();
				rambo.modules.ClanModule_calculateClanRating_134__Fun.__hx_current = comparator;
			}
			
			powers.sort(comparator);
			global::haxe.root.Array places = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"clan", "powerPlaces"}))) );
			int i1 = 0;
			object currPlace = places.__get(0);
			double res = 0.0;
			int i2 = 0;
			int tmp4 = powers.length;
			while (( i2 < tmp4 )) {
				int tmp5 = i2++;
				// The check runs once per position, so the bracket index moves by at most one per
				// member. The last bracket covers every remaining position.
				if ((( global::haxe.lang.Runtime.compare(((object) (tmp5) ), ((object) (((int) (global::haxe.lang.Runtime.getField_f(currPlace, "maxPlace", 1856718723, true)) )) )) > 0 ) && ( i1 < ( places.length - 1 ) ) )) {
					i1++;
					currPlace = places.__get(i1);
				}
				
				res += ( global::haxe.lang.Runtime.toInt(powers.__get(tmp5)) * global::haxe.lang.Runtime.getField_f(currPlace, "percent", 2027596485, true) );
			}
			
			return ((int) (res) );
		}
		
		
		/// <summary>
		/// Counts the attacks in a war by summing the attacks field over every stage in
		/// clan.war.stages. For example, stages with 2 and 3 attacks give 5, which makes the valid
		/// attack ids 0 to 4.
		/// </summary>
		public virtual int getAttacksCountPerWar() {
			object stages = this.context.defs._get(new global::haxe.root.Array(new object[]{"clan", "war", "stages"}));
			int count = 0;
			int i = 0;
			global::haxe.root.Array tmp1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(stages);
			while (( i < tmp1.length )) {
				string key = global::haxe.lang.Runtime.toString(tmp1.__get(i));
				i++;
				count += ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.@field(stages, key), "attacks", 770462635, true)) );
			}
			
			return count;
		}
		
		
		/// <summary>
		/// Puts a hero into one squad slot of one war attack. A hero sits in only one slot, so any
		/// slot already holding the same hero loses it; if such a slot is marked deployed, the call
		/// throws instead. A slot that has no units yet then gets a placeholder of the cheapest
		/// unit with count 0.
		/// </summary>
		public virtual void setClanWarHero(int attackId, int squadId, int heroId) {
			int count = this.getAttacksCountPerWar();
			// Attack ids are 0-based and must be below getAttacksCountPerWar().
			if ((( attackId < 0 ) || ( attackId >= count ) )) {
				throw haxe.lang.HaxeException.wrap("Неправильный номер атаки");
			}
			
			// The squad must exist among the player's own squads, looked up by its id as a string.
			if ((this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((object) (squadId) ))})) == null)) {
				throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat("Несуществующий отряд ", global::haxe.lang.Runtime.toString(((object) (squadId) ))));
			}
			
			object userClanSquads = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "clanWarSquads"}));
			if ((userClanSquads != null)) {
				int i = 0;
				global::haxe.root.Array fields = global::haxe.root.Reflect.fields(userClanSquads);
				while (( i < fields.length )) {
					string key = global::haxe.lang.Runtime.toString(fields.__get(i));
					i++;
					object squads = global::haxe.root.Reflect.@field(userClanSquads, key);
					int i1 = 0;
					global::haxe.root.Array fields1 = global::haxe.root.Reflect.fields(squads);
					while (( i1 < fields1.length )) {
						string squadKey = global::haxe.lang.Runtime.toString(fields1.__get(i1));
						i1++;
						object squadElem = global::haxe.root.Reflect.@field(squads, squadKey);
						if (global::haxe.root.Reflect.hasField(squadElem, "heroId")) {
							if (( global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(squadElem, "heroId", 138734197, true)) == heroId )) {
								object obj = global::haxe.root.Reflect.@field(squads, squadKey);
								// A deployed slot cannot give up its hero; the error names the
								// hero, the squad and the attack.
								if (( global::haxe.root.Reflect.hasField(obj, "deployed") && global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(obj, "deployed", 10901062, true)) )) {
									throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Герой ", global::haxe.lang.Runtime.toString(((object) (heroId) ))), " уже был использован в отряде "), squadKey), " для атаки "), key));
								}
								
								// Only heroId is removed; the units in that slot stay.
								this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "clanWarSquads", key, squadKey, "heroId"}));
							}
							
						}
						
					}
					
				}
				
			}
			
			// Any previous hero in this slot is overwritten.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "clanWarSquads", global::haxe.root.Std.@string(((object) (attackId) )), global::haxe.root.Std.@string(((object) (squadId) )), "heroId"}), ((object) (heroId) ));
			if ((this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "clanWarSquads", global::haxe.root.Std.@string(((object) (attackId) )), global::haxe.root.Std.@string(((object) (squadId) )), "units"})) == null)) {
				object units = this.context.defs._get(new global::haxe.root.Array(new object[]{"units"}));
				object minSpace = null;
				string best = null;
				int i2 = 0;
				global::haxe.root.Array fields2 = global::haxe.root.Reflect.fields(units);
				while (( i2 < fields2.length )) {
					string key1 = global::haxe.lang.Runtime.toString(fields2.__get(i2));
					i2++;
					int requiredSpace = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.@field(units, key1), "requiredSpace", 975901415, true)) );
					// Strict less-than keeps the first unit met among equal requiredSpace values.
					// For example, requiredSpace 5, 2, 2 in field order picks the first 2.
					if ((( minSpace == null ) || ( global::haxe.lang.Runtime.compare(((object) (requiredSpace) ), minSpace) < 0 ) )) {
						minSpace = requiredSpace;
						best = key1;
					}
					
				}
				
				// Count 0 marks a placeholder, which calculateClanWarUnitRecruit treats as not yet
				// filled.
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "clanWarSquads", global::haxe.root.Std.@string(((object) (attackId) )), global::haxe.root.Std.@string(((object) (squadId) )), "units"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{best}, new int[]{1248019663}, new double[]{0.0})) ));
			}
			
		}
		
		
		/// <summary>
		/// Prices filling a war slot with a unit and writes nothing. The count is the capacity the
		/// units module gives for the squad's training ground level, and the cost is the unit's
		/// buyCost at its researched level scaled by that count. If the slot already holds the same
		/// unit with a nonzero count, it returns an empty cost with count 0 instead. If the slot
		/// holds a different unit, or the same unit with count 0, a refund of that unit's buyCost
		/// times its stored count is attached, so a count-0 placeholder refunds buyCost × 0.
		/// </summary>
		public virtual object calculateClanWarUnitRecruit(int attackId, int squadId, string unitId) {
			// The squad's trainingGroundLevel must be set; a missing value throws.
			object squad = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((object) (squadId) )), "trainingGroundLevel"}));
			int trainingGroundLevel = 0;
			if (( squad != null )) {
				trainingGroundLevel = global::haxe.lang.Runtime.toInt(squad);
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ClanModule.hx:211: characters 26-94)");
			}
			
			object unitDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"units", unitId}));
			if ((unitDef == null)) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ClanModule.hx:212: characters 22-60)");
			}
			
			int capacity = this.context.modules.units.calculateUnitCapacity(trainingGroundLevel, unitDef);
			object current = null;
			object refund = null;
			object userSquad = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "clanWarSquads", global::haxe.root.Std.@string(((object) (attackId) )), global::haxe.root.Std.@string(((object) (squadId) )), "units"}));
			if ((userSquad != null)) {
				if (( string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(userSquad, "defId", 1461859584, true)), unitId) && ( ((int) (global::haxe.lang.Runtime.getField_f(userSquad, "count", 1248019663, true)) ) != 0 ) )) {
					object obj = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					current = new global::haxe.lang.DynamicObject(new int[]{1103412813}, new object[]{obj}, new int[]{1248019663}, new double[]{0.0});
				}
				else {
					object unitDef1 = this.context.defs._get(new global::haxe.root.Array(new object[]{"units", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(userSquad, "defId", 1461859584, true))}));
					if ((unitDef1 == null)) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ClanModule.hx:223: characters 33-83)");
					}
					
					// The refund is priced at the old unit's current research level.
					refund = global::rambo.ResourceTools.mul(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef1, "levels", 609205871, true)) ).__get(this.context.modules.research.getUnitLevel(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(userSquad, "defId", 1461859584, true)))), "buyCost", 185780403, true), ((int) (global::haxe.lang.Runtime.getField_f(userSquad, "count", 1248019663, true)) ));
				}
				
			}
			
			if ((current != null)) {
				return current;
			}
			
			object res = global::rambo.ResourceTools.mul(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true)) ).__get(this.context.modules.research.getUnitLevel(unitId)), "buyCost", 185780403, true), capacity);
			object squadRes = new global::haxe.lang.DynamicObject(new int[]{1103412813}, new object[]{res}, new int[]{1248019663}, new double[]{capacity});
			if ((refund != null)) {
				global::haxe.lang.Runtime.setField(squadRes, "refund", 2146215032, refund);
			}
			
			return squadRes;
		}
		
		
		/// <summary>
		/// Recruits a unit into a war slot and settles payment with the reason ClanSquadRecruit.
		/// When the price from calculateClanWarUnitRecruit carries a refund, the cost and the
		/// refund are offset by ResourceTools.sub in opposite directions; the first result is spent
		/// through the player module and the second is added back. Payment is settled before the
		/// slot is written.
		/// </summary>
		public virtual void setClanWarUnits(int attackId, int squadId, string unitId, bool spendReal) {
			int count = this.getAttacksCountPerWar();
			if ((( attackId < 0 ) || ( attackId >= count ) )) {
				throw haxe.lang.HaxeException.wrap("Неправильный номер атаки");
			}
			
			object squadRes = this.calculateClanWarUnitRecruit(attackId, squadId, unitId);
			object cost = global::haxe.lang.Runtime.getField(squadRes, "cost", 1103412813, true);
			object refund = null;
			if (global::haxe.root.Reflect.hasField(squadRes, "refund")) {
				object oldCost = global::haxe.lang.Runtime.getField(squadRes, "refund", 2146215032, true);
				// Both differences come from the same original amounts, because the refund side
				// reads squadRes.cost again rather than the updated cost.
				cost = global::rambo.ResourceTools.sub(cost, oldCost);
				refund = global::rambo.ResourceTools.sub(oldCost, global::haxe.lang.Runtime.getField(squadRes, "cost", 1103412813, true));
			}
			
			this.context.modules.player.spendResources(cost, global::rambo.ResourceChangeReason.ClanSquadRecruit(unitId), ((object) (spendReal) ));
			if ((refund != null)) {
				this.context.modules.player.addResources(refund, global::rambo.ResourceChangeReason.ClanSquadRecruit(unitId));
			}
			
			global::elravan.core.DataStorage __temp_expr25 = this.context.storage;
			string __temp_key28 = global::haxe.root.Std.@string(((object) (attackId) ));
			// An already-filled squad comes back with count 0, so it is left as it is
			// here.
			int count1 = ((int) (global::haxe.lang.Runtime.getField_f(squadRes, "count", 1248019663, true)) );
			object existing = __temp_expr25._get(new global::haxe.root.Array(new object[]{"self", "clanWarSquads", __temp_key28, global::haxe.root.Std.@string(((object) (squadId) )), "units"}));
			if (( ( count1 == 0 ) && ( existing != null ) && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(existing, "defId", 1461859584, true)), unitId) )) {
				return;
			}
			
			// The slot's units entry is replaced by the new unit id and the recruited count,
			// dropping the previous unit.
			object __temp_expr30 = new global::haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{unitId}, new int[]{1248019663}, new double[]{count1});
			__temp_expr25._set(new global::haxe.root.Array(new object[]{"self", "clanWarSquads", __temp_key28, global::haxe.root.Std.@string(((object) (squadId) )), "units"}), __temp_expr30);
		}
		
		
		/// <summary>
		/// Counts how many clanLevels entries, in list order, have an exp threshold at or below
		/// exp, stopping at the first threshold above it, and caps the result at the last index.
		/// For example, thresholds 0, 100, 300 give 2 for exp 150 and also 2 for exp 400 (3
		/// capped); exp below 0 gives 0. An empty list yields -1 from the cap.
		/// </summary>
		public virtual int getLevel(int exp) {
			int level = 0;
			global::haxe.root.Array list = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"clanLevels"}))) );
			int tmp1 = 0;
			while (( tmp1 < list.length )) {
				object l = list.__get(tmp1);
				tmp1++;
				if (( global::haxe.lang.Runtime.compare(((object) (exp) ), ((object) (((int) (global::haxe.lang.Runtime.getField_f(l, "exp", 5049501, true)) )) )) < 0 )) {
					break;
				}
				
				level++;
			}
			
			if ((level >= list.length)) {
				level = ( list.length - 1 );
			}
			
			return level;
		}
		
		
		/// <summary>
		/// For dynamic field writes, the hash for context stores the value and any other hash goes
		/// to the base class.
		/// </summary>
		public override   object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			if ((hash == 427267567)) {
				this.context = ((Context) (value) );
				return value;
			}
			else {
				return base.__hx_setField(@field, hash, value, handleProperties);
			}
		}
		
		
		/// <summary>
		/// For dynamic field reads, method names come back as Closure objects bound to this
		/// instance, context comes back as its value, and unknown hashes fall through to the base
		/// class.
		/// </summary>
		public override   object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			if ((hash == 1379542286)) {
				return new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("getLevel"), 1379542286);
			}
			else {
				if ((hash == 1779418079)) {
					return new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("setClanWarUnits"), 1779418079);
				}
				else {
					if ((hash == 207959758)) {
						return new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("calculateClanWarUnitRecruit"), 207959758);
					}
					else {
						if ((hash == 1548614538)) {
							return new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("setClanWarHero"), 1548614538);
						}
						else {
							if ((hash == 972376773)) {
								return new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("getAttacksCountPerWar"), 972376773);
							}
							else {
								if ((hash == 1186998681)) {
									return new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("calculateClanRating"), 1186998681);
								}
								else {
									if ((hash == 968215150)) {
										return new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("applyClanJoin"), 968215150);
									}
									else {
										if ((hash == 472737456)) {
											return new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("clearExpiredClanJoinCooldowns"), 472737456);
										}
										else {
											if ((hash == 1414539506)) {
												return new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("createClan"), 1414539506);
											}
											else {
												if ((hash == 427267567)) {
													return this.context;
												}
												else {
													return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
												}
												
											}
											
										}
										
									}
									
								}
								
							}
							
						}
						
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// For dynamic calls, arguments are read from dynargs by position and converted to each
		/// method's parameter types; void methods leave the chain and return null.
		/// </summary>
		public override   object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs) {
			if ((hash == 1379542286)) {
				return this.getLevel(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
			}
			else {
				if ((hash == 1779418079)) {
					this.setClanWarUnits(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)), global::haxe.lang.Runtime.toBool(dynargs.__get(3)));
				}
				else {
					if ((hash == 207959758)) {
						return this.calculateClanWarUnitRecruit(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)));
					}
					else {
						if ((hash == 1548614538)) {
							this.setClanWarHero(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), global::haxe.lang.Runtime.toInt(dynargs.__get(2)));
						}
						else {
							if ((hash == 972376773)) {
								return this.getAttacksCountPerWar();
							}
							else {
								if ((hash == 1186998681)) {
									return this.calculateClanRating(dynargs.__get(0));
								}
								else {
									if ((hash == 968215150)) {
										this.applyClanJoin(dynargs.__get(0), global::haxe.lang.Runtime.toBool(dynargs.__get(1)));
									}
									else {
										if ((hash == 472737456)) {
											this.clearExpiredClanJoinCooldowns(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
										}
										else {
											if ((hash == 1414539506)) {
												this.createClan(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)), global::haxe.lang.Runtime.toBool(dynargs.__get(3)), global::haxe.lang.Runtime.toInt(dynargs.__get(4)), global::haxe.lang.Runtime.toInt(dynargs.__get(5)), global::haxe.lang.Runtime.toInt(dynargs.__get(6)), global::haxe.lang.Runtime.toBool(dynargs.__get(7)));
											}
											else {
												return base.__hx_invokeField(@field, hash, dynargs);
											}
											
										}
										
									}
									
								}
								
							}
							
						}
						
					}
					
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Lists this class's own field ahead of the base class fields.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
	
	public class ClanModule_calculateClanRating_134__Fun : haxe.lang.Function {
		
		/// <summary>
		/// A single cached instance, created on first use by calculateClanRating.
		/// </summary>
		public static rambo.modules.ClanModule_calculateClanRating_134__Fun __hx_current;
		
		public   ClanModule_calculateClanRating_134__Fun() : base(2, 1) {
		}
		
		
		/// <summary>
		/// Returns the second argument minus the first, so sorting with it puts larger ratings
		/// first; for example, (300, 500) gives 200, which moves 500 ahead. Each argument is read
		/// from its float slot when its dynamic slot holds the undefined marker.
		/// </summary>
		public override   double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			int a = ( ( (__fn_dyn2 == haxe.lang.Runtime.undefined) ? ((int) (__fn_float2) ) : (global::haxe.lang.Runtime.toInt(__fn_dyn2)) )) ;
			int b = ( ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((int) (__fn_float1) ) : (global::haxe.lang.Runtime.toInt(__fn_dyn1)) )) ;
			return ((double) (( a - b )) );
		}
		
		
	}
	
	
}
