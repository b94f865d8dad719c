// Stands in for the Haxe standard library: the default haxe.Log.trace (value and position).
namespace haxe._Log
{
	public class TraceFunction : haxe.lang.Function
	{
		public TraceFunction() : base(2, 0)
		{
		}

		public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			object v = __fn_dyn1 == haxe.lang.Runtime.undefined ? (object) __fn_float1 : __fn_dyn1;
			object pos = __fn_dyn2 == haxe.lang.Runtime.undefined ? null : __fn_dyn2;
			// customParams in pos are not printed, unlike Haxe's default trace, which appends
			// them.
			string where = pos == null ? "" : haxe.lang.Runtime.toString(haxe.root.Reflect.field(pos, "fileName")) + ":" + haxe.lang.Runtime.toString(haxe.root.Reflect.field(pos, "lineNumber")) + ": ";
			System.Console.WriteLine(where + haxe.root.Std.@string(v));
			return null;
		}
	}
}
