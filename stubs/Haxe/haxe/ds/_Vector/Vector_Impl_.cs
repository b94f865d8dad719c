// Stands in for the Haxe standard library: haxe.ds.Vector (a native array) helpers.
namespace haxe.ds._Vector
{
	public class Vector_Impl_
	{
		public static haxe.root.Array<T> toArray<T>(T[] this1)
		{
			return new haxe.root.Array<T>((T[]) this1.Clone());
		}

		public static T[] fromArrayCopy<T>(haxe.root.Array<T> arr)
		{
			T[] r = new T[arr.length];
			for (int i = 0; i < r.Length; i++) r[i] = arr.__get(i);
			return r;
		}
	}
}
