// Stands in for the Haxe runtime (hxcs): haxe.ds.IntMap seen without its value type; keys kept in
// insertion order.
using System.Collections.Generic;

namespace haxe.ds
{
	public class IntMap : haxe.lang.HxObject, haxe.IMap
	{
		internal readonly Dictionary<int, object> h = new Dictionary<int, object>();

		/// <summary>
		/// Keys in the order they were first set. keys(), iterator() and ToString() follow this
		/// order, whereas the Haxe runtime's IntMap promises no iteration order.
		/// </summary>
		internal readonly List<int> order = new List<int>();

		public IntMap()
		{
		}

		public void @set(int key, object @value)
		{
			if (!this.h.ContainsKey(key)) this.order.Add(key);
			this.h[key] = @value;
		}

		public object @get(int key)
		{
			object v;
			return this.h.TryGetValue(key, out v) ? v : null;
		}

		public bool exists(int key)
		{
			return this.h.ContainsKey(key);
		}

		public bool remove(int key)
		{
			if (!this.h.Remove(key)) return false;
			this.order.Remove(key);
			return true;
		}

		public object keys()
		{
			return new haxe.ds._IntMap.IntMapKeyIterator(this);
		}

		public object iterator()
		{
			return new haxe.ds._IntMap.IntMapValueIterator(this);
		}

		object haxe.IMap.@get(object k)
		{
			return this.@get(haxe.lang.Runtime.toInt(k));
		}

		bool haxe.IMap.exists(object k)
		{
			return this.exists(haxe.lang.Runtime.toInt(k));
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
