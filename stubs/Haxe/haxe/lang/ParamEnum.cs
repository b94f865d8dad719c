// Stands in for the Haxe runtime (hxcs): base of generated enums whose cases carry values.
namespace haxe.lang
{
	public class ParamEnum : Enum
	{
		public readonly haxe.root.Array @params;

		public ParamEnum(int index, object[] @params) : base(index)
		{
			this.@params = @params == null ? null : new haxe.root.Array<object>(@params);
		}

		public ParamEnum(int index, haxe.root.Array @params) : base(index)
		{
			this.@params = @params;
		}

		public override haxe.root.Array getParams()
		{
			return this.@params ?? new haxe.root.Array<object>();
		}

		public override string ToString()
		{
			if (this.@params == null || this.@params.length == 0) return this.getTag();
			return this.getTag() + "(" + this.@params.join(",") + ")";
		}
	}
}
