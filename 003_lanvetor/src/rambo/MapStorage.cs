/*
 * Manages the items stored under a map's "items" object, keyed by item id, along with the map's
 * lastItemId counter. Creation, building, aborting, upgrading and deletion all go through _get,
 * _set and _delete, and the item definitions come from context.defs. Adding and deleting check
 * ownership first. Adding and level changes keep the headquarters level record in step. Every add,
 * removal, level change and state change is then announced to the registered listeners, in the
 * order they registered.
 */
using haxe.lang;
using haxe.root;

namespace rambo
{
	/// <summary>
	/// The items of a map (items.&lt;itemId&gt;: itemId, defId, level, coords, state, slotId) and
	/// their life: building, upgrading, levels and removal. Paths are relative to the map; a
	/// subclass says where the map is kept. Registered listeners hear of every added or removed
	/// item and every level or state change.
	/// </summary>
	public class MapStorage : HxObject
	{
		/// <summary>
		/// Supplies the item definitions, the player's own storage and the
		/// validateStorageModification flag.
		/// </summary>
		public Context context;

		public Array<object> listeners;

		/// <summary>
		/// This constructor sets nothing. __hx_ctor_rambo_MapStorage must run to set context and
		/// listeners before any other member is used.
		/// </summary>
		public MapStorage(EmptyObject empty)
		{
		}

		public static void __hx_ctor_rambo_MapStorage(MapStorage __hx_this, Context ctx)
		{
			__hx_this.context = ctx;
			__hx_this.listeners = new Array<object>();
		}

		/// <summary>
		/// The base storage accessors throw, and every method here depends on them, so a subclass
		/// has to override all three.
		/// </summary>
		public virtual object _get(Array path)
		{
			throw HaxeException.wrap("not implemented");
		}

		public virtual void _set(Array path, object value)
		{
			throw HaxeException.wrap("not implemented");
		}

		public virtual void _delete(Array path)
		{
			throw HaxeException.wrap("not implemented");
		}

		public virtual void addChangeListener(rambo.modules.IMapChangeListener listener)
		{
			listeners.push(listener);
		}

		/// <summary>
		/// Fails with an exception instead of returning null when the id is not stored under items.
		/// </summary>
		private object getItem(int itemId)
		{
			object item = _get(new Array(new object[] { "items", Std.@string(itemId) }));
			if (item == null)
				throw HaxeException.wrap("No map item " + itemId);
			return item;
		}

		/// <summary>
		/// Resolves mapItems.&lt;defId&gt; from the definitions and throws when the item names an
		/// unknown definition.
		/// </summary>
		private object getDef(object item)
		{
			object def = context.defs._get(new Array(new object[] { "mapItems", Runtime.toString(Runtime.getField(item, "defId", 1461859584, true)) }));
			if (def == null)
				throw HaxeException.wrap("Unknown map item " + Runtime.toString(Runtime.getField(item, "defId", 1461859584, true)));
			return def;
		}

		/// <summary>
		/// Reserves and returns the next id: a missing lastItemId gives 1, and a stored 7 gives 8.
		/// The counter is written on every call, so even an unused id is consumed.
		/// </summary>
		public virtual int getNextItemId()
		{
			object last = _get(new Array(new object[] { "lastItemId" }));
			int id = (last == null ? 0 : Runtime.toInt(last)) + 1;
			_set(new Array(new object[] { "lastItemId" }), id);
			return id;
		}

		/// <summary>
		/// Refuses to add or remove items of a map owned by another player while the context
		/// validates storage changes.
		/// </summary>
		private void ensureModifiable()
		{
			if (!context.validateStorageModification)
				return;
			// A map with no owner value is treated as modifiable.
			string owner = Runtime.toString(_get(new Array(new object[] { "owner" })));
			if (owner != null && owner != Runtime.toString(context.storage._get(new Array(new object[] { "self", "userId" }))))
				throw HaxeException.wrap("The map of another player can't be changed");
		}

