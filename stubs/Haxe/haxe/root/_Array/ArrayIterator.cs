// Stands in for the Haxe runtime (hxcs): the iterator an Array hands out.
namespace haxe.root._Array
{
	public class ArrayIterator
	{
		private readonly haxe.root.Array arr;

		private int i;

		public ArrayIterator(haxe.root.Array arr)
		{
			this.arr = arr;
		}

		public bool hasNext()
		{
			return this.i < this.arr.length;
		}

		public object next()
		{
			return this.arr.__get(this.i++);
		}
	}
}
