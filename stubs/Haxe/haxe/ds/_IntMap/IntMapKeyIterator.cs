// Stands in for the Haxe runtime (hxcs): walks the keys of a IntMap in insertion order.
namespace haxe.ds._IntMap
{
	public class IntMapKeyIterator
	{
		private readonly haxe.ds.IntMap map;

		private int i;

		public IntMapKeyIterator(haxe.ds.IntMap map)
		{
			this.map = map;
		}

		public bool hasNext()
		{
			return this.i < this.map.order.Count;
		}

		public object next()
		{
			return this.map.order[this.i++];
		}
	}
}
