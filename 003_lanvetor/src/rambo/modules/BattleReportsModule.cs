using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// The player's battle reports (self.battleReports, an array of reports with an id, a type
	/// and a viewed flag), newest last and at most commonVariables.maxBattleReportsCount of them.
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

		public virtual Array getReports()
		{
			Array reports = (Array)context.storage._get(new Array(new object[] { "self", "battleReports" }));
			return reports ?? new Array<object>();
		}

		public virtual object getBattleReport(int id)
		{
			Array reports = getReports();
			for (int i = 0; i < reports.length; i++)
			{
				if (Runtime.toInt(Reflect.field(reports.__get(i), "id")) == id)
					return reports.__get(i);
			}
			return null;
		}

		public virtual void addReport(object report)
		{
			Array reports = (Array)elravan.core.CopyObject.copyObjectDynamic(getReports());
			reports.push(report);
			object max = context.defs._get(new Array(new object[] { "commonVariables", "maxBattleReportsCount" }));
			while (max != null && reports.length > Runtime.toInt(max))
				reports.shift();
			context.storage._set(new Array(new object[] { "self", "battleReports" }), reports);
		}

		public virtual void markReportsAsViewed(Array types)
		{
			Array reports = getReports();
			for (int i = 0; i < reports.length; i++)
			{
				if (types.indexOf(Reflect.field(reports.__get(i), "type"), null) >= 0 && !Runtime.toBool(Reflect.field(reports.__get(i), "viewed")))
					context.storage._set(new Array(new object[] { "self", "battleReports", Std.@string(i), "viewed" }), true);
			}
		}

		public virtual void removeReports(Array types)
		{
			Array reports = getReports();
			Array<object> kept = new Array<object>();
			for (int i = 0; i < reports.length; i++)
			{
				if (types.indexOf(Reflect.field(reports.__get(i), "type"), null) < 0)
					kept.push(reports.__get(i));
			}
			context.storage._set(new Array(new object[] { "self", "battleReports" }), kept);
		}
	}
}
