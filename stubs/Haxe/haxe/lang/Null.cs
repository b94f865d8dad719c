// Stands in for the Haxe runtime (hxcs): an optional basic value (Haxe Null<T>).
namespace haxe.lang
{
	public struct Null<T>
	{
		public readonly T @value;

		public readonly bool hasValue;

		public Null(T v, bool hasValue)
		{
			this.@value = v;
			this.hasValue = hasValue;
		}

		public static implicit operator Null<T>(T v)
		{
			return new Null<T>(v, true);
		}

		public object toDynamic()
		{
			return this.hasValue ? (object) this.@value : null;
		}
	}
}
