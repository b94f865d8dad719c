using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// The player's battle reports (self.battleReports, an object of reports by their id, each with
	/// a type and a viewed flag), at most commonVariables.maxBattleReportsCount of them, the oldest
	/// dropped first.
	/// </summary>
	public class BattleReportsModule : HxObject
	{
		public Context context;

		public BattleReportsModule(EmptyObject empty)
		{
		}

		public BattleReportsModule(Context context)
		{
			this.context = context;
		}

		/// <summary>
		/// The reports, oldest (lowest id) first.
		/// </summary>
		public virtual Array getReports()
		{
			Array<object> reports = new Array<object>();
			foreach (int id in getIds())
				reports.push(Reflect.field(storedReports(), Std.@string(id)));
			return reports;
		}

		public virtual object getBattleReport(int id)
		{
			return Reflect.field(storedReports(), Std.@string(id));
		}

		/// <summary>
		/// Stores the report under the id after the highest one held.
		/// </summary>
		public virtual void addReport(object report)
		{
			var ids = getIds();
			int id = ids.Count == 0 ? 1 : ids[ids.Count - 1] + 1;
			Reflect.setField(report, "id", id);
			context.storage._set(new Array(new object[] { "self", "battleReports", Std.@string(id) }), report);
			object max = context.defs._get(new Array(new object[] { "commonVariables", "maxBattleReportsCount" }));
			ids.Add(id);
			for (int i = 0; max != null && ids.Count - i > Runtime.toInt(max); i++)
				context.storage._delete(new Array(new object[] { "self", "battleReports", Std.@string(ids[i]) }));
		}

		public virtual void markReportsAsViewed(Array types)
		{
			foreach (int id in getIds())
			{
				object report = getBattleReport(id);
				if (types.indexOf(Reflect.field(report, "type"), null) >= 0 && !Runtime.toBool(Reflect.field(report, "viewed")))
					context.storage._set(new Array(new object[] { "self", "battleReports", Std.@string(id), "viewed" }), true);
			}
		}

		public virtual void removeReports(Array types)
		{
			foreach (int id in getIds())
			{
				if (types.indexOf(Reflect.field(getBattleReport(id), "type"), null) >= 0)
					context.storage._delete(new Array(new object[] { "self", "battleReports", Std.@string(id) }));
			}
		}

		private object storedReports()
		{
			return context.storage._get(new Array(new object[] { "self", "battleReports" })) ?? new DynamicObject();
		}

		private System.Collections.Generic.List<int> getIds()
		{
			var ids = new System.Collections.Generic.List<int>();
			Array fields = Reflect.fields(storedReports());
			for (int i = 0; i < fields.length; i++)
				ids.Add(Runtime.toInt(Std.parseInt(Runtime.toString(fields.__get(i)))));
			ids.Sort();
			return ids;
		}
	}
}
