// Stands in for the Haxe standard library: haxe.ds.Option, a value or none.
namespace haxe.ds
{
	public class Option : haxe.lang.ParamEnum
	{
		public static readonly string[] __hx_constructs = new string[]{"Some", "None"};

		public Option(int index, object[] @params) : base(index, @params)
		{
		}

		public static Option Some(object v)
		{
			return new Option(0, new object[]{v});
		}

		public static readonly Option None = new Option(1, null);

		public override string getTag()
		{
			return __hx_constructs[this.index];
		}
	}
}
