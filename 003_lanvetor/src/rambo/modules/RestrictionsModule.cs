/*
 * Decides whether a restriction object from the definitions is met by the player's stored state.
 * It checks the object's fields in a fixed order and reports the first one that fails.
 * areRestrictionsMet and ensureRestrictionsMet both delegate to getUnmetRestriction, the latter
 * throwing with the failing field's name; ResearchModule calls it before charging an upgrade.
 */
using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Checks a restriction of the definitions (player level, headquarters level, tutorial stage
	/// done, cell opened or captured, the cell named by its {id}) against the player's state; a missing restriction is met.
	/// </summary>
	public class RestrictionsModule : HxObject
	{
		public Context context;

		public RestrictionsModule(EmptyObject empty)
		{
		}

		public RestrictionsModule(Context context)
		{
			this.context = context;
		}

		public virtual bool areRestrictionsMet(object restriction)
		{
			return getUnmetRestriction(restriction) == null;
		}

		public virtual void ensureRestrictionsMet(object restriction)
		{
			string unmet = getUnmetRestriction(restriction);
			if (unmet != null)
				throw HaxeException.wrap("Restriction not met: " + unmet);
		}

		private int getInt(params object[] path)
		{
			object v = context.storage._get(new Array(path));
			// A missing stored value counts as 0, so any level restriction of 1 or more fails for
			// a building with no recorded level.
			return v == null ? 0 : Runtime.toInt(v);
		}

		/// <summary>
		/// The name of the first restriction not met, or null.
		/// </summary>
		public virtual string getUnmetRestriction(object restriction)
		{
			if (restriction == null)
				return null;
			// The player's level is derived from the stored exp through the player module, not
			// read from storage directly.
			if (Reflect.hasField(restriction, "playerLevel") && context.modules.player.getLevel(getInt("self", "player", "exp")) < Runtime.toInt(Reflect.field(restriction, "playerLevel")))
				return "playerLevel";
			if (Reflect.hasField(restriction, "headquarterLevel") && getInt("self", "levels", "headquarters") < Runtime.toInt(Reflect.field(restriction, "headquarterLevel")))
				return "headquarterLevel";
			if (Reflect.hasField(restriction, "academyLevel") && getInt("self", "levels", "academy") < Runtime.toInt(Reflect.field(restriction, "academyLevel")))
				return "academyLevel";
			if (Reflect.hasField(restriction, "tutorialStageDone"))
			{
				object done = context.storage._get(new Array(new object[] { "self", "tutorialStagesDone" }));
				string stage = Runtime.toString(Reflect.field(restriction, "tutorialStageDone"));
				// Completed tutorial stages are accepted in either form: an array of stage names,
				// or an object keyed by stage.
				bool isDone = done is Array ? ((Array)done).indexOf(stage, null) >= 0 : Reflect.hasField(done, stage);
				if (!isDone)
					return "tutorialStageDone";
			}
			// Here only an entry under openCells for the cell's id is needed. captureCell below
			// also needs that entry's takeoverTime to be set.
			if (Reflect.hasField(restriction, "openCell") && context.storage._get(new Array(new object[] { "self", "globalMap", "openCells", Runtime.toString(Reflect.field(Reflect.field(restriction, "openCell"), "id")) })) == null)
				return "openCell";
			if (Reflect.hasField(restriction, "captureCell"))
			{
				object cell = context.storage._get(new Array(new object[] { "self", "globalMap", "openCells", Runtime.toString(Reflect.field(Reflect.field(restriction, "captureCell"), "id")) }));
				if (cell == null || Reflect.field(cell, "takeoverTime") == null)
					return "captureCell";
			}
			return null;
		}
	}
}
