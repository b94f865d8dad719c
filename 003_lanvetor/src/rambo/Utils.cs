/*
 * StateMapStorage is a MapStorage that stores all map data in a DataStorage under a leading "map"
 * key and adds game rules on top of the base map operations. Those rules cover hero-place limits,
 * finishing builds and upgrades with optional paid speed-up, half refunds on aborted builds, and
 * experience and event reporting. Values come from context.defs and context.storage and are
 * checked for null, with a throw whenever a required one is absent. __hx_getField, __hx_setField
 * and __hx_invokeField expose the same members for lookup by field hash. Utils.formatTimeZone
 * turns a millisecond offset into a signed "±HH:MM" string.
 */
namespace rambo {
	/// <summary>
	/// The constructor taking EmptyObject skips setup; the other one runs the base MapStorage setup
	/// with ctx and then keeps ds.
	/// </summary>
	public class StateMapStorage : global::rambo.MapStorage {
		
		public StateMapStorage(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public StateMapStorage(global::elravan.core.DataStorage ds, global::rambo.Context ctx) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.StateMapStorage.__hx_ctor_rambo_StateMapStorage(this, ds, ctx);
		}
		
		
		public static void __hx_ctor_rambo_StateMapStorage(global::rambo.StateMapStorage __hx_this, global::elravan.core.DataStorage ds, global::rambo.Context ctx) {
			global::rambo.MapStorage.__hx_ctor_rambo_MapStorage(__hx_this, ctx);
			__hx_this.storage = ds;
		}
		
		
		/// <summary>
		/// Every _get, _set and _delete on this object is forwarded here with "map" prepended to
		/// the path.
		/// </summary>
		public global::elravan.core.DataStorage storage;
		
