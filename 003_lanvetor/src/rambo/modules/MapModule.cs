/*
 * Game-side map rules for the player's own map: placing, moving, swapping, upgrading and aborting
 * map items, collecting generator output and hero tombs, applying plunder after a lost battle, and
 * growing a mine's defences when its level rises. Every method reads and writes through the shared
 * Context: context.storage holds live player and map data, context.defs holds static definitions,
 * and context.mapStorage does the low-level item bookkeeping. Item creation and upgrades hand this
 * module's spendCost and collectResource, plus the restrictions module's ensureRestrictionsMet, to
 * mapStorage as closures, so mapStorage decides when they run. Placement checks rely on getRect,
 * rectsIntersect and getNearestFreeRect, and upgradeMine relies on AddNewDefense.
 */
using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Stateless apart from the shared context, so any call sees whatever the other modules have
	/// written into storage.
	/// </summary>
	public class MapModule : HxObject
	{
		/// <summary>
		/// Set once by the Context constructor and read by every method; the EmptyObject
		/// constructor leaves it null.
		/// </summary>
		public Context context;

		/// <summary>
		/// Builds an instance without running the setup routine, so context stays null and no
		/// storage listener is registered until something assigns the field.
		/// </summary>
		public MapModule(EmptyObject empty)
		{
		}

		/// <summary>
		/// Normal constructor; all setup is delegated to the static routine below.
		/// </summary>
		public MapModule(Context context)
		{
			__hx_ctor_rambo_modules_MapModule(this, context);
		}

		/// <summary>
		/// Stores the context and registers a new CommandPostLevelListener on mapStorage, so each
		/// constructed module adds one more change listener.
		/// </summary>
		public static void __hx_ctor_rambo_modules_MapModule(MapModule module, Context context)
		{
			module.context = context;
			context.mapStorage.addChangeListener(new _MapModule.CommandPostLevelListener(context));
		}

		/// <summary>
		/// Looks up the item definition, works out the build cost and passes it to
		/// mapStorage.createItem, which receives spendCost and the restrictions check as callbacks
		/// instead of this method charging anything itself.
		/// </summary>
		public virtual void createItem(double time, string defId, int x, int y, bool spendReal, string slotId)
		{
			// A missing definition for defId throws a wrapped error before any cost or item work
			// happens.
			object mapItemDef = context.defs._get(new Array(new object[] { "mapItems", defId }));
			if (mapItemDef == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:28: characters 18-58)");

			object resCost = Runtime.getField(mapItemDef, "buildCost", 1644229787, true);
			int level = 0;
			// Mines are priced per level: the cost comes from levels[level].buildCost, not from
			// the top-level buildCost read just above.
			if (defId == "smallMine" || defId == "bigMine")
			{
				// With no stored level for this mine, level stays 0, so the first entry of the
				// mine's levels array is used.
				object mineLevel = context.storage._get(new Array(new object[] { "self", "mines", defId, "level" }));
				if (mineLevel != null)
					level = Runtime.toInt(mineLevel);
				resCost = Runtime.getField(((Array)Runtime.getField(CastTools.to_MineDef(mapItemDef), "levels", 609205871, true)).__get(level), "buildCost", 1644229787, true);
			}

			// level is passed on so mapStorage can create mines at their stored level; for every
			// other defId it is 0.
			context.mapStorage.createItem(time, defId, x, y, resCost, spendReal, new Closure(this, "spendCost", 1819119819), new Closure(context.modules.restrictions, "ensureRestrictionsMet", 607808855), level, slotId);
		}

		/// <summary>
		/// Reserves the next item id before creating the place, so the id returned to the caller is
		/// the same one mapStorage used.
		/// </summary>
		public virtual int createHeroPlace(double time, int heroId, int x, int y)
		{
			int itemId = context.mapStorage.getNextItemId();
			context.mapStorage.createHeroPlace(time, itemId, heroId, x, y, null);
			return itemId;
		}

		/// <summary>
		/// Puts a hero tomb near the requested coordinates on the player's primary location,
		/// shifting it to the nearest free square of the tomb's size.
		/// </summary>
		public virtual void createHeroTomb(double time, object coords, int fuse)
		{
			object tombDef = context.defs._get(new Array(new object[] { "mapItems", "heroTomb" }));
			if (tombDef == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:48: characters 22-79)");
			int x = (int)Runtime.getField_f(coords, "x", 120, true);
			int y = (int)Runtime.getField_f(coords, "y", 121, true);
			// Tombs are square, so the single size value is used as both width and height in the
			// free-space search.
			int size = (int)Runtime.getField_f(tombDef, "size", 1280549057, true);
			string playerId = Runtime.toString(context.storage._get(new Array(new object[] { "self", "primaryLocation" })));
			if (playerId == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:50: characters 70-118)");

			// coords is replaced by the free rectangle's position; when no free place exists the
			// method returns silently and no tomb is created.
			coords = getNearestFreeRect(x, y, size, playerId);
			if (coords == null)
				return;

			int itemId = context.mapStorage.getNextItemId();
			object item = null;
			// The tomb starts idle with startTime set to the given time and endTime 0.
			object state = new DynamicObject(new int[] { 912399436 }, new object[] { "idle" }, new int[] { 99632527, 790726024 }, new double[] { time, 0d });
			// The stored item carries the idle state, the found coords, defId "heroTomb", the fuse
			// passed in and a level of 0, along with the newly reserved id.
			item = new DynamicObject(new int[] { 67859985, 1216652318, 1461859584 }, new object[] { state, coords, "heroTomb" }, new int[] { 151629774, 1136979873, 1919096196 }, new double[] { itemId, fuse, 0d });
			context.mapStorage.addItem(itemId, item);
		}

		/// <summary>
		/// Collects every hero tomb on the map in one pass: each one pays its fuse's real reward,
		/// is deleted, and raises a CollectHeroTomb event.
		/// </summary>
		public virtual void collectHeroTombs()
		{
			object items = context.storage._get(new Array(new object[] { "map", "items" }));
			if (items == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:72: characters 23-60)");
			// The key list is taken before the loop, so deleting tombs inside the loop does not
			// disturb the iteration.
			Array itemIdKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			for (int i = 0; i < itemIdKeys.length; i++)
			{
				string itemIdKey = Runtime.toString(itemIdKeys.__get(i));
				// Items that are not hero tombs come back null from the cast and are skipped.
				object heroTomb = CastTools.as_HeroTomb(Reflect.field(items, itemIdKey));
				if (heroTomb == null)
					continue;

				int fuse = (int)Runtime.getField_f(heroTomb, "fuse", 1136979873, true);
				// fuse indexes the heroFuses definition array; the reward's "real" amount is what
				// gets added.
				Array availableFuses = (Array)context.defs._get(new Array(new object[] { "heroFuses" }));
				context.modules.player.addOneResource("real", Runtime.toInt(Reflect.field(Runtime.getField(availableFuses.__get(fuse), "tombReward", 499873055, true), "real")), ResourceChangeReason.HeroTombCollect(fuse));
				// Item keys are stored as strings, so the key is parsed back to an int for
				// deletion.
				context.mapStorage.deleteItem(Runtime.toInt(Std.parseInt(itemIdKey)));
				context.commandEvents.events.push(Event.CollectHeroTomb(fuse));
			}
		}

		/// <summary>
		/// Callback used by mapStorage during item creation and upgrades. Instant actions pay
		/// everything in "real": the resource cost converted to real plus the price of skipping the
		/// duration. Non-instant actions pay the resource cost itself.
		/// </summary>
		public virtual void spendCost(object cost, ResourceChangeReason reason, int duration, bool instant, bool spendReal)
		{
			if (instant)
			{
				int realCosts = context.modules.resourceExchange.getResourcesCost(cost);
				// duration is passed as both arguments to exchangeTime; the result is added to the
				// converted resource cost into a single "real" charge.
				int realRepTime = context.modules.resourceExchange.exchangeTime(duration, duration);

				context.modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real", realCosts + realRepTime), reason, null);
			}
			else
			{
				// The third argument is true here, whereas the instant branch passes null.
				context.modules.player.spendResources(cost, reason, true);
			}
		}

		/// <summary>
		/// Thin pass-throughs to mapStorage; they keep the dynamic entry points of this module
		/// matching the storage operations.
		/// </summary>
		public virtual void finishCreateItem(double time, int itemId, bool speedUp)
		{
			context.mapStorage.finishCreateItem(time, itemId, speedUp);
		}

		public virtual void abortCreateItem(double time, int itemId)
		{
			context.mapStorage.abortCreateItem(time, itemId);
		}

		public virtual void deleteItem(int itemId)
		{
			context.mapStorage.deleteItem(itemId);
		}

		/// <summary>
		/// Starts an upgrade through mapStorage, handing over spendCost for payment,
		/// collectResource so a generator's pending output can be handled, and the restrictions
		/// check.
		/// </summary>
		public virtual void setUpgradeState(double time, int itemId, bool instantly, bool spendReal)
		{
			context.mapStorage.setUpgradeState(
				time,
				itemId,
				instantly,
				spendReal,
				new Closure(this, "spendCost", 1819119819),
				new Closure(this, "collectResource", 1722775704),
				new Closure(context.modules.restrictions, "ensureRestrictionsMet", 607808855)
			);
		}

		public virtual void finishUpgrade(double time, int itemId, bool speedUp)
		{
			context.mapStorage.finishUpgrade(time, itemId, speedUp);
		}

		/// <summary>
		/// Cancels an upgrade still in progress: half of the current level's upgrade cost is
		/// refunded and the item goes back to idle from the given time.
		/// </summary>
		public virtual void abortUpgrade(double time, int itemId)
		{
			object item = context.storage._get(new Array(new object[] { "map", "items", Std.@string(itemId) }));
			if (item == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:115: characters 22-67)");
			object state = Runtime.getField(item, "state", 67859985, true);
			// Throws unless the item is in the "upgrade" state.
			if (Runtime.toString(Runtime.getField(state, "stateId", 912399436, true)) != "upgrade")
				throw HaxeException.wrap("not in upgrade state");

			// An upgrade whose endTime has already passed (time >= endTime) is treated as finished
			// and cannot be aborted.
			if (time >= Runtime.getField_f(state, "endTime", 790726024, true))
				throw HaxeException.wrap("can't abort, already upgraded");

			string defId = Runtime.toString(Runtime.getField(item, "defId", 1461859584, true));
			object itemDef = context.defs._get(new Array(new object[] { "mapItems", defId }));
			if (itemDef == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:123: characters 18-66)");
			// The refund uses the upgrade entry of the item's current level, the one that was
			// being paid for.
			object levelDef = ((Array)Runtime.getField(itemDef, "levels", 609205871, true)).__get((int)Runtime.getField_f(item, "level", 1919096196, true));
			object upgradeData = null;
			if (Reflect.hasField(levelDef, "upgrade"))
			{
				upgradeData = Runtime.getField(levelDef, "upgrade", 1664201884, true);
			}
			else
			{
				throw HaxeException.wrap("Field \"upgrade\" is missing");
			}

			// Refund is half of each resource in the cost; e.g. a cost of 400 gold and 100 wood
			// refunds 200 gold and 50 wood.
			context.modules.player.addResources(ResourceTools.mul(Runtime.getField(upgradeData, "cost", 1103412813, true), 0.5), ResourceChangeReason.MapItemUpgradeAbort(defId));
			// The idle state starts at the abort time with endTime 0, which also restarts any
			// production timing for the item.
			context.mapStorage.setMapItemState(item, new DynamicObject(new int[] { 912399436 }, new object[] { "idle" }, new int[] { 99632527, 790726024 }, new double[] { time, 0d }));

			trace("upgrade aborted", "abortUpgrade", 132);
		}

		/// <summary>
		/// Moves one item to (x, y) on the given storage after checking that its footprint, at the
		/// new position, overlaps no other sized item; on overlap it throws and nothing is written.
		/// </summary>
		public virtual void moveItem(MapStorage mapStorage, int itemId, int x, int y)
		{
			object movedItem = mapStorage._get(new Array(new object[] { "items", Std.@string(itemId) }));
			if (movedItem == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:137: characters 19-55)");
			// getRect builds a fresh rectangle object, so changing its x and y here does not move
			// the stored item.
			object rect = getRect(movedItem);
			Runtime.setField_f(rect, "x", 120, x);
			Runtime.setField_f(rect, "y", 121, y);

			object items = mapStorage._get(new Array(new object[] { "items" }));
			if (items == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:143: characters 23-51)");
			Array fields = Reflect.fields(items);
			for (int i = 0; i < fields.length; i++)
			{
				string key = Runtime.toString(fields.__get(i));
				// The moved item is skipped so it is not tested against its own old position.
				if (Runtime.toInt(Std.parseInt(key)) == itemId)
					continue;

				object otherRect = getRect(Reflect.field(items, key));
				// Items with zero width and zero height are ignored; segmentsIntersect counts a
				// zero-length segment inside another as an overlap, so without this skip such
				// items would block every move onto them.
				if ((int)Runtime.getField_f(otherRect, "w", 119, true) == 0 && (int)Runtime.getField_f(otherRect, "h", 104, true) == 0)
					continue;

				if (rectsIntersect(rect, otherRect))
				{
					throw HaxeException.wrap("Error moving item. Rect is occupied by " + key);
				}
			}

			// Coordinates are written only after every check has passed, replacing the coords
			// object as a whole.
			mapStorage._set(new Array(new object[] { "items", Std.@string(itemId), "coords" }), new DynamicObject(new int[0], new object[0], new int[] { 120, 121 }, new double[] { x, y }));
		}

		/// <summary>
		/// Moves two items at once, typically into each other's places, so each is checked against
		/// the other's new footprint and against every third item, but not against the old position
		/// of its partner.
		/// </summary>
		public virtual void swapItems(MapStorage mapStorage, int itemId1, int x1, int y1, int itemId2, int x2, int y2)
		{
			object item1 = mapStorage._get(new Array(new object[] { "items", Std.@string(itemId1) }));
			if (item1 == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:158: characters 20-57)");
			object item2 = mapStorage._get(new Array(new object[] { "items", Std.@string(itemId2) }));
			if (item2 == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:159: characters 20-57)");
			object rect1 = getRect(item1);
			Runtime.setField_f(rect1, "x", 120, x1);
			Runtime.setField_f(rect1, "y", 121, y1);
			object rect2 = getRect(item2);
			Runtime.setField_f(rect2, "x", 120, x2);
			Runtime.setField_f(rect2, "y", 121, y2);

			object items = mapStorage._get(new Array(new object[] { "items" }));
			if (items == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:168: characters 23-51)");

			// The two new rectangles must not overlap each other, otherwise the swap throws before
			// the wider scan.
			if (rectsIntersect(rect1, rect2))
			{
				throw HaxeException.wrap("Error swapping items. Item rects overlap");
			}

			Array fields = Reflect.fields(items);
			for (int i = 0; i < fields.length; i++)
			{
				string key = Runtime.toString(fields.__get(i));
				// Both swapped items are left out of the scan, since their stored positions are
				// the ones being replaced.
				if (Runtime.toInt(Std.parseInt(key)) == itemId1 || Runtime.toInt(Std.parseInt(key)) == itemId2)
					continue;

				object otherRect = getRect(Reflect.field(items, key));
				if ((int)Runtime.getField_f(otherRect, "w", 119, true) == 0 && (int)Runtime.getField_f(otherRect, "h", 104, true) == 0)
					continue;

				if (rectsIntersect(rect1, otherRect))
				{
					throw HaxeException.wrap("Error swapping item " + itemId1 + ". Rect is occupied by " + key);
				}
				if (rectsIntersect(rect2, otherRect))
				{
					throw HaxeException.wrap("Error swapping item " + itemId2 + ". Rect is occupied by " + key);
				}
			}
			// Both coords are written only after all checks pass, so a failed swap leaves both
			// items where they were.
			mapStorage._set(new Array(new object[] { "items", Std.@string(itemId1), "coords" }), new DynamicObject(new int[0], new object[0], new int[] { 120, 121 }, new double[] { x1, y1 }));
			mapStorage._set(new Array(new object[] { "items", Std.@string(itemId2), "coords" }), new DynamicObject(new int[0], new object[0], new int[] { 120, 121 }, new double[] { x2, y2 }));
		}

		/// <summary>
		/// Pays out a resource generator's production since its state's startTime and resets the
		/// timer. Rates are per hour and times are in milliseconds. Non-generators and items not in
		/// the "idle" state are left untouched.
		/// </summary>
		public virtual void collectResource(double time, int itemId)
		{
			object item = context.storage._get(new Array(new object[] { "map", "items", Std.@string(itemId) }));
			if (item == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:188: characters 22-67)");
			string defId = Runtime.toString(Runtime.getField(item, "defId", 1461859584, true));
			object def = context.defs._get(new Array(new object[] { "mapItems", defId }));
			if (def == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:190: characters 18-58)");
			object resGeneratorDef = CastTools.as_ResGeneratorDef(def);
			if (resGeneratorDef == null)
				return;
			object state = Runtime.getField(item, "state", 67859985, true);
			if (Runtime.toString(Runtime.getField(state, "stateId", 912399436, true)) != "idle")
				return;

			// Shared across resources: the smallest overflow time found, in milliseconds, which is
			// later subtracted from the new start time.
			int timeRestricted = 0;
			object levelDef = ((Array)Runtime.getField(resGeneratorDef, "levels", 609205871, true)).__get((int)Runtime.getField_f(item, "level", 1919096196, true));
			double startTime = Runtime.getField_f(state, "startTime", 99632527, true);
			double timeDelta = time - startTime;
			object collected = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			// The keys of the level's capacity object decide which resources are produced; rate is
			// read for the same keys.
			Array capacityFields = Reflect.fields(Runtime.getField(levelDef, "capacity", 1136329018, true));
			for (int i = 0; i < capacityFields.length; i++)
			{
				string resourceId = Runtime.toString(capacityFields.__get(i));
				int rate = Runtime.toInt(Reflect.field(Runtime.getField(levelDef, "rate", 1269060320, true), resourceId));
				int capacity = Runtime.toInt(Reflect.field(Runtime.getField(levelDef, "capacity", 1136329018, true), resourceId));
				// Base production: e.g. rate 60 per hour and timeDelta 1,800,000 ms (30 minutes)
				// gives 30.
				double resAdd = rate * timeDelta / 3600000;
				object resGenerator = CastTools.as_ResGenerator(item);
				// A previously stored accumulatedBonus for this resource is added on top; it is
				// deleted from the item after payout.
				object accumulatedBonus = Reflect.hasField(resGenerator, "accumulatedBonus") ? Runtime.getField(resGenerator, "accumulatedBonus", 1245937341, true) : new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
				int accumulatedResource = Reflect.hasField(accumulatedBonus, resourceId) ? Runtime.toInt(Reflect.field(accumulatedBonus, resourceId)) : 0;

				double bonusProduce = context.modules.perks.getPerksValueFromSelf("BuildingProduce", resourceId);

				// Base output, the stored bonus and the perk share (rate * perk value over the
				// same time) are summed and capped at the resource's capacity, then truncated;
				// e.g. 30 + 5 + 60 * 0.1 * 0.5 = 38 with capacity 100 gives 38.
				int addValue = (int)System.Math.Min(resAdd + accumulatedResource + rate * bonusProduce * timeDelta / 3600000, (double)capacity);

				int realTimeRestricted = 0;

				// Scans every hero for skill effects that raise generator output; only heroes
				// whose mapId matches the player's primaryMap count.
				object heroes = context.storage._get(new Array(new object[] { "self", "heroes" }));
				if (heroes == null)
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:209: characters 29-68)");
				Array heroKeys = Reflect.fields(heroes);
				for (int j = 0; j < heroKeys.length; j++)
				{
					string key1 = Runtime.toString(heroKeys.__get(j));
					object heroRoster = Reflect.field(heroes, key1);
					if (Reflect.hasField(heroRoster, "mapId"))
					{
						string heroMapId = Runtime.toString(Runtime.getField(heroRoster, "mapId", 52439447, true));
						string primaryMapId = Runtime.toString(context.storage._get(new Array(new object[] { "self", "primaryMap" })));
						if (primaryMapId == null)
							throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:213: characters 33-76)");
						if (heroMapId == primaryMapId)
						{
							string skillId = Runtime.toString(context.defs._get(new Array(new object[] { "heroes", Runtime.toString(Runtime.getField(Reflect.field(heroes, key1), "defId", 1461859584, true)), "skillId" })));
							if (skillId == null)
								throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:214: characters 38-103)");
							Array effects = (Array)context.defs._get(new Array(new object[] { "heroSkills", skillId, "effects" }));
							if (effects == null)
								throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:215: characters 39-91)");
							for (int k = 0; k < effects.length; k++)
							{
								object effect = effects.__get(k);
								// Only the first key of each effect object is inspected to decide
								// the effect type.
								if (Runtime.toString(Reflect.fields(effect).__get(0)) == "resGenIncrease")
								{
									object resGenIncrease = Runtime.getField(effect, "resGenIncrease", 664142578, true);
									bool foundResource = false;
									bool resourceExists = false;
									// An effect without resourceId applies to every resource; with
									// one it applies only when it names the resource being
									// processed.
									if (Reflect.hasField(resGenIncrease, "resourceId"))
									{
										string resourceType = null;
										if (Reflect.hasField(resGenIncrease, "resourceId"))
										{
											resourceType = Runtime.toString(Runtime.getField(resGenIncrease, "resourceId", 1091300425, true));
										}
										else
										{
											throw HaxeException.wrap("Field \"resourceId\" is missing");
										}
										resourceExists = resourceType == resourceId;
									}
									else
									{
										resourceExists = true;
									}

									if (resourceExists)
									{
										foundResource = true;
									}

									// Only heroes that have a placeTime get the bonus;
									// getResGeneratorHeroBonus works out the amount from the
									// timing, rate and capacity, and it is added on top of
									// addValue.
									if (foundResource && Reflect.hasField(heroRoster, "placeTime"))
									{
										//Запрос на бонус добычи для спец отряда
										realTimeRestricted += context.modules.heroes.getResGeneratorHeroBonus(
											time,
											startTime,
											rate,
											capacity,
											heroRoster,
											resGenIncrease
										);
									}
								}
							}
						}
					}
				}
				// Overflow is the part of addValue that does not fit into the player's remaining
				// storage capacity.
				double overflow = addValue - context.modules.player.getRemainStorageCapacity(resourceId);
				if (overflow > 0d)
				{
					// Converts overflow back into production time: e.g. 20 units over at rate 60
					// per hour gives 1,200,000 ms (20 minutes).
					double clc = overflow * 3600000 / rate;
					// Keeps the smallest overflow time across all resources, so the start time is
					// moved back by the least amount any resource needs.
					timeRestricted = (int)(timeRestricted > 0 ? System.Math.Min((double)timeRestricted, clc) : clc);
				}

				// The credited amount is addValue plus the hero bonus.
				Reflect.setField(collected, resourceId, addValue + realTimeRestricted);
			}

			context.modules.player.addResources(collected, ResourceChangeReason.MapItemCollect(defId));
			// The stored bonus has now been paid out, so it is removed before the next collection.
			context.storage._delete(new Array(new object[] { "map", "items", Std.@string(itemId), "accumulatedBonus" }));
			// State is read again from the item after addResources; stateId and endTime are kept
			// while startTime becomes time minus the overflow time, so the overflowed output
			// counts as still pending on the next collection.
			state = Runtime.getField(item, "state", 67859985, true);
			string stateId = Runtime.toString(Runtime.getField(state, "stateId", 912399436, true));
			double endTime = Runtime.getField_f(state, "endTime", 790726024, true);
			context.mapStorage.setMapItemState(item, new DynamicObject(new int[] { 912399436 }, new object[] { stateId }, new int[] { 99632527, 790726024 }, new double[] { time - timeRestricted, endTime }));
		}

		/// <summary>
		/// Builds a new rectangle object from the item's coords and its definition's size; every
		/// item footprint is square, so w and h are the same value.
		/// </summary>
		public virtual object getRect(object item)
		{
			object mapItemDef = context.defs._get(new Array(new object[] { "mapItems", Runtime.toString(Runtime.getField(item, "defId", 1461859584, true)) }));
			if (mapItemDef == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:252: characters 18-63)");
			object coords = Runtime.getField(item, "coords", 1216652318, true);
			int x = (int)Runtime.getField_f(coords, "x", 120, true);
			int y = (int)Runtime.getField_f(coords, "y", 121, true);
			int w = (int)Runtime.getField_f(mapItemDef, "size", 1280549057, true);
			int h = (int)Runtime.getField_f(mapItemDef, "size", 1280549057, true);
			return new DynamicObject(new int[0], new object[0], new int[] { 104, 119, 120, 121 }, new double[] { h, w, x, y });
		}

		/// <summary>
		/// Two rectangles intersect only when both their x ranges and their y ranges overlap; each
		/// range runs from the position to position plus size.
		/// </summary>
		public virtual bool rectsIntersect(object rect1, object rect2)
		{
			// Coordinates are truncated to int before testing, matching the integer grid used for
			// placement.
			int x1 = (int)Runtime.getField_f(rect1, "x", 120, true);
			int y1 = (int)Runtime.getField_f(rect1, "y", 121, true);
			int x2 = (int)Runtime.getField_f(rect2, "x", 120, true);
			int y2 = (int)Runtime.getField_f(rect2, "y", 121, true);
			if (!segmentsIntersect(x1, x1 + (int)Runtime.getField_f(rect1, "w", 119, true), x2, x2 + (int)Runtime.getField_f(rect2, "w", 119, true)))
				return false;
			if (!segmentsIntersect(y1, y1 + (int)Runtime.getField_f(rect1, "h", 104, true), y2, y2 + (int)Runtime.getField_f(rect2, "h", 104, true)))
				return false;
			return true;
		}

		//http://stackoverflow.com/questions/3269434/whats-the-most-efficient-way-to-test-two-integer-ranges-for-overlap
		public virtual bool segmentsIntersect(int @as, int ae, int bs, int be)
		{
			// Treats segments as half-open, so ranges that only touch do not overlap: 0..2 and
			// 2..4 give ae 2 > bs 2 false. A zero-length segment lying inside another still
			// counts: 5..5 against 3..7 gives be 7 > 5 true.
			if (@as < bs)
			{
				return ae > bs;
			}
			else
			{
				return be > @as;
			}
		}

		/// <summary>
		/// Returns the first map item whose definition type is registered as TrainingCampDef, or
		/// null when there is none.
		/// </summary>
		public virtual object getTrainingCamp()
		{
			object items = context.storage._get(new Array(new object[] { "map", "items" }));
			if (items == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:277: characters 23-60)");
			Array keys = Reflect.fields(items);
			for (int i = 0; i < keys.length; i++)
			{
				string key = Runtime.toString(keys.__get(i));
				object item = Reflect.field(items, key);
				// The type is looked up in CastTools.defTypeRegistry under the key "MapItemDef."
				// plus the item's defId.
				if (Runtime.toString(Reflect.field(CastTools.defTypeRegistry, "MapItemDef." + Runtime.toString(Runtime.getField(item, "defId", 1461859584, true)))) == "TrainingCampDef")
				{
					return Reflect.field(items, key);
				}
			}
			return null;
		}

		/// <summary>
		/// Same scan as getTrainingCamp but for AirportDef; if several match, the first in field
		/// order wins.
		/// </summary>
		public virtual object getAirport()
		{
			object items = context.storage._get(new Array(new object[] { "map", "items" }));
			if (items == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:286: characters 23-60)");
			Array keys = Reflect.fields(items);
			for (int i = 0; i < keys.length; i++)
			{
				string key = Runtime.toString(keys.__get(i));
				object item = Reflect.field(items, key);
				if (Runtime.toString(Reflect.field(CastTools.defTypeRegistry, "MapItemDef." + Runtime.toString(Runtime.getField(item, "defId", 1461859584, true)))) == "AirportDef")
				{
					return Reflect.field(items, key);
				}
			}
			return null;
		}

		public virtual bool isPrimaryOwnedMap()
		{
			return context.mapStorage.isPrimaryOwnedMap();
		}

		/// <summary>
		/// Removes plundered resources after a lost battle and returns what was taken. An active
		/// shield buff cancels everything and returns an empty object. Protection comes from the
		/// safe box's percent and absolute capacity, plus hero safebox skills on the primary map,
		/// and it also holds back a share of the pending output of generators.
		/// </summary>
		public virtual object applyPlundering(double time)
		{
			object pluderedResource = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			// A positive time left on the first active "shield" buff means nothing is taken, and
			// the empty result is returned.
			if (context.modules.buffs.getFirstActiveBuffOfTypeTimeLeft("shield", time) > 0d)
				return pluderedResource;

			object safeBox = getSafeBox();
			// Safe box protection is stored as a whole percent, so 30 becomes 0.3; with no usable
			// safe box both protections are off.
			double safeBoxProtectionPercent = safeBox != null ? (int)Runtime.getField_f(safeBox, "protection", 1684155417, true) / 100d : 0d;
			object safeBoxProtectionAbsolute = safeBox != null ? Runtime.getField(safeBox, "capacity", 1136329018, true) : null;
			object safeBoxProtectionSpecialFromHero = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);

			object heroes = context.storage._get(new Array(new object[] { "self", "heroes" }));
			if (heroes == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:311: characters 25-64)");
			Array heroKeys = Reflect.fields(heroes);
			for (int i = 0; i < heroKeys.length; i++)
			{
				string key = Runtime.toString(heroKeys.__get(i));
				object heroRoster = Reflect.field(heroes, key);
				if (Reflect.hasField(heroRoster, "mapId"))
				{
					string heroMapId = Runtime.toString(Runtime.getField(heroRoster, "mapId", 52439447, true));
					string primaryMapId = Runtime.toString(context.storage._get(new Array(new object[] { "self", "primaryMap" })));
					if (primaryMapId == null)
						throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:315: characters 29-72)");
					if (heroMapId == primaryMapId)
					{
						string skillId = Runtime.toString(context.defs._get(new Array(new object[] { "heroes", Runtime.toString(Runtime.getField(Reflect.field(heroes, key), "defId", 1461859584, true)), "skillId" })));
						if (skillId == null)
							throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:316: characters 34-99)");
						Array effects = (Array)context.defs._get(new Array(new object[] { "heroSkills", skillId, "effects" }));
						if (effects == null)
							throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:317: characters 35-87)");
						for (int j = 0; j < effects.length; j++)
						{
							object effect = effects.__get(j);
							if (Runtime.toString(Reflect.fields(effect).__get(0)) == "safeboxIncrease")
							{
								object safeboxIncrease = Runtime.getField(effect, "safeboxIncrease", 741397696, true);
								// The multiplier array is indexed by the hero's fusionCounter and
								// clamped to its last entry; e.g. fusionCounter 5 with three
								// multipliers uses the third.
								int fusionLevel = (int)Runtime.getField_f(heroRoster, "fusionCounter", 245947224, true);
								Array multiplier = (Array)Runtime.getField(safeboxIncrease, "multiplier", 18409345, true);
								double increment = fusionLevel >= multiplier.length ? Runtime.toDouble(multiplier.__get(multiplier.length - 1)) : Runtime.toDouble(multiplier.__get(fusionLevel));
								// An increase with a resourceId adds to that resource only,
								// summing across heroes; one without a resourceId raises the
								// general percent for every resource.
								if (Reflect.hasField(safeboxIncrease, "resourceId"))
								{
									string resourceType = null;
									if (Reflect.hasField(safeboxIncrease, "resourceId"))
									{
										resourceType = Runtime.toString(Runtime.getField(safeboxIncrease, "resourceId", 1091300425, true));
									}
									else
									{
										throw HaxeException.wrap("Field \"resourceId\" is missing");
									}
									if (Reflect.hasField(safeBoxProtectionSpecialFromHero, resourceType))
									{
										Reflect.setField(safeBoxProtectionSpecialFromHero, resourceType, Runtime.toDouble(Reflect.field(safeBoxProtectionSpecialFromHero, resourceType)) + increment);
									}
									else
									{
										Reflect.setField(safeBoxProtectionSpecialFromHero, resourceType, increment);
									}
								}
								else
								{
									safeBoxProtectionPercent += increment;
								}
							}
						}
					}
				}
			}

			object items = context.storage._get(new Array(new object[] { "map", "items" }));
			if (items == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:340: characters 23-60)");
			Array itemKeys = Reflect.fields(items);
			for (int i = 0; i < itemKeys.length; i++)
			{
				string key = Runtime.toString(itemKeys.__get(i));
				object item = Reflect.field(items, key);
				object mapItemDef = context.defs._get(new Array(new object[] { "mapItems", Runtime.toString(Runtime.getField(item, "defId", 1461859584, true)) }));
				if (mapItemDef == null)
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:345: characters 22-72)");
				object resGenDef = CastTools.as_ResGeneratorDef(mapItemDef);
				object state = Runtime.getField(item, "state", 67859985, true);
				// Only resource generators that are not in the "building" state have their timer
				// adjusted.
				if (resGenDef == null || Runtime.toString(Runtime.getField(state, "stateId", 912399436, true)) == "building")
					continue;

				object levelDef = ((Array)Runtime.getField(resGenDef, "levels", 609205871, true)).__get((int)Runtime.getField_f(item, "level", 1919096196, true));
				double startTime = Runtime.getField_f(state, "startTime", 99632527, true);

				int res = 0;
				Array capacityFields = Reflect.fields(Runtime.getField(levelDef, "capacity", 1136329018, true));
				for (int j = 0; j < capacityFields.length; j++)
				{
					string resourceId = Runtime.toString(capacityFields.__get(j));
					int rate = Runtime.toInt(Reflect.field(Runtime.getField(levelDef, "rate", 1269060320, true), resourceId));
					int capacity = Runtime.toInt(Reflect.field(Runtime.getField(levelDef, "capacity", 1136329018, true), resourceId));
					// Pending output since startTime, capped at capacity; e.g. rate 60 per hour
					// over one hour with capacity 100 gives 60.
					int spendTime = (int)System.Math.Min((time - startTime) * rate / 3600000, (double)capacity);
					double segmentProtectionPercent = safeBoxProtectionPercent;
					if (Reflect.hasField(safeBoxProtectionSpecialFromHero, resourceId))
						segmentProtectionPercent += Runtime.toDouble(Reflect.field(safeBoxProtectionSpecialFromHero, resourceId));

					// Combined protection is capped at 100%.
					if (segmentProtectionPercent > 1d)
						segmentProtectionPercent = 1d;

					// Turns the protected share of pending output back into milliseconds; e.g. 60
					// units at 25% and rate 60 gives 900,000 ms (15 minutes).
					res = (int)(spendTime * segmentProtectionPercent * 3600000 / rate);
				}

				string stateId = Runtime.toString(Runtime.getField(state, "stateId", 912399436, true));
				double endTime = Runtime.getField_f(state, "endTime", 790726024, true);
				// startTime becomes time minus the protected duration, so only the protected share
				// of the pending output stays collectable; stateId and endTime are kept.
				context.mapStorage.setMapItemState(item, new DynamicObject(new int[] { 912399436 }, new object[] { stateId }, new int[] { 99632527, 790726024 }, new double[] { time - res, endTime }));
			}

			object playerResources = context.storage._get(new Array(new object[] { "self", "player", "resources" }));
			if (playerResources == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:374: characters 24-75)");
			object resources = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			Array resourceKeys = Reflect.fields(playerResources);
			for (int i = 0; i < resourceKeys.length; i++)
			{
				string key = Runtime.toString(resourceKeys.__get(i));
				// The "real" resource is never plundered.
				if (key == "real")
					continue;
				int res1 = Runtime.toInt(Reflect.field(playerResources, key));
				// The safe box capacity for a resource is subtracted first and the remainder is
				// floored at 0; e.g. 1000 gold with 200 protected leaves 800 exposed.
				if (safeBoxProtectionAbsolute != null && Reflect.hasField(safeBoxProtectionAbsolute, key))
				{
					res1 -= Runtime.toInt(Reflect.field(safeBoxProtectionAbsolute, key));
				}
				Reflect.setField(resources, key, res1 > 0 ? res1 : 0);
			}
			object safeBoxProtectionSpecial = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			Array plunderKeys = Reflect.fields(resources);
			for (int i = 0; i < plunderKeys.length; i++)
			{
				string k = Runtime.toString(plunderKeys.__get(i));
				double segmentProtectionPercent = safeBoxProtectionPercent;
				if (Reflect.hasField(safeBoxProtectionSpecialFromHero, k))
					segmentProtectionPercent += Runtime.toDouble(Reflect.field(safeBoxProtectionSpecialFromHero, k));

				if (segmentProtectionPercent > 1d)
					segmentProtectionPercent = 1d;

				// Plunder is the exposed amount times the unprotected share, truncated; e.g. 800
				// exposed at 30% protection takes 560.
				Reflect.setField(pluderedResource, k, (int)(Runtime.toInt(Reflect.field(resources, k)) * (1d - segmentProtectionPercent)));
				// The final per-resource protection share is also collected so the contracts
				// module can apply the same protection.
				Reflect.setField(safeBoxProtectionSpecial, k, segmentProtectionPercent);
			}

			context.modules.contracts.applyPlundering(safeBoxProtectionSpecial);

			// Resources are removed only after the contracts module has been updated; the returned
			// object is the same one passed to removeResources.
			context.modules.player.removeResources(pluderedResource, ResourceChangeReason.BattleLossApply);
			return pluderedResource;
		}

		/// <summary>
		/// Returns the level definition of the first safe box that is not in the "building" state,
		/// or null when the map has none; applyPlundering reads protection and capacity from it.
		/// </summary>
		public virtual object getSafeBox()
		{
			object items = context.storage._get(new Array(new object[] { "map", "items" }));
			if (items == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:406: characters 23-60)");
			Array keys = Reflect.fields(items);
			for (int i = 0; i < keys.length; i++)
			{
				string key = Runtime.toString(keys.__get(i));
				object item = Reflect.field(items, key);

				object mapItemDef = context.defs._get(new Array(new object[] { "mapItems", Runtime.toString(Runtime.getField(item, "defId", 1461859584, true)) }));
				if (mapItemDef == null)
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:411: characters 22-72)");
				object safeBoxDef = CastTools.as_SafeBoxDef(mapItemDef);
				if (safeBoxDef == null || Runtime.toString(Runtime.getField(Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) == "building")
					continue;

				return ((Array)Runtime.getField(safeBoxDef, "levels", 609205871, true)).__get((int)Runtime.getField_f(item, "level", 1919096196, true));
			}
			return null;
		}

		/// <summary>
		/// Raises the mine's stored level by one and adjusts the map's defences toward the power
		/// range in minePowerTable for that level, returning the new level. A mine without a stored
		/// level instead takes its level from the global-map cell it was captured from, and returns
		/// straight away.
		/// </summary>
		public virtual int upgradeMine(double time)
		{
			//new upgradeMine scheme
			int curLevel = 0;
			int targetLevel = 0;
			// With a stored mineLevel the new level is written immediately, before the defences
			// are adjusted, so a later throw does not undo the increment.
			if (context.storage._get(new Array(new object[] { "map", "mineLevel" })) != null)
			{
				object mineLevel = context.storage._get(new Array(new object[] { "map", "mineLevel" }));
				if (mineLevel == null)
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:424: characters 23-64)");
				curLevel = Runtime.toInt(mineLevel);
				trace("map.mineLevel = " + curLevel, "upgradeMine", 425);
				targetLevel = curLevel + 1;
				context.storage._set(new Array(new object[] { "map", "mineLevel" }), targetLevel);
			}
			else
			{
				trace("map.mineLevel doesnt exists ", "upgradeMine", 430);
				object openedCells = context.storage._get(new Array(new object[] { "self", "globalMap", "openCells" }));
				if (openedCells == null)
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:432: characters 24-76)");

				string currentPlayerId = Runtime.toString(context.storage._get(new Array(new object[] { "map", "id" })));
				if (currentPlayerId == null)
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:433: characters 24-58)");
				Array cellIds = Reflect.fields(openedCells);
				for (int i = 0; i < cellIds.length; i++)
				{
					string key = Runtime.toString(cellIds.__get(i));
					bool needCapture = false;
					// A cell counts as captured when its playerMapId equals this map's id; the
					// first such cell's definition gives the level, which is stored and returned
					// without touching any defences.
					if (Reflect.hasField(Reflect.field(openedCells, key), "playerMapId"))
					{
						object cell = Reflect.field(openedCells, key);
						string playerMapId = null;
						if (Reflect.hasField(cell, "playerMapId"))
						{
							playerMapId = Runtime.toString(Runtime.getField(cell, "playerMapId", 167693942, true));
						}
						else
						{
							throw HaxeException.wrap("Field \"playerMapId\" is missing");
						}
						needCapture = playerMapId == currentPlayerId;
					}
					else
					{
						needCapture = false;
					}

					if (needCapture)
					{
						object cellMineLevel = context.defs._get(new Array(new object[] { "globalMap", "cells", key, "mineLevel" }));
						if (cellMineLevel == null)
							throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:436: characters 32-116)");
						targetLevel = Runtime.toInt(cellMineLevel);
						trace("mine captured from npc. cur level is " + targetLevel, "upgradeMine", 437);
						context.storage._set(new Array(new object[] { "map", "mineLevel" }), targetLevel);
						return targetLevel;
					}
				}
			}

			// After this step curLevel is one below the stored level before the increment; e.g. a
			// stored level of 3 gives targetLevel 4 and curLevel 2, so minePowerTable[3] is the
			// next power range. When no level was stored and no cell matched, targetLevel stays 0
			// and curLevel becomes -1.
			curLevel = curLevel - 1;

			int curPower = 0;
			object items = context.storage._get(new Array(new object[] { "map", "items" }));
			if (items == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:446: characters 23-60)");
			//найти и захватить дефенс
			Array defArr = new Array(new object[0]);
			// heroPlace ids are collected here and deleted after the scan rather than inside it.
			Array garbageItems = new Array(new object[0]);
			Array itemKeys = Reflect.fields(items);
			for (int i = 0; i < itemKeys.length; i++)
			{
				string key = Runtime.toString(itemKeys.__get(i));
				object item = Reflect.field(items, key);
				object itemDef = context.defs._get(new Array(new object[] { "mapItems", Runtime.toString(Runtime.getField(item, "defId", 1461859584, true)) }));
				if (itemDef == null)
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:451: characters 24-74)");
				string type = Runtime.toString(Runtime.getField(itemDef, "type", 1292432058, true));
				if (type == "outpost")
				{
					int maxLevel = ((Array)Runtime.getField(itemDef, "levels", 609205871, true)).length - 1;
					// Outposts get level curLevel / 2 + 1 (integer division) capped at their
					// highest level index; e.g. curLevel 2 gives 2 and curLevel 5 gives 3.
					int needLevel = curLevel / 2 + 1;
					if (needLevel > maxLevel)
						needLevel = maxLevel;
					context.storage._set(new Array(new object[] { "map", "items", key, "level" }), needLevel);
				}
				else if (type == "heroPlace")
				{
					garbageItems.push(Runtime.toInt(Std.parseInt(key)));
				}
				else
				{
					object levelDef = ((Array)Runtime.getField(itemDef, "levels", 609205871, true)).__get((int)Runtime.getField_f(item, "level", 1919096196, true));
					// Sum of defensePower over all other items; only items with positive power
					// become candidates for a level raise.
					int curDefPower = Reflect.hasField(levelDef, "defensePower") ? Runtime.toInt(Runtime.getField(levelDef, "defensePower", 1528160869, true)) : 0;
					if (curDefPower > 0)
					{
						defArr.push(Runtime.toInt(Std.parseInt(key)));
						trace(key + "can be graded. cur power: " + curDefPower, "upgradeMine", 470);
					}
					curPower += curDefPower;
				}
			}

			//чистим мусор.
			for (int i = 0; i < garbageItems.length; i++)
			{
				int garbageItemId = Runtime.toInt(garbageItems.__get(i));
				context.mapStorage.deleteItem(garbageItemId);
			}

			Array arrDefs = (Array)context.defs._get(new Array(new object[] { "minePowerTable" }));
			// When minePowerTable has no entry at curLevel + 1 the defences are left as they are
			// and the new level is returned.
			if (arrDefs.length <= curLevel + 1)
			{
				trace("max level accured", "upgradeMine", 482);
				return targetLevel;
			}

			object nextPowerDef = arrDefs.__get(curLevel + 1);
			trace("cur level:" + curLevel + " curPower: " + Std.@string(arrDefs.__get(curLevel)) + " next power: " + Std.@string(nextPowerDef), "upgradeMine", 487);
			int nextMinPower = (int)Runtime.getField_f(nextPowerDef, "minPower", 1037154579, true);
			int nextMaxPower = (int)Runtime.getField_f(nextPowerDef, "maxPower", 1891081921, true);

			// A random whole number from 0 to 99; when it is below
			// upgradeMineSettings.addDefensePercent a new defence is added instead of raising
			// existing ones.
			int needAddNewOne = (int)(context.modules.random.random() * 100d);
			trace("needAddNewOne:" + needAddNewOne, "upgradeMine", 490);
			if (needAddNewOne < Runtime.toDouble(context.defs._get(new Array(new object[] { "upgradeMineSettings", "addDefensePercent" }))))
			{
				//добавить новый дефенс
				trace("+++", "upgradeMine", 493);
				AddNewDefense(targetLevel, curPower, nextMinPower, nextMaxPower, time);
				return targetLevel;
			}
			trace("---", "upgradeMine", 498);

			//пока мощность ниже минимальной - повышаем уровень
			while (curPower < nextMinPower)
			{
				if (defArr.length == 0)
				{
					trace("not enought power. lets add new defence.", "upgradeMine", 507);
					AddNewDefense(targetLevel, curPower, nextMinPower, nextMaxPower, time);
					return targetLevel;
				}

				int elemIndex = defArr.length;
				int itemToGradeId = Runtime.toInt(defArr.__get((int)(context.modules.random.random() * elemIndex)));
				// The pick is removed by value, which is the item id.
				defArr.remove(itemToGradeId);
				trace("item to grade : " + itemToGradeId, "upgradeMine", 524);

				object item = Reflect.field(items, Std.@string(itemToGradeId));

				object itemDef = context.defs._get(new Array(new object[] { "mapItems", Runtime.toString(Runtime.getField(item, "defId", 1461859584, true)) }));
				if (itemDef == null)
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:527: characters 22-72)");
				Array levels = (Array)Runtime.getField(itemDef, "levels", 609205871, true);
				int itemLevel = (int)Runtime.getField_f(item, "level", 1919096196, true);
				// A candidate already at its top level is dropped and the loop picks another.
				if (levels.length <= itemLevel + 1)
				{
					//больше не можем выбрать - уже максимальный уровень. выбираем другой объект
					trace("max level occured", "upgradeMine", 531);
					continue;
				}
				else
				{
					object nextDefLevelDef = levels.__get(itemLevel + 1);
					int newPower = Reflect.hasField(nextDefLevelDef, "defensePower") ? Runtime.toInt(Runtime.getField(nextDefLevelDef, "defensePower", 1528160869, true)) : 0;
					object curDefLevelDef = levels.__get(itemLevel);
					int curDefPower = Reflect.hasField(curDefLevelDef, "defensePower") ? Runtime.toInt(Runtime.getField(curDefLevelDef, "defensePower", 1528160869, true)) : 0;
					// Only the power gained by the next level counts; e.g. powers 40 and 65 add
					// 25.
					int difference = newPower - curDefPower;
					trace(newPower, "upgradeMine", 535, new Array(new object[] { curDefPower, difference }));
					curPower += difference;
					trace("curPower: " + curPower, "upgradeMine", 537);
					trace("nextPower: " + Std.@string(nextPowerDef), "upgradeMine", 538);
					// A raise that would exceed maxPower is reverted in the running total and the
					// item keeps its level.
					if (curPower > nextMaxPower)
					{
						trace("too much", "upgradeMine", 541);
						//если подняли с дефенсом слишком вилько - откатываем и не меняем
						curPower -= difference;
					}
					else
					{
						//если достаточно, то поднимаем.
						int curItemLevel = itemLevel;
						context.mapStorage.changeItemLevel(itemToGradeId, curItemLevel + 1);
						trace("increse map item level to : " + (curItemLevel + 1), "upgradeMine", 547);

						// The loop stops once the total exceeds minPower; if it only equals it,
						// the while condition ends the loop on the next check.
						if (curPower > nextMinPower)
						{
							trace("it`s enought. lets stop.", "upgradeMine", 550);
							//установили достаточное количество - больше не меняем уровень дефенса.
							break;
						}
					}
				}
			}
			return targetLevel;
		}

		/// <summary>
		/// Tries random entries from upgradeMineSettings.defenseDefs until one fits the mine level,
		/// has a free spot in the cell's player location and can start at a level that stays within
		/// nextMaxPower; the first such defence is placed and the method returns. If every entry
		/// fails, nothing is created.
		/// </summary>
		public virtual void AddNewDefense(int mineLevel, int curPower, int nextMinPower, int nextMaxPower, double time)
		{
			string defToCreate = "machinegun";
			trace("Add new defence function", "AddNewDefense", 560);
			trace("cur power     : " + curPower, "AddNewDefense", 561);
			trace("next min power: " + nextMinPower, "AddNewDefense", 562);
			trace("next max power: " + nextMaxPower, "AddNewDefense", 563);

			//вычислить уровень, выбрать дефенс по случайному паттерну, заспавнить.
			string cellId = Runtime.toString(context.storage._get(new Array(new object[] { "map", "cellId" })));
			if (cellId == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:565: characters 21-59)");
			object cellDef = context.defs._get(new Array(new object[] { "globalMap", "cells", cellId }));
			if (cellDef == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:566: characters 19-69)");

			// Each entry's value is compared with mineLevel as the lowest mine level allowed for
			// that defence; the list is copied before use.
			object defenseList = elravan.core.CopyObject.copyObjectDynamic(context.defs._get(new Array(new object[] { "upgradeMineSettings", "defenseDefs" })));
			trace("defs to create", "AddNewDefense", 569, new Array(new object[] { defenseList }));
			Array defNames = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(defenseList);
			// Every pass either returns or removes one name, so the loop ends after at most one
			// try per defence type.
			while (defNames.length > 0)
			{
				//попробал создать каждый дефенс - какой подошел, тот и запилил.
				int elemIndex = defNames.length;
				defToCreate = Runtime.toString(defNames.__get((int)(context.modules.random.random() * elemIndex)));
				if (Runtime.toInt(Reflect.field(defenseList, defToCreate)) > mineLevel)
				{
					trace("defence too powerfull for mine level " + mineLevel + ". def: " + defToCreate, "AddNewDefense", 580);
					defNames.remove(defToCreate);
					continue;
				}
				object itemDef = context.defs._get(new Array(new object[] { "mapItems", defToCreate }));
				if (itemDef == null)
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:585: characters 22-62)");
				trace("selected: " + defToCreate, "AddNewDefense", 586);
				int needWidthHeight = (int)Runtime.getField_f(itemDef, "size", 1280549057, true);
				object location = null;
				if (Reflect.hasField(cellDef, "location"))
				{
					location = Runtime.getField(cellDef, "location", 1699114549, true);
				}
				else
				{
					throw HaxeException.wrap("Field \"location\" is missing");
				}
				// The search for a free place starts at the origin of the cell's player location.
				// When no free place of this size exists, this defence type is skipped.
				object freePlace = this.getNearestFreeRect(0, 0, needWidthHeight, Runtime.toString(Reflect.field(location, "player")));
				if (freePlace == null)
				{
					defNames.remove(defToCreate);
					continue;
				}
				//выбираем дефенс.
				Array levels = (Array)Runtime.getField(itemDef, "levels", 609205871, true);
				int level = 0;
				int curValue = curPower;
				trace("try to select defence level", "AddNewDefense", 592);
				// Raises the starting level while total power is below nextMinPower and a next
				// level exists. Level 0 adds its full defensePower; each later step adds the gap
				// between levels[level + 1] and levels[level]. E.g. running power 100, range 150
				// to 200, level powers 30, 50, 90: level 0 adds 30 (130), level 1 adds 40 (170),
				// and the loop ends at level 2.
				while (curPower < nextMinPower)
				{
					if (levels.length <= level + 1)
					{
						break;
					}

					object newLevelDef = levels.__get(level);
					int newPower = Reflect.hasField(newLevelDef, "defensePower") ? Runtime.toInt(Runtime.getField(newLevelDef, "defensePower", 1528160869, true)) : 0;
					if (level > 0)
					{
						//разница в мощности. нужен знать, так как на нулевом уровне стоят ключи, а не энды.
						object endLevelDef = levels.__get(level + 1);
						int endPower = Reflect.hasField(endLevelDef, "defensePower") ? Runtime.toInt(Runtime.getField(endLevelDef, "defensePower", 1528160869, true)) : 0;
						object startLevelDef = levels.__get(level);
						newPower = endPower - (Reflect.hasField(startLevelDef, "defensePower") ? Runtime.toInt(Runtime.getField(startLevelDef, "defensePower", 1528160869, true)) : 0);
					}

					trace("curPower: " + curPower, "AddNewDefense", 600);
					trace("dDMG: " + newPower, "AddNewDefense", 601);
					curPower += newPower;
					//если достигли - добавляем
					if (curPower > nextMaxPower)
					{
						//если система выбрала дефенс, который перекрывает пределы для мощности - откат на левел-1.
						curPower -= newPower;
						level -= 1;
						trace("final by max: " + level, "AddNewDefense", 607);
						break;
					}

					//если все хорошо - валим дальше
					level += 1;
				}
				// A level of -1 means even level 0 is too strong, so the running power is restored
				// and this defence type is dropped.
				if (level < 0)
				{
					trace("first level of defence too powerfull. def: " + defToCreate, "AddNewDefense", 615);
					curPower = curValue;
					defNames.remove(defToCreate);
				}
				else
				{
					trace("good defence accepted. DefId: " + defToCreate, "AddNewDefense", 620, new Array(new object[] { "level: " + level }));
					int itemId = context.mapStorage.getNextItemId();
					object item = null;
					object coords = null;
					int rectX = (int)Runtime.getField_f(freePlace, "x", 120, true);
					int rectY = (int)Runtime.getField_f(freePlace, "y", 121, true);
					coords = new DynamicObject(new int[0], new object[0], new int[] { 120, 121 }, new double[] { rectX, rectY });
					// New defences start idle with startTime and endTime both 0.
					object state = new DynamicObject(new int[] { 912399436 }, new object[] { "idle" }, new int[] { 99632527, 790726024 }, new double[] { 0d, 0d });
					// The item records the found coords, the chosen defId and level, and the newly
					// reserved id.
					item = new DynamicObject(new int[] { 67859985, 1216652318, 1461859584 }, new object[] { state, coords, defToCreate }, new int[] { 151629774, 1919096196 }, new double[] { itemId, level });
					context.mapStorage.addItem(itemId, item);
					return;
				}
			}
		}

		/// <summary>
		/// Builds an occupancy grid from the location's buildContour, marks every current map item
		/// on it, and returns the grid's nearest free square of the given size to the point;
		/// createHeroTomb and AddNewDefense treat a null result as no space.
		/// </summary>
		public virtual object getNearestFreeRect(int pointX, int pointY, int size, string locationId)
		{
			// A location id with no definition throws a wrapped error.
			object locationDef = context.defs._get(new Array(new object[] { "locations", locationId }));
			if (locationDef == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:641: characters 23-69)");
			MapObstaclesController gird = new MapObstaclesController((Array<object>)Runtime.getField(locationDef, "buildContour", 735533132, true));

			object itms = context.storage._get(new Array(new object[] { "map", "items" }));
			if (itms == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:644: characters 23-60)");
			Array keys = Reflect.fields(itms);
			for (int idx = 0; idx < keys.length; idx++)
			{
				string k = Runtime.toString(keys.__get(idx));
				object rct = getRect(Reflect.field(itms, k));
				// Only the width is passed, which matches getRect's square footprints.
				gird.addItemToWorldMap((int)Runtime.getField_f(rct, "x", 120, true), (int)Runtime.getField_f(rct, "y", 121, true), (int)Runtime.getField_f(rct, "w", 119, true));
			}
			return gird.getNearestFreeRect(pointX, pointY, size);
		}

		/// <summary>
		/// Sends a value to haxe.Log.trace with position info naming this class and file, the given
		/// method name and number, and the optional extra parameters.
		/// </summary>
		private static void trace(object value, string methodName, int lineNumber, Array customParams = null)
		{
			object posInfos = customParams == null
				? new DynamicObject(new int[] { 302979532, 1547539107, 1648581351 }, new object[] { methodName, "rambo.modules.MapModule", "MapModule.hx" }, new int[] { 1981972957 }, new double[] { lineNumber })
				: new DynamicObject(new int[] { 302979532, 1547539107, 1648581351, 1830310359 }, new object[] { methodName, "rambo.modules.MapModule", "MapModule.hx", customParams }, new int[] { 1981972957 }, new double[] { lineNumber });
			haxe.Log.trace.__hx_invoke2_o(0d, value, 0d, posInfos);
		}

		/// <summary>
		/// Dynamic field writes: context is the only field handled here, and every other name goes
		/// to the base object.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			if (hash == 427267567)
			{
				context = (Context)value;
				return value;
			}
			return base.__hx_setField(@field, hash, value, handleProperties);
		}

		/// <summary>
		/// Dynamic field reads: each method name is returned as a Closure bound to this instance,
		/// built with the same number that its case matches, and context is returned as a plain
		/// value.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1902829176:
					return new Closure(this, "getNearestFreeRect", 1902829176);
				case 228533857:
					return new Closure(this, "AddNewDefense", 228533857);
				case 1976806735:
					return new Closure(this, "upgradeMine", 1976806735);
				case 1140329672:
					return new Closure(this, "getSafeBox", 1140329672);
				case 1333647316:
					return new Closure(this, "applyPlundering", 1333647316);
				case 344866959:
					return new Closure(this, "isPrimaryOwnedMap", 344866959);
				case 2055671061:
					return new Closure(this, "getAirport", 2055671061);
				case 1241822833:
					return new Closure(this, "getTrainingCamp", 1241822833);
				case 776488799:
					return new Closure(this, "segmentsIntersect", 776488799);
				case 1303141392:
					return new Closure(this, "rectsIntersect", 1303141392);
				case 506068186:
					return new Closure(this, "getRect", 506068186);
				case 1722775704:
					return new Closure(this, "collectResource", 1722775704);
				case 934919277:
					return new Closure(this, "swapItems", 934919277);
				case 1752641732:
					return new Closure(this, "moveItem", 1752641732);
				case 701949644:
					return new Closure(this, "abortUpgrade", 701949644);
				case 801545353:
					return new Closure(this, "finishUpgrade", 801545353);
				case 1035783831:
					return new Closure(this, "setUpgradeState", 1035783831);
				case 420258526:
					return new Closure(this, "deleteItem", 420258526);
				case 858640895:
					return new Closure(this, "abortCreateItem", 858640895);
				case 1831506018:
					return new Closure(this, "finishCreateItem", 1831506018);
				case 1819119819:
					return new Closure(this, "spendCost", 1819119819);
				case 162088831:
					return new Closure(this, "collectHeroTombs", 162088831);
				case 750043590:
					return new Closure(this, "createHeroTomb", 750043590);
				case 567655377:
					return new Closure(this, "createHeroPlace", 567655377);
				case 1481475631:
					return new Closure(this, "createItem", 1481475631);
				case 427267567:
					return context;
				default:
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
			}
		}

		/// <summary>
		/// Dynamic calls: converts the untyped argument list to each method's parameter types in
		/// order; methods without a result return null after the switch.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, Array dynargs)
		{
			switch (hash)
			{
				case 1902829176:
					return getNearestFreeRect(Runtime.toInt(dynargs.__get(0)), Runtime.toInt(dynargs.__get(1)), Runtime.toInt(dynargs.__get(2)), Runtime.toString(dynargs.__get(3)));
				case 228533857:
					AddNewDefense(Runtime.toInt(dynargs.__get(0)), Runtime.toInt(dynargs.__get(1)), Runtime.toInt(dynargs.__get(2)), Runtime.toInt(dynargs.__get(3)), Runtime.toDouble(dynargs.__get(4)));
					break;
				case 1976806735:
					return upgradeMine(Runtime.toDouble(dynargs.__get(0)));
				case 1140329672:
					return getSafeBox();
				case 1333647316:
					return applyPlundering(Runtime.toDouble(dynargs.__get(0)));
				case 344866959:
					return isPrimaryOwnedMap();
				case 2055671061:
					return getAirport();
				case 1241822833:
					return getTrainingCamp();
				case 776488799:
					return segmentsIntersect(Runtime.toInt(dynargs.__get(0)), Runtime.toInt(dynargs.__get(1)), Runtime.toInt(dynargs.__get(2)), Runtime.toInt(dynargs.__get(3)));
				case 1303141392:
					return rectsIntersect(dynargs.__get(0), dynargs.__get(1));
				case 506068186:
					return getRect(dynargs.__get(0));
				case 1722775704:
					collectResource(Runtime.toDouble(dynargs.__get(0)), Runtime.toInt(dynargs.__get(1)));
					break;
				case 934919277:
					swapItems((MapStorage)dynargs.__get(0), Runtime.toInt(dynargs.__get(1)), Runtime.toInt(dynargs.__get(2)), Runtime.toInt(dynargs.__get(3)), Runtime.toInt(dynargs.__get(4)), Runtime.toInt(dynargs.__get(5)), Runtime.toInt(dynargs.__get(6)));
					break;
				case 1752641732:
					moveItem((MapStorage)dynargs.__get(0), Runtime.toInt(dynargs.__get(1)), Runtime.toInt(dynargs.__get(2)), Runtime.toInt(dynargs.__get(3)));
					break;
				case 701949644:
					abortUpgrade(Runtime.toDouble(dynargs.__get(0)), Runtime.toInt(dynargs.__get(1)));
					break;
				case 801545353:
					finishUpgrade(Runtime.toDouble(dynargs.__get(0)), Runtime.toInt(dynargs.__get(1)), Runtime.toBool(dynargs.__get(2)));
					break;
				case 1035783831:
					setUpgradeState(Runtime.toDouble(dynargs.__get(0)), Runtime.toInt(dynargs.__get(1)), Runtime.toBool(dynargs.__get(2)), Runtime.toBool(dynargs.__get(3)));
					break;
				case 420258526:
					deleteItem(Runtime.toInt(dynargs.__get(0)));
					break;
				case 858640895:
					abortCreateItem(Runtime.toDouble(dynargs.__get(0)), Runtime.toInt(dynargs.__get(1)));
					break;
				case 1831506018:
					finishCreateItem(Runtime.toDouble(dynargs.__get(0)), Runtime.toInt(dynargs.__get(1)), Runtime.toBool(dynargs.__get(2)));
					break;
				case 1819119819:
					spendCost(dynargs.__get(0), (ResourceChangeReason)dynargs.__get(1), Runtime.toInt(dynargs.__get(2)), Runtime.toBool(dynargs.__get(3)), Runtime.toBool(dynargs.__get(4)));
					break;
				case 162088831:
					collectHeroTombs();
					break;
				case 750043590:
					createHeroTomb(Runtime.toDouble(dynargs.__get(0)), dynargs.__get(1), Runtime.toInt(dynargs.__get(2)));
					break;
				case 567655377:
					return createHeroPlace(Runtime.toDouble(dynargs.__get(0)), Runtime.toInt(dynargs.__get(1)), Runtime.toInt(dynargs.__get(2)), Runtime.toInt(dynargs.__get(3)));
				case 1481475631:
					createItem(Runtime.toDouble(dynargs.__get(0)), Runtime.toString(dynargs.__get(1)), Runtime.toInt(dynargs.__get(2)), Runtime.toInt(dynargs.__get(3)), Runtime.toBool(dynargs.__get(4)), Runtime.toString(dynargs.__get(5)));
					break;
				default:
					return base.__hx_invokeField(@field, hash, dynargs);
			}
			return null;
		}

		/// <summary>
		/// Lists context as the only instance field, ahead of the base object's fields.
		/// </summary>
		public override void __hx_getFields(Array baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
	}
}
