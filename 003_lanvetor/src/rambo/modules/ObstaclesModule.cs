using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Clearing an obstacle from the map: its level's clear cost is paid (or bought with "real"),
	/// its reward given, and the item removed.
	/// </summary>
	public class ObstaclesModule : HxObject
	{
		public Context context;

		public ObstaclesModule(EmptyObject empty)
		{
		}

		public ObstaclesModule(Context context)
		{
			this.context = context;
		}

		public virtual void clear(int itemId, double time, bool spendReal)
		{
			object item = context.mapStorage._get(new Array(new object[] { "items", Std.@string(itemId) }));
			if (item == null)
				throw HaxeException.wrap("Value is null! (no map item " + itemId + ")");
			string defId = Runtime.toString(Runtime.getField(item, "defId", 1461859584, true));
			object def = CastTools.to_ObstacleDef(context.defs._get(new Array(new object[] { "mapItems", defId })));
			object levelDef = ((Array)Runtime.getField(def, "levels", 609205871, true)).__get(Runtime.toInt(Runtime.getField(item, "level", 1919096196, false)));
			// A level's clearing terms stand under "clear", as ObstacleLevelDef reads them.
			object clear = Runtime.getField(levelDef, "clear", 1213952397, true);
			context.modules.restrictions.ensureRestrictionsMet(Runtime.getField(clear, "restriction", 996864012, false));
			context.modules.player.spendResources(Runtime.getField(clear, "cost", 1103412813, true), ResourceChangeReason.ObstacleClear(defId), spendReal);
			context.modules.player.addResources(Runtime.getField(clear, "reward", 186260335, false), ResourceChangeReason.ObstacleClear(defId));
			context.mapStorage.deleteItem(itemId);
			context.commandEvents.events.push(Event.ClearObstacle(defId));
		}
	}
}