		/// <summary>
		/// True only when the map has an owner, that owner is the current user, and the map's id is
		/// the user's primary map. A map with no owner returns false before any other lookup.
		/// </summary>
		public virtual bool isPrimaryOwnedMap() {
			global::rambo.StateMapStorage self = this;
			bool result = default(bool);
			string owner = global::haxe.lang.Runtime.toString(this._get(new global::haxe.root.Array(new object[]{"owner"})));
			// Once an owner exists, a missing userId throws instead of returning false.
			if (!string.Equals(owner, default(string))) {
				string userId = global::haxe.lang.Runtime.toString(self.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
				if (!string.Equals(userId, default(string))) {
				} else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:19: characters 37-76)");
				}
				// A map owned by someone else returns false, so mapId and primaryMap are only
				// required to exist on the user's own maps.
				if (string.Equals(owner, userId)) {
					string mapId = global::haxe.lang.Runtime.toString(self._get(new global::haxe.root.Array(new object[]{"id"})));
					if (!string.Equals(mapId, default(string))) {
					} else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:21: characters 26-40)");
					}
					string primaryMap = global::haxe.lang.Runtime.toString(self.context.storage._get(new global::haxe.root.Array(new object[]{"self", "primaryMap"})));
					if (!string.Equals(primaryMap, default(string))) {
					} else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:21: characters 44-87)");
					}
					result = string.Equals(mapId, primaryMap);
				}
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Refuses to place a hero place when existing items of that type already reach the limit,
		/// then defers to the base placement. The limit source depends on whether this is the
		/// user's primary map.
		/// </summary>
		public override void createHeroPlace(double time, int itemId, int heroId, int x, int y, string ownerId) {
			object heroPlaceDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", "heroPlace"}));
			if (heroPlaceDef != null) {
			} else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:28: characters 18-76)");
			}
			
			int count = this.countItemsByType(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroPlaceDef, "type", 1292432058, true)));
			// On the primary map, the limit is the map-item limit for the type plus any
			// BuildingLimit perk for heroPlace.
			if (this.isPrimaryOwnedMap()) {
				int limit = this.getMapItemLimit(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroPlaceDef, "type", 1292432058, true)));
				limit += ((int) (this.context.modules.perks.getPerksValueFromSelf("BuildingLimit", "heroPlace")) );
				// The check is limit <= count: with limit 3 and a perk of 1, a fourth hero place
				// is allowed (count 3), but a fifth is refused (count 4).
				if (limit <= count) {
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Достигнуто максимальное количество построек типа ", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroPlaceDef, "type", 1292432058, true))), " на данном уровне штаба"));
				}
				
			} else {
				// On other maps, the limit comes from the global map for this map's id, with no
				// perk bonus.
				string mapId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "id"})));
				if (!string.Equals(mapId, default(string))) {
				} else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:40: characters 24-58)");
				}
				
				if (this.context.modules.globalMap.getHeroLimit(mapId) <= count) {
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Достигнуто максимальное количество построек типа ", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroPlaceDef, "type", 1292432058, true))), " для шахты "), mapId));
				}
				
			}
			
			// Runs only after the limit check passed.
			base.createHeroPlace(time, itemId, heroId, x, y, ownerId);
		}
		
		
		/// <summary>
		/// Completes an item upgrade, either now for a paid speed-up or only once its end time has
		/// passed. It reads the item from context.storage under map/items/itemId.
		/// </summary>
		public virtual void finishUpgrade(double time, int itemId, bool speedUp) {
			object mapItem = this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "items", global::haxe.root.Std.@string(((object) (itemId) ))}));
			if (mapItem != null) {
			} else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:49: characters 22-67)");
			}
			
			// Any state other than upgrade is rejected, so an idle or building item cannot be
			// finished here.
			if (!string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(mapItem, "state", 67859985, true), "stateId", 912399436, true)), "upgrade")) {
				throw global::haxe.lang.HaxeException.wrap("not in upgrade state");
			}
			
			double endTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(mapItem, "state", 67859985, true), "endTime", 790726024, true);
			// A speed-up completes at the current time and charges "real" resources based on the
			// remaining time and the full upgrade duration of the current level.
			if (speedUp) {
				object mapItemDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true))}));
				if (mapItemDef != null) {
				} else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:56: characters 22-70)");
				}
				
				endTime = time;
				object levelDef = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(mapItemDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(mapItem, "level", 1919096196, true)) ));
				object upgradeParams = default(object);
				if (global::haxe.root.Reflect.hasField(levelDef, "upgrade")) {
					upgradeParams = global::haxe.lang.Runtime.getField(levelDef, "upgrade", 1664201884, true);
				}
				 else {
					throw global::haxe.lang.HaxeException.wrap("Field \"upgrade\" is missing");
				}
				
				// Remaining time is the stored endTime minus time, truncated to int; the duration
				// comes from levels[level].upgrade.
				int timeUnits = this.context.modules.resourceExchange.exchangeTime(((int) ((global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(mapItem, "state", 67859985, true), "endTime", 790726024, true) - time)) ), ((int) (global::haxe.lang.Runtime.getField_f(upgradeParams, "duration", 344854356, true)) ));
				global::rambo.ResourceChangeReason reason = global::rambo.ResourceChangeReason.MapItemUpgradeSpeedup(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true)));
				this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.@make("real", ((object) (timeUnits) )), reason, default(object));
			}
			 else if (endTime > time) {
				throw global::haxe.lang.HaxeException.wrap("wrong time to upgrade");
			}
			
			// A normal finish passes the stored endTime and a speed-up passes the current time, so
			// the recorded completion time differs between the two paths.
			this.completeUpgradeItem(endTime, mapItem);
		}
		
		
		/// <summary>
		/// Completes a construction, either as a paid speed-up now or only once its end time has
		/// passed. The item is read through this._get, so its path is map/items/itemId.
		/// </summary>
		public virtual void finishCreateItem(double time, int itemId, bool speedUp) {
			object itemState = this._get(new global::haxe.root.Array(new object[]{"items", global::haxe.root.Std.@string(((object) (itemId) ))}));
			if (itemState != null) {
			} else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:70: characters 22-47)");
			}
			
			if (!string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(itemState, "state", 67859985, true), "stateId", 912399436, true)), "building")) {
				throw global::haxe.lang.HaxeException.wrap("not in building state");
			}
			
			double endTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(itemState, "state", 67859985, true), "endTime", 790726024, true);
			if (speedUp) {
				object mapItemDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemState, "defId", 1461859584, true))}));
				if (mapItemDef != null) {
				} else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:76: characters 22-70)");
				}
				
				endTime = time;
				rambo.modules.ResourceExchangeModule exchange = this.context.modules.resourceExchange;
				// Remaining time is truncated to a whole number before being passed on as a
				// double.
				double remainingTime = ((int) (((global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(itemState, "state", 67859985, true), "endTime", 790726024, true) - time))) );
				double buildDuration = default(double);
				if (global::haxe.root.Reflect.hasField(mapItemDef, "buildDuration")) {
					buildDuration = ((double) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(mapItemDef, "buildDuration", 257852578, true))) );
				}
				 else {
					throw global::haxe.lang.HaxeException.wrap("Field \"buildDuration\" is missing");
				}
				
				int timeUnits = exchange.exchangeTime(remainingTime, buildDuration);
				global::rambo.ResourceChangeReason reason = global::rambo.ResourceChangeReason.MapItemBuildSpeedup(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemState, "defId", 1461859584, true)));
				this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.@make("real", ((object) (timeUnits) )), reason, default(object));
			}
			 else if (endTime > time) {
				throw global::haxe.lang.HaxeException.wrap("wrong time to build");
			}
			
			// buildExp must be defined for the item type, or the method throws after any speed-up
			// payment has been made.
			object buildCostExp = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemState, "defId", 1461859584, true)), "buildExp"}));
			int exp = 0;
			if (buildCostExp != null) {
				exp = global::haxe.lang.Runtime.toInt(buildCostExp);
			}
			 else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:84: characters 18-75)");
			}
			
			this.context.modules.player.addExp(exp, global::rambo.ResourceChangeReason.MapItemBuildComplete(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemState, "defId", 1461859584, true))));
			// Moves the item to stateId idle with endTime reset to 0, keeping the completion time
			// in the other numeric field.
			this.context.mapStorage.setMapItemState(itemState, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{endTime, 0}));
			this.context.commandEvents.events.push(global::rambo.Event.BuildMapItem(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(itemState, "defId", 1461859584, true))));
		}
		
		
		/// <summary>
		/// Awards the upgrade experience of the item's current level, marks it idle at the given
		/// time, raises its level by one and reports the upgrade.
		/// </summary>
		public override void completeUpgradeItem(double time, object mapItem) {
			object mapItemDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true))}));
			if (mapItemDef != null) {
			} else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:96: characters 18-66)");
			}
			
			rambo.modules.PlayerModule player = this.context.modules.player;
			// levels is indexed by the level being upgraded from: an item at level 2 reads
			// levels[2].upgrade.
			object levelDef = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(mapItemDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(mapItem, "level", 1919096196, true)) ));
			object upgradeParams = default(object);
			if (global::haxe.root.Reflect.hasField(levelDef, "upgrade")) {
				upgradeParams = global::haxe.lang.Runtime.getField(levelDef, "upgrade", 1664201884, true);
			}
			 else {
				throw global::haxe.lang.HaxeException.wrap("Field \"upgrade\" is missing");
			}
			
			player.addExp(((int) (global::haxe.lang.Runtime.getField_f(upgradeParams, "exp", 5049501, true)) ), global::rambo.ResourceChangeReason.MapItemUpgradeComplete(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true))));
			// endTime is cleared to 0, and the time argument is recorded as when the item became
			// idle.
			this.context.mapStorage.setMapItemState(mapItem, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{time, 0}));
			// The new level is computed from the level read off mapItem, so it is always one above
			// the level used for the experience lookup.
			this.context.mapStorage.changeItemLevel(((int) (global::haxe.lang.Runtime.getField_f(mapItem, "itemId", 151629774, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(mapItem, "level", 1919096196, true)) ) + 1);
			this.context.commandEvents.events.push(global::rambo.Event.UpgradeMapItem(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true)), ((int) (global::haxe.lang.Runtime.getField_f(mapItem, "level", 1919096196, true)) )));
		}
		
		
		/// <summary>
		/// Cancels a construction through the base class, then refunds half of the item type's
		/// defined build cost.
		/// </summary>
		public override void abortCreateItem(double time, int itemId) {
			object mapItem = this._get(new global::haxe.root.Array(new object[]{"items", global::haxe.root.Std.@string(((object) (itemId) ))}));
			if (mapItem != null) {
			} else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:112: characters 22-47)");
			}
			
			base.abortCreateItem(time, itemId);
			object buildCostDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true)), "buildCost"}));
			if (buildCostDef != null) {
			} else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:116: characters 19-77)");
			}
			
			// The refund is the defined build cost scaled by 0.5, not what was actually paid.
			object buildCost = global::rambo.ResourceTools.mul(buildCostDef, 0.5);
			this.context.modules.player.addResources(buildCost, global::rambo.ResourceChangeReason.MapItemBuildAbort(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true))));
		}
		
		
		/// <summary>
		/// unshift changes the caller's array, so each call needs a fresh path array; reusing one
		/// would prepend "map" again on every call.
		/// </summary>
		public override object _get(global::haxe.root.Array path) {
			path.unshift("map");
			return this.storage._get(path);
		}
		
		
		/// <summary>
		/// Writes go to the same "map" subtree that _get reads from.
		/// </summary>
		public override void _set(global::haxe.root.Array path, object value) {
			path.unshift("map");
			this.storage._set(path, value);
		}
		
		
		/// <summary>
		/// Deletes use the same "map" prefix and have the same rule about fresh path arrays.
		/// </summary>
		public override void _delete(global::haxe.root.Array path) {
			path.unshift("map");
			this.storage._delete(path);
		}
		
		
		/// <summary>
		/// Dynamic assignment by field hash: the storage case replaces the backing DataStorage, and
		/// every other hash goes to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1151917883:
				{
					this.storage = ((global::elravan.core.DataStorage) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic read by field hash: method hashes return a bound closure, the storage hash
		/// returns the field, and anything else goes to the base.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 344866959:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "isPrimaryOwnedMap", 344866959)) );
				}
				
				
				case 567655377:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "createHeroPlace", 567655377)) );
				}
				
				
				case 801545353:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "finishUpgrade", 801545353)) );
				}
				
				
				case 858640895:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "abortCreateItem", 858640895)) );
				}
				
				
				case 1058653591:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "_get", 1058653591)) );
				}
				
				
				case 1059250339:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "_set", 1059250339)) );
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 1498403274:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "_delete", 1498403274)) );
				}
				
				
				case 1610085270:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "completeUpgradeItem", 1610085270)) );
				}
				
				
				case 1831506018:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "finishCreateItem", 1831506018)) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic call by field hash. isPrimaryOwnedMap, finishUpgrade and finishCreateItem are
		/// called directly with arguments converted from dynargs.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 344866959:
				{
					return this.isPrimaryOwnedMap();
				}
				
				
				// These methods go through the generic slow call path instead of having their
				// arguments unpacked here.
				case 567655377:
				case 858640895:
				case 1058653591:
				case 1059250339:
				case 1498403274:
				case 1610085270:
				{
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 801545353:
				{
					this.finishUpgrade(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2)));
					break;
				}
				
				
				case 1831506018:
				{
					this.finishCreateItem(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2)));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			// Reached only after finishUpgrade or finishCreateItem, which return nothing, so the
			// dynamic call yields null.
			return default(object);
		}
		
		
		/// <summary>
		/// Adds this class's own field before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("storage");
			base.__hx_getFields(baseArr);
		}
		
	}
}


