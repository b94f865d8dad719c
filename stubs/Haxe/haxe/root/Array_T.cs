// Stands in for the Haxe runtime (hxcs): the Haxe Array with its element type, kept in a typed store.
namespace haxe.root
{
	public class Array<T> : Array
	{
		public new T[] __a;

		public Array()
		{
			this.__a = new T[0];
		}

		public Array(T[] native)
		{
			this.__a = native;
			this.length = native.Length;
		}

		protected override System.Array __hx_native()
		{
			return this.__a;
		}

		protected override object __hx_at(int i)
		{
			return this.__a[i];
		}

		protected override void __hx_put(int i, object v)
		{
			this.__a[i] = (T) haxe.lang.Runtime.coerce(v, typeof(T));
		}

		protected override void __hx_resize(int len)
		{
			if (len > this.__a.Length)
			{
				System.Array.Resize(ref this.__a, System.Math.Max(len, this.__a.Length * 2 + 4));
			}
			for (int i = len; i < this.length; i++) this.__a[i] = default(T);
			this.length = len;
		}

		protected override Array __hx_create()
		{
			return new Array<T>();
		}

		public new T this[int i]
		{
			get { return this.__get(i); }
			set { this.__set(i, value); }
		}

		public new T __get(int i)
		{
			return (i >= 0 && i < this.length) ? this.__a[i] : default(T);
		}

		public T __set(int i, T v)
		{
			if (i >= this.length) this.__hx_resize(i + 1);
			this.__a[i] = v;
			return v;
		}

		public new T __unsafe_get(int i)
		{
			return this.__a[i];
		}

		public int push(T x)
		{
			int i = this.length;
			this.__hx_resize(i + 1);
			this.__a[i] = x;
			return this.length;
		}

		public new T pop()
		{
			return (T) haxe.lang.Runtime.coerce(base.pop(), typeof(T));
		}

		public new T shift()
		{
			return (T) haxe.lang.Runtime.coerce(base.shift(), typeof(T));
		}

		public int indexOf(T x, haxe.lang.Null<int> fromIndex)
		{
			return base.indexOf(x, fromIndex.toDynamic());
		}

		public new Array<T> splice(int pos, int len)
		{
			return (Array<T>) base.splice(pos, len);
		}

		public new Array<T> slice(int pos, object end)
		{
			return (Array<T>) base.slice(pos, end);
		}

		public new Array<T> copy()
		{
			return (Array<T>) base.copy();
		}

		public Array<T> concat(Array<T> a)
		{
			return (Array<T>) base.concat(a);
		}

		public new Array<T> filter(haxe.lang.Function f)
		{
			return (Array<T>) base.filter(f);
		}
	}
}