		/// <summary>
		/// The order matters: the ownership check comes first, then the store, then the
		/// headquarters record, then the listeners, so listeners only hear of an item that is
		/// already stored.
		/// </summary>
		public virtual void addItem(int itemId, object item)
		{
			ensureModifiable();
			_set(new Array(new object[] { "items", Std.@string(itemId) }), item);
			updateLevelRecord(item);
			for (int i = 0; i < listeners.length; i++)
				((rambo.modules.IMapChangeListener)listeners.__get(i)).itemAdded(item);
		}

		/// <summary>
		/// The item is fetched before deletion so listeners receive it. A missing id throws before
		/// anything changes.
		/// </summary>
		public virtual void deleteItem(int itemId)
		{
			ensureModifiable();
			object item = getItem(itemId);
			_delete(new Array(new object[] { "items", Std.@string(itemId) }));
			for (int i = 0; i < listeners.length; i++)
				((rambo.modules.IMapChangeListener)listeners.__get(i)).itemRemoved(item);
		}

		/// <summary>
		/// There is no ownership check here. The old level is read before the write so listeners
		/// can compare it with the new one.
		/// </summary>
		public virtual void changeItemLevel(int itemId, int level)
		{
			object item = getItem(itemId);
			int oldLevel = Runtime.toInt(Runtime.getField(item, "level", 1919096196, true));
			_set(new Array(new object[] { "items", Std.@string(itemId), "level" }), level);
			updateLevelRecord(item);
			for (int i = 0; i < listeners.length; i++)
				((rambo.modules.IMapChangeListener)listeners.__get(i)).itemLevelChanged(item, oldLevel);
		}

		/// <summary>
		/// The item is located by its own itemId field. The state is written without validation,
		/// and listeners get both the item and its previous state.
		/// </summary>
		public virtual void setMapItemState(object item, object state)
		{
			object oldState = Runtime.getField(item, "state", 67859985, false);
			_set(new Array(new object[] { "items", Std.@string(Runtime.toInt(Runtime.getField(item, "itemId", 151629774, true))), "state" }), state);
			for (int i = 0; i < listeners.length; i++)
				((rambo.modules.IMapChangeListener)listeners.__get(i)).itemStateChanged(item, oldState);
		}

		/// <summary>
		/// The headquarters' level is also the player's (self.levels.headquarters), which
		/// restrictions check.
		/// </summary>
		private void updateLevelRecord(object item)
		{
			// The player's headquarters level is copied only for a headquarters-type definition on
			// a StateMapStorage that reports itself as the primary owned map.
			if (Runtime.toString(Runtime.getField(getDef(item), "type", 1292432058, true)) == "headquarters" && this is StateMapStorage && ((StateMapStorage)this).isPrimaryOwnedMap())
				context.storage._set(new Array(new object[] { "self", "levels", "headquarters" }), Runtime.getField(item, "level", 1919096196, true));
		}

		/// <summary>
		/// Returns 0 for a map with no items. Every item's definition is resolved, so a stored item
		/// with an unknown defId makes the count throw.
		/// </summary>
		public virtual int countItemsByType(string type)
		{
			object items = _get(new Array(new object[] { "items" }));
			if (items == null)
				return 0;
			int n = 0;
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			for (int i = 0; i < ids.length; i++)
			{
				object def = getDef(Reflect.field(items, Runtime.toString(ids.__get(i))));
				if (Runtime.toString(Runtime.getField(def, "type", 1292432058, true)) == type)
					n++;
			}
			return n;
		}

		/// <summary>
		/// Returns the first item, in ordered-key order, whose definition casts to HeadquartersDef,
		/// or null if there is none.
		/// </summary>
		public virtual object getHeadquarters()
		{
			object items = _get(new Array(new object[] { "items" }));
			if (items == null)
				return null;
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			for (int i = 0; i < ids.length; i++)
			{
				object item = Reflect.field(items, Runtime.toString(ids.__get(i)));
				if (CastTools.as_HeadquartersDef(getDef(item)) != null)
					return item;
			}
			return null;
		}

