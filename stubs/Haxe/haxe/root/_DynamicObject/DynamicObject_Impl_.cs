// Stands in for the Haxe runtime helpers of the DynamicObject abstract: new objects and sorted keys.
namespace haxe.root._DynamicObject
{
	public class DynamicObject_Impl_
	{
		/// <summary>
		/// A new object holding one field.
		/// </summary>
		public static object make(string key, object @value)
		{
			haxe.lang.DynamicObject o = new haxe.lang.DynamicObject();
			Reflect.setField(o, key, @value);
			return o;
		}

		/// <summary>
		/// The object's field names in ordinal order, so walks over it are the same on every run.
		/// </summary>
		public static Array<object> orderedKeys(object this1)
		{
			Array<object> keys = Reflect.fields(this1);
			System.Array.Sort<object>(keys.__a, 0, keys.length, System.Collections.Generic.Comparer<object>.Create((a, b) => string.CompareOrdinal((string) a, (string) b)));
			return keys;
		}
	}
}
