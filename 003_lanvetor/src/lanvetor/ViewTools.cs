/*
 * Turns raw dynamic values into typed C# values for the definition views, and keeps a null input
 * as null instead of coercing it. The scalar helpers return nullable results. toView and toDict
 * wrap non-null input through a factory or constructor supplied by the caller. toArray copies a
 * runtime array element by element through a converter.
 */
using System;
using System.Collections.Generic;

namespace lanvetor
{
	/// <summary>
	/// Conversions the typed views use to read raw values: a missing value stays null.
	/// </summary>
	public static class ViewTools
	{
		public static int? toNullableInt(object v)
		{
			return v == null ? (int?) null : global::haxe.lang.Runtime.toInt(v);
		}
		
		
		public static double? toNullableDouble(object v)
		{
			return v == null ? (double?) null : global::haxe.lang.Runtime.toDouble(v);
		}
		
		
		public static bool? toNullableBool(object v)
		{
			return v == null ? (bool?) null : global::haxe.lang.Runtime.toBool(v);
		}
		
		
		public static T toView<T>(object v, Func<object, T> make) where T : class
		{
			return v == null ? null : make(v);
		}
		
		
		public static T[] toArray<T>(object v, Func<object, T> convert)
		{
			global::haxe.root.Array a = v as global::haxe.root.Array;
			// Anything that is not a runtime array, null included, yields null rather than an
			// empty array.
			if (a == null)
			{
				return null;
			}
			
			T[] r = new T[a.length];
			for (int i = 0; i < r.Length; i++)
			{
				r[i] = convert(a.__get(i));
			}
			
			return r;
		}
		
		
		/// <summary>
		/// The last argument only names the dictionary type.
		/// </summary>
		public static global::elravan.clientapi.DispatchingDictionary<K, V, VD> toDict<K, V, VD>(object v, Func<string, K> key, Func<object, V> convert, global::elravan.clientapi.DispatchingDictionary<K, V, VD> type)
		{
			// The type parameter is never read; a caller can pass default(...), which is null,
			// only so the compiler infers K, V and VD.
			return v == null ? null : new global::elravan.clientapi.DispatchingDictionary<K, V, VD>(key, convert, v);
		}
		
		
	}
}