		/// <summary>
		/// How many items of a type the headquarters' level allows (mapItemsAmount); a type it
		/// does not list, or a map without headquarters, has no limit.
		/// </summary>
		public virtual int getMapItemLimit(string type)
		{
			object hq = getHeadquarters();
			if (hq == null)
				return int.MaxValue;
			// The headquarters level indexes its definition's levels. For example, at level 2 with
			// levels[2].mapItemsAmount = {tower: 3}, towers are limited to 3 and every other type
			// is unlimited.
			object levelDef = ((Array)Runtime.getField(getDef(hq), "levels", 609205871, true)).__get(Runtime.toInt(Runtime.getField(hq, "level", 1919096196, true)));
			object amounts = Runtime.getField(levelDef, "mapItemsAmount", 1109118140, false);
			if (amounts == null || !Reflect.hasField(amounts, type))
				return int.MaxValue;
			return Runtime.toInt(Reflect.field(amounts, type));
		}

		private static object makeItem(int itemId, string defId, int x, int y, string slotId)
		{
			// Builds a new item at level 0 with its position. slotId is set only when it is given.
			object position = new DynamicObject(new int[] { }, new object[] { }, new int[] { 120, 121 }, new double[] { x, y });
			object item = new DynamicObject(new int[] { 1216652318, 1461859584 }, new object[] { position, defId }, new int[] { 151629774, 1919096196 }, new double[] { itemId, 0 });
			if (slotId != null)
				Runtime.setField(item, "slotId", 1946687865, slotId);
			return item;
		}

		private static object makeState(string stateId, double startTime, double endTime)
		{
			// Builds a state record holding stateId, startTime and endTime.
			return new DynamicObject(new int[] { 912399436 }, new object[] { stateId }, new int[] { 99632527, 790726024 }, new double[] { startTime, endTime });
		}

		/// <summary>
		/// Places a new item at level "level": its restriction must be met and the headquarters
		/// must allow one more of its type; spendCost is paid, then the item is building until
		/// time + buildDuration.
		/// </summary>
		public virtual void createItem(double time, string defId, int x, int y, object resCost, bool spendReal, Function spendCost, Function ensureRestrictionsMet, int level, string slotId)
		{
			// Every check and the payment happen before an id is reserved or anything is stored,
			// so a failure leaves lastItemId and the items untouched.
			object def = context.defs._get(new Array(new object[] { "mapItems", defId }));
			if (def == null)
				throw HaxeException.wrap("Unknown map item " + defId);
			if (Reflect.hasField(def, "restriction"))
				ensureRestrictionsMet.__hx_invoke1_o(0.0, Runtime.getField(def, "restriction", 996864012, true));
			string type = Runtime.toString(Runtime.getField(def, "type", 1292432058, true));
			// The limit counts existing items: with 3 towers and a limit of 3, a fourth is
			// refused.
			if (countItemsByType(type) >= getMapItemLimit(type))
				throw HaxeException.wrap("Map item limit reached for " + type);
			int duration = Reflect.hasField(def, "buildDuration") ? Runtime.toInt(Runtime.getField(def, "buildDuration", 257852578, true)) : 0;
			// spendCost receives the cost, the reason, the duration, false for not instant, and
			// spendReal.
			spendCost.__hx_invokeDynamic(new Array<object>(new object[] { resCost, ResourceChangeReason.MapItemBuildStart(defId), duration, false, spendReal }));
			object item = makeItem(0, defId, x, y, slotId);
			int itemId = getNextItemId();
			Runtime.setField_f(item, "itemId", 151629774, itemId);
			Runtime.setField_f(item, "level", 1919096196, level);
			// For example, time 100 with buildDuration 30 gives building from 100 to 130. Without
			// a buildDuration the state ends at its start.
			Runtime.setField(item, "state", 67859985, makeState("building", time, time + duration));
			addItem(itemId, item);
		}

