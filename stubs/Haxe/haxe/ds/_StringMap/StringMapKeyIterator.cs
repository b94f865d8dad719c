// Stands in for the Haxe runtime (hxcs): walks the keys of a StringMap in insertion order.
namespace haxe.ds._StringMap
{
	public class StringMapKeyIterator
	{
		private readonly haxe.ds.StringMap map;

		private int i;

		public StringMapKeyIterator(haxe.ds.StringMap map)
		{
			this.map = map;
		}

		public bool hasNext()
		{
			return this.i < this.map.order.Count;
		}

		public string next()
		{
			return this.map.order[this.i++];
		}
	}
}
