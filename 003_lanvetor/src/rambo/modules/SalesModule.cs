using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Timed sales of the definitions (sales, by id: each with a start time, a duration, sale
	/// prices of product values and of chests).
	/// </summary>
	public class SalesModule : HxObject
	{
		public Context context;

		public SalesModule(EmptyObject empty)
		{
		}

		public SalesModule(Context context)
		{
			this.context = context;
		}

		public virtual object getCurrentSale(double time)
		{
			object sales = context.defs._get(new Array(new object[] { "sales" }));
			if (sales == null)
				return null;
			Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(sales);
			for (int i = 0; i < ids.length; i++)
			{
				object sale = Reflect.field(sales, Runtime.toString(ids.__get(i)));
				double start = Runtime.toDouble(Reflect.field(sale, "startTime"));
				if (start <= time && time < start + Runtime.toDouble(Reflect.field(sale, "duration")))
					return sale;
			}
			return null;
		}

		public virtual object getCurrentChestSale(string defId, double time)
		{
			object sale = getCurrentSale(time);
			object chests = sale == null ? null : Reflect.field(sale, "chests");
			return chests == null ? null : Reflect.field(chests, defId);
		}
	}
}