namespace rambo {
	public class Utils : global::haxe.lang.HxObject {
		
		public Utils(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public Utils() {
			global::rambo.Utils.__hx_ctor_rambo_Utils(this);
		}
		
		
		public static void __hx_ctor_rambo_Utils(global::rambo.Utils __hx_this) {
		}
		
		
		/// <summary>
		/// Formats an offset in milliseconds as a sign, two or more hour digits, a colon and two
		/// minute digits. For example, -19800000 becomes -05:30. Leftover seconds are dropped.
		/// </summary>
		public static string formatTimeZone(int offsetMs) {
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			double time = ((double) (offsetMs) ) / 1000;
			bool isPositive = time >= 0;
			// The offset is rounded to whole seconds after the sign is taken. For example, -400 ms
			// becomes 0.
			time = global::haxe.root.Math.round(global::System.Math.Abs(time));
			// A value that rounds to zero always prints as +00:00, never -00:00.
			if (time == 0) {
				isPositive = true;
			}
			
			sb.Append(((char) (((isPositive) ? 43 : 45) ) ));
			// For example, 19800 seconds gives 5 hours and (19800 % 3600) / 60 = 30 minutes. Hours
			// are not capped, so 100 hours prints as three digits.
			int hours = ((int) (global::System.Math.Floor(time / 3600)) );
			int minutes = ((int) (global::System.Math.Floor((time % 3600) / 60)) );
			// Pads to two digits only below 10; larger values are appended as they are.
			if (hours < 10) {
				sb.Append('0');
			}
			
			sb.Append(global::haxe.root.Std.@string(((object) (hours) )));
			sb.Append(':');
			if (minutes < 10) {
				sb.Append('0');
			}
			
			sb.Append(global::haxe.root.Std.@string(((object) (minutes) )));
			return sb.ToString();
		}
		
	}
}