		public virtual void createHeroPlace(double time, int itemId, int heroId, int x, int y, string ownerId)
		{
			// Uses the caller's id and sets lastItemId to it directly. It applies no cost or limit
			// check, and the item starts idle with an endTime of 0.
			object item = makeItem(itemId, "heroPlace", x, y, null);
			Runtime.setField(item, "state", 67859985, makeState("idle", time, 0));
			Runtime.setField_f(item, "heroId", 138734197, heroId);
			if (ownerId != null)
				Runtime.setField(item, "ownerId", 896764654, ownerId);
			_set(new Array(new object[] { "lastItemId" }), itemId);
			addItem(itemId, item);
		}

		/// <summary>
		/// Stops a building before its end time; the item is removed.
		/// </summary>
		public virtual void abortCreateItem(double time, int itemId)
		{
			object item = getItem(itemId);
			object state = Runtime.getField(item, "state", 67859985, true);
			if (Runtime.toString(Runtime.getField(state, "stateId", 912399436, true)) != "building")
				throw HaxeException.wrap("not in building state");
			// With endTime 130, an abort at time 120 goes ahead, while one at 130 or later throws.
			if (Runtime.getField_f(state, "endTime", 790726024, true) <= time)
				throw HaxeException.wrap("can't abort, already built");
			deleteItem(itemId);
		}

		/// <summary>
		/// Starts an upgrade of an idle item to its next level: the upgrade's restriction must be
		/// met, a generator's resources are collected first, spendCost is paid; an instant upgrade
		/// completes at once.
		/// </summary>
		public virtual void setUpgradeState(double time, int itemId, bool instantly, bool spendReal, Function spendCost, Function collectResource, Function ensureRestrictionsMet)
		{
			object item = getItem(itemId);
			if (Runtime.toString(Runtime.getField(Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) != "idle")
				throw HaxeException.wrap("not in idle state");
			object def = getDef(item);
			Array levels = (Array)Runtime.getField(def, "levels", 609205871, true);
			int level = Runtime.toInt(Runtime.getField(item, "level", 1919096196, true));
			object levelDef = levels.__get(level);
			// The next level must exist: with 3 levels, an item at level 1 can go to 2, but an
			// item at level 2 throws.
			if (level + 1 >= levels.length || !Reflect.hasField(levelDef, "upgrade"))
				throw HaxeException.wrap("max level reached");
			object upgrade = Runtime.getField(levelDef, "upgrade", 1664201884, true);
			if (Reflect.hasField(upgrade, "restriction"))
				ensureRestrictionsMet.__hx_invoke1_o(0.0, Runtime.getField(upgrade, "restriction", 996864012, true));
			// A resource generator's output is collected before the cost is paid and before the
			// state changes.
			if (CastTools.is_ResGeneratorDef(def))
				collectResource.__hx_invokeDynamic(new Array<object>(new object[] { time, itemId }));
			string defId = Runtime.toString(Runtime.getField(item, "defId", 1461859584, true));
			int duration = Runtime.toInt(Runtime.getField(upgrade, "duration", 344854356, true));
			ResourceChangeReason reason = instantly ? ResourceChangeReason.MapItemUpgradeInstant(defId) : ResourceChangeReason.MapItemUpgradeStart(defId);
			spendCost.__hx_invokeDynamic(new Array<object>(new object[] { Runtime.getField(upgrade, "cost", 1103412813, true), reason, duration, instantly, spendReal }));
			// An instant upgrade records an "upgrade" state that starts and ends now, then
			// completes at once. Listeners therefore hear two state changes and a level change.
			if (instantly)
			{
				setMapItemState(item, makeState("upgrade", time, time));
				completeUpgradeItem(time, item);
			}
			else
			{
				setMapItemState(item, makeState("upgrade", time, time + duration));
			}
		}

		/// <summary>
		/// This does not check the state or the time. The state goes to idle first, then the level
		/// is raised by one from the level stored on the item.
		/// </summary>
		public virtual void completeUpgradeItem(double time, object mapItem)
		{
			setMapItemState(mapItem, makeState("idle", time, 0));
			changeItemLevel(Runtime.toInt(Runtime.getField(mapItem, "itemId", 151629774, true)), Runtime.toInt(Runtime.getField(mapItem, "level", 1919096196, true)) + 1);
		}
	}
}
