// Stands in for the Haxe runtime (hxcs): the Haxe Array seen without its element type. Array<T>
// derives from it, so every Haxe array is an Array; the algorithms live here and work through
// the element slots that each form keeps.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace haxe.root
{
	public class Array
	{
		public int length;

		private object[] __o;

		public Array()
		{
			this.__o = new object[0];
		}

		public Array(object[] native)
		{
			this.__o = native;
			this.length = native.Length;
		}

		/// <summary>
		/// The backing store; it may be longer than length.
		/// </summary>
		public System.Array __a
		{
			get { return this.__hx_native(); }
		}

		protected virtual System.Array __hx_native()
		{
			return this.__o;
		}

		protected virtual object __hx_at(int i)
		{
			return this.__o[i];
		}

		protected virtual void __hx_put(int i, object v)
		{
			this.__o[i] = v;
		}

		/// <summary>
		/// Sets length, growing the store when needed; new slots hold the default value.
		/// </summary>
		protected virtual void __hx_resize(int len)
		{
			if (len > this.__o.Length)
			{
				System.Array.Resize(ref this.__o, System.Math.Max(len, this.__o.Length * 2 + 4));
			}
			for (int i = len; i < this.length; i++) this.__o[i] = null;
			this.length = len;
		}

		protected virtual Array __hx_create()
		{
			return new Array();
		}

		public object this[int i]
		{
			get { return this.__get(i); }
			set { this.__set(i, value); }
		}

		public object __get(int i)
		{
			return (i >= 0 && i < this.length) ? this.__hx_at(i) : null;
		}

		public object __set(int i, object v)
		{
			if (i >= this.length) this.__hx_resize(i + 1);
			this.__hx_put(i, v);
			return v;
		}

		public object __unsafe_get(int i)
		{
			return this.__hx_at(i);
		}

		public object __unsafe_set(int i, object v)
		{
			this.__hx_put(i, v);
			return v;
		}

		public int push(object x)
		{
			int i = this.length;
			this.__hx_resize(i + 1);
			this.__hx_put(i, x);
			return this.length;
		}

		public object pop()
		{
			if (this.length == 0) return null;
			object v = this.__hx_at(this.length - 1);
			this.__hx_resize(this.length - 1);
			return v;
		}

		public object shift()
		{
			if (this.length == 0) return null;
			object v = this.__hx_at(0);
			this.removeAt(0);
			return v;
		}

		public void unshift(object x)
		{
			this.insert(0, x);
		}

		public void insert(int pos, object x)
		{
			int len = this.length;
			if (pos < 0)
			{
				pos = len + pos;
				if (pos < 0) pos = 0;
			}
			if (pos > len) pos = len;
			this.__hx_resize(len + 1);
			for (int i = len; i > pos; i--) this.__hx_put(i, this.__hx_at(i - 1));
			this.__hx_put(pos, x);
		}

		private void removeAt(int pos)
		{
			for (int i = pos; i < this.length - 1; i++) this.__hx_put(i, this.__hx_at(i + 1));
			this.__hx_resize(this.length - 1);
		}

		public bool remove(object x)
		{
			int i = this.indexOf(x, null);
			if (i < 0) return false;
			this.removeAt(i);
			return true;
		}

		public int indexOf(object x, object fromIndex)
		{
			int i = fromIndex == null ? 0 : haxe.lang.Runtime.toInt(fromIndex);
			if (i < 0)
			{
				i += this.length;
				if (i < 0) i = 0;
			}
			for (; i < this.length; i++)
			{
				if (haxe.lang.Runtime.eq(this.__hx_at(i), x)) return i;
			}
			return -1;
		}

		public int lastIndexOf(object x, object fromIndex)
		{
			int i = fromIndex == null ? this.length - 1 : haxe.lang.Runtime.toInt(fromIndex);
			if (i >= this.length) i = this.length - 1;
			if (i < 0) i += this.length;
			for (; i >= 0; i--)
			{
				if (haxe.lang.Runtime.eq(this.__hx_at(i), x)) return i;
			}
			return -1;
		}

		public Array splice(int pos, int len)
		{
			Array r = this.__hx_create();
			if (len < 0) return r;
			if (pos < 0)
			{
				pos = this.length + pos;
				if (pos < 0) pos = 0;
			}
			if (pos > this.length) return r;
			if (pos + len > this.length) len = this.length - pos;
			for (int i = 0; i < len; i++) r.push(this.__hx_at(pos + i));
			for (int i = pos; i + len < this.length; i++) this.__hx_put(i, this.__hx_at(i + len));
			this.__hx_resize(this.length - len);
			return r;
		}

		public Array slice(int pos, object end)
		{
			int e = end == null ? this.length : haxe.lang.Runtime.toInt(end);
			if (pos < 0)
			{
				pos = this.length + pos;
				if (pos < 0) pos = 0;
			}
			if (e < 0) e = this.length + e;
			if (e > this.length) e = this.length;
			Array r = this.__hx_create();
			for (int i = pos; i < e; i++) r.push(this.__hx_at(i));
			return r;
		}

		public void reverse()
		{
			for (int i = 0, j = this.length - 1; i < j; i++, j--)
			{
				object t = this.__hx_at(i);
				this.__hx_put(i, this.__hx_at(j));
				this.__hx_put(j, t);
			}
		}

		/// <summary>
		/// Stable sort by a Haxe comparison function (negative, zero or positive).
		/// </summary>
		public void sort(haxe.lang.Function f)
		{
			object[] items = new object[this.length];
			for (int i = 0; i < this.length; i++) items[i] = this.__hx_at(i);
			Comparer<object> cmp = Comparer<object>.Create((a, b) => haxe.lang.Runtime.toInt(f.__hx_invoke2_o(0.0, a, 0.0, b)));
			object[] sorted = items.OrderBy(x => x, cmp).ToArray();
			for (int i = 0; i < sorted.Length; i++) this.__hx_put(i, sorted[i]);
		}

		public Array concat(Array a)
		{
			Array r = this.copy();
			for (int i = 0; i < a.length; i++) r.push(a.__hx_at(i));
			return r;
		}

		public Array copy()
		{
			return this.slice(0, null);
		}

		public string join(string sep)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < this.length; i++)
			{
				if (i > 0) sb.Append(sep);
				sb.Append(Std.@string(this.__hx_at(i)));
			}
			return sb.ToString();
		}

		public Array filter(haxe.lang.Function f)
		{
			Array r = this.__hx_create();
			for (int i = 0; i < this.length; i++)
			{
				object v = this.__hx_at(i);
				if (haxe.lang.Runtime.toBool(f.__hx_invoke1_o(0.0, v))) r.push(v);
			}
			return r;
		}

		public Array<object> map(haxe.lang.Function f)
		{
			Array<object> r = new Array<object>();
			for (int i = 0; i < this.length; i++) r.push(f.__hx_invoke1_o(0.0, this.__hx_at(i)));
			return r;
		}

		public object iterator()
		{
			return new global::haxe.root._Array.ArrayIterator(this);
		}

		public string toString()
		{
			return "[" + this.join(",") + "]";
		}

		public override string ToString()
		{
			return this.toString();
		}
	}
}
