// Stands in for the Haxe standard library: haxe.ds.ArraySort, a stable sort.
namespace haxe.ds
{
	public class ArraySort
	{
		public static void sort(haxe.root.Array a, haxe.lang.Function cmp)
		{
			a.sort(cmp);
		}
	}
}
