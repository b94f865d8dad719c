// Stands in for the Haxe runtime (hxcs): walks the values of a IntMap in insertion order.
namespace haxe.ds._IntMap
{
	public class IntMapValueIterator
	{
		private readonly haxe.ds.IntMap map;

		private int i;

		public IntMapValueIterator(haxe.ds.IntMap map)
		{
			this.map = map;
		}

		public bool hasNext()
		{
			return this.i < this.map.order.Count;
		}

		public object next()
		{
			return this.map.h[this.map.order[this.i++]];
		}
	}
}
