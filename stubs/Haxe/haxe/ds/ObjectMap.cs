// Stands in for the Haxe runtime (hxcs): haxe.ds.ObjectMap, keyed by object identity.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace haxe.ds
{
	/// <summary>
	/// ToString is not overridden here, unlike IntMap and StringMap here and Haxe's ObjectMap,
	/// whose toString lists each key =&gt; value.
	/// </summary>
	public class ObjectMap : haxe.lang.HxObject, haxe.IMap
	{
		private sealed class RefComparer : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b)
			{
				return ReferenceEquals(a, b);
			}

			public int GetHashCode(object o)
			{
				return RuntimeHelpers.GetHashCode(o);
			}
		}

		private readonly Dictionary<object, object> h = new Dictionary<object, object>(new RefComparer());

		private readonly List<object> order = new List<object>();

		public void @set(object key, object @value)
		{
			if (!this.h.ContainsKey(key)) this.order.Add(key);
			this.h[key] = @value;
		}

		public object @get(object key)
		{
			object v;
			return this.h.TryGetValue(key, out v) ? v : null;
		}

		public bool exists(object key)
		{
			return this.h.ContainsKey(key);
		}

		public bool remove(object key)
		{
			if (!this.h.Remove(key)) return false;
			this.order.Remove(key);
			return true;
		}

		public object keys()
		{
			return new haxe.root._Array.ArrayIterator(new haxe.root.Array<object>(this.order.ToArray()));
		}

		public object iterator()
		{
			object[] values = new object[this.order.Count];
			for (int i = 0; i < values.Length; i++) values[i] = this.h[this.order[i]];
			return new haxe.root._Array.ArrayIterator(new haxe.root.Array<object>(values));
		}
	}
}
