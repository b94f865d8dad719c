/*
 * Mirrors the mercenary center's level into self.levels.mercenaryCenter as map items change, so
 * other code can read that level from storage. It receives each added, removed or changed item
 * through IMapChangeListener. Only items with a mapItems definition that
 * CastTools.as_MercenaryCenter accepts are counted.
 */
using haxe.lang;
using haxe.root;

namespace rambo.modules._HeroesModule
{
	/// <summary>
	/// Keeps self.levels.mercenaryCenter in step with the mercenary center on the map: its level
	/// when built or upgraded, removed with it.
	/// </summary>
	public class MercenaryCenterLevelListener : HxObject, IMapChangeListener
	{
		public elravan.core.DataStorage storage;

		public elravan.core.DataStorage defs;

		public MercenaryCenterLevelListener(EmptyObject empty)
		{
		}

		public MercenaryCenterLevelListener(elravan.core.DataStorage storage, elravan.core.DataStorage defs)
		{
			this.storage = storage;
			this.defs = defs;
		}

		private bool isMercenaryCenter(object item)
		{
			object def = defs._get(new Array(new object[] { "mapItems", Runtime.toString(Runtime.getField(item, "defId", 1461859584, true)) }));
			return def != null && CastTools.as_MercenaryCenter(item) != null;
		}

		public virtual void itemAdded(object item)
		{
			if (isMercenaryCenter(item))
				storage._set(new Array(new object[] { "self", "levels", "mercenaryCenter" }), Runtime.toInt(Runtime.getField(item, "level", 1919096196, false)));
		}

		public virtual void itemRemoved(object item)
		{
			if (isMercenaryCenter(item))
				storage._delete(new Array(new object[] { "self", "levels", "mercenaryCenter" }));
		}

		public virtual void itemLevelChanged(object item, int oldLevel)
		{
			// A level change rewrites the stored level the same way an add does, and state changes
			// leave it untouched.
			itemAdded(item);
		}

		public virtual void itemStateChanged(object item, object oldState)
		{
		}
	}
}
