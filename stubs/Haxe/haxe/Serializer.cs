// Stands in for the Haxe standard library: haxe.Serializer, writing the Haxe serialization format
// (the data format of battle definitions, states and replays).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace haxe
{
	public class Serializer
	{
		public static bool USE_CACHE = false;

		public static bool USE_ENUM_INDEX = false;

		public bool useCache;

		public bool useEnumIndex;

		protected StringBuilder buf = new StringBuilder();

		private readonly List<object> cache = new List<object>();

		private readonly Dictionary<string, int> shash = new Dictionary<string, int>();

		public Serializer()
		{
			this.useCache = USE_CACHE;
			this.useEnumIndex = USE_ENUM_INDEX;
		}

		public static string run(object v)
		{
			Serializer s = new Serializer();
			s.serialize(v);
			return s.toString();
		}

		public virtual string toString()
		{
			return this.buf.ToString();
		}

		public override string ToString()
		{
			return this.toString();
		}

		private void serializeString(string s)
		{
			int x;
			if (this.shash.TryGetValue(s, out x))
			{
				this.buf.Append('R').Append(x);
				return;
			}
			this.shash[s] = this.shash.Count;
			string e = Uri.EscapeDataString(s);
			this.buf.Append('y').Append(e.Length).Append(':').Append(e);
		}

		private bool serializeRef(object v)
		{
			for (int i = 0; i < this.cache.Count; i++)
			{
				if (ReferenceEquals(this.cache[i], v))
				{
					this.buf.Append('r').Append(i);
					return true;
				}
			}
			this.cache.Add(v);
			return false;
		}

		/// <summary>
		/// The field names of an object, in the order they are written.
		/// </summary>
		protected virtual haxe.root.Array<object> fieldsOf(object v)
		{
			return haxe.root.Reflect.fields(v);
		}

		private void serializeFields(object v)
		{
			haxe.root.Array<object> fields = this.fieldsOf(v);
			for (int i = 0; i < fields.length; i++)
			{
				string f = (string) fields.__get(i);
				object fv = haxe.root.Reflect.field(v, f);
				if (fv is haxe.lang.Function) continue;
				this.serializeString(f);
				this.serialize(fv);
			}
			this.buf.Append('g');
		}

		public virtual void serialize(object v)
		{
			if (v == null)
			{
				this.buf.Append('n');
			}
			else if (v is int)
			{
				int i = (int) v;
				if (i == 0) this.buf.Append('z');
				else this.buf.Append('i').Append(i);
			}
			else if (v is double || v is float)
			{
				double d = Convert.ToDouble(v);
				if (double.IsNaN(d)) this.buf.Append('k');
				else if (double.IsPositiveInfinity(d)) this.buf.Append('p');
				else if (double.IsNegativeInfinity(d)) this.buf.Append('m');
				else if (haxe.lang.Runtime.isInt(v)) this.serialize((int) d);
				else this.buf.Append('d').Append(haxe.lang.Runtime.formatDouble(d));
			}
			else if (v is bool)
			{
				this.buf.Append(((bool) v) ? 't' : 'f');
			}
			else if (v is string)
			{
				this.serializeString((string) v);
			}
			else if (v is haxe.root.Array)
			{
				if (this.useCache && this.serializeRef(v)) return;
				haxe.root.Array a = (haxe.root.Array) v;
				this.buf.Append('a');
				int ucount = 0;
				for (int i = 0; i < a.length; i++)
				{
					object x = a.__get(i);
					if (x == null)
					{
						ucount++;
						continue;
					}
					this.flushNulls(ref ucount);
					this.serialize(x);
				}
				this.flushNulls(ref ucount);
				this.buf.Append('h');
			}
			else if (v is haxe.ds.StringMap)
			{
				if (this.useCache && this.serializeRef(v)) return;
				haxe.ds.StringMap m = (haxe.ds.StringMap) v;
				this.buf.Append('b');
				foreach (string k in m.order)
				{
					this.serializeString(k);
					this.serialize(m.h[k]);
				}
				this.buf.Append('h');
			}
			else if (v is haxe.ds.IntMap)
			{
				if (this.useCache && this.serializeRef(v)) return;
				haxe.ds.IntMap m = (haxe.ds.IntMap) v;
				this.buf.Append('q');
				foreach (int k in m.order)
				{
					this.buf.Append(':').Append(k);
					this.serialize(m.h[k]);
				}
				this.buf.Append('h');
			}
			else if (v is haxe.lang.Enum || v is System.Enum)
			{
				if (this.useCache && v is haxe.lang.Enum && this.serializeRef(v)) return;
				this.buf.Append(this.useEnumIndex ? 'j' : 'w');
				this.serializeString(haxe.root.Type.getEnumName(v.GetType()));
				if (this.useEnumIndex) this.buf.Append(':').Append(haxe.root.Type.enumIndex(v));
				else this.serializeString(haxe.root.Type.enumConstructor(v));
				haxe.root.Array ps = haxe.root.Type.enumParameters(v);
				this.buf.Append(':').Append(ps.length);
				for (int i = 0; i < ps.length; i++) this.serialize(ps.__get(i));
			}
			else if (v is haxe.lang.Function)
			{
				throw haxe.lang.HaxeException.wrap("Cannot serialize function");
			}
			else if (v is haxe.lang.DynamicObject)
			{
				if (this.useCache && this.serializeRef(v)) return;
				this.buf.Append('o');
				this.serializeFields(v);
			}
			else
			{
				// Dates, haxe.ds.List, haxe.io.Bytes and ObjectMap have no case of their own in
				// this stub, so they end up here as custom or plain classes. haxe.Serializer
				// writes them with their own codes (v, l, s and M).
				if (this.useCache && this.serializeRef(v)) return;
				MethodInfo custom = v.GetType().GetMethod("hxSerialize");
				if (custom != null)
				{
					this.buf.Append('C');
					this.serializeString(haxe.root.Type.getClassName(v.GetType()));
					custom.Invoke(v, new object[]{this});
					this.buf.Append('g');
				}
				else
				{
					this.buf.Append('c');
					this.serializeString(haxe.root.Type.getClassName(v.GetType()));
					this.serializeFields(v);
				}
			}
		}

		private void flushNulls(ref int ucount)
		{
			if (ucount == 1) this.buf.Append('n');
			else if (ucount > 1) this.buf.Append('u').Append(ucount);
			ucount = 0;
		}
	}
}
