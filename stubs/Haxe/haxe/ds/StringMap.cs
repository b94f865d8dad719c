// Stands in for the Haxe runtime (hxcs): haxe.ds.StringMap, keys kept in insertion order.
using System.Collections.Generic;

namespace haxe.ds
{
	public class StringMap : haxe.lang.HxObject, haxe.IMap
	{
		internal readonly Dictionary<string, object> h = new Dictionary<string, object>();

		/// <summary>
		/// Keys in the order they were first set. keys(), iterator() and ToString() follow this
		/// order, whereas the Haxe runtime's StringMap promises no iteration order.
		/// </summary>
		internal readonly List<string> order = new List<string>();

		public StringMap()
		{
		}

		public void @set(string key, object @value)
		{
			if (!this.h.ContainsKey(key)) this.order.Add(key);
			this.h[key] = @value;
		}

		public object @get(string key)
		{
			object v;
			return this.h.TryGetValue(key, out v) ? v : null;
		}

		public bool exists(string key)
		{
			return this.h.ContainsKey(key);
		}

		public bool remove(string key)
		{
			if (!this.h.Remove(key)) return false;
			this.order.Remove(key);
			return true;
		}

		public object keys()
		{
			return new haxe.ds._StringMap.StringMapKeyIterator(this);
		}

		public object iterator()
		{
			return new haxe.ds._StringMap.StringMapValueIterator(this);
		}

		object haxe.IMap.@get(object k)
		{
			return this.@get((string) k);
		}

		bool haxe.IMap.exists(object k)
		{
			return this.exists((string) k);
		}

		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder("{");
			for (int i = 0; i < this.order.Count; i++)
			{
				if (i > 0) sb.Append(", ");
				sb.Append(this.order[i]).Append(" => ").Append(haxe.root.Std.@string(this.h[this.order[i]]));
			}
			return sb.Append("}").ToString();
		}
	}
}
