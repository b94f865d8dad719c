// Stands in for the Haxe runtime (hxcs): haxe.ds.IntMap with its value type.
namespace haxe.ds
{
	public class IntMap<T> : IntMap
	{
		public IntMap()
		{
		}

		public void @set(int key, T @value)
		{
			base.@set(key, @value);
		}

		public new T @get(int key)
		{
			object v = base.@get(key);
			return v == null ? default(T) : (T) v;
		}
	}
}
