// Stands in for the Haxe standard library: haxe.Unserializer, reading the Haxe serialization format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace haxe
{
	public class Unserializer
	{
		private readonly string buf;

		private int pos;

		private readonly List<object> cache = new List<object>();

		private readonly List<string> scache = new List<string>();

		public Unserializer(string buf)
		{
			this.buf = buf;
		}

		public static object run(string v)
		{
			return new Unserializer(v).unserialize();
		}

		private char get(int p)
		{
			return p < this.buf.Length ? this.buf[p] : '\0';
		}

		private int readDigits()
		{
			int k = 0;
			bool neg = false;
			if (this.get(this.pos) == '-')
			{
				neg = true;
				this.pos++;
			}
			while (true)
			{
				char c = this.get(this.pos);
				if (c < '0' || c > '9') break;
				k = k * 10 + (c - '0');
				this.pos++;
			}
			return neg ? -k : k;
		}

		private double readFloat()
		{
			int p1 = this.pos;
			while (true)
			{
				char c = this.get(this.pos);
				if ((c >= '0' && c <= '9') || c == '.' || c == '-' || c == '+' || c == 'e' || c == 'E') this.pos++;
				else break;
			}
			// Text that is not a number throws FormatException here, where Haxe's Std.parseFloat
			// gives NaN.
			return double.Parse(this.buf.Substring(p1, this.pos - p1), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		private void expect(char c, string what)
		{
			if (this.get(this.pos++) != c) throw haxe.lang.HaxeException.wrap("Invalid " + what + " at " + (this.pos - 1));
		}

		private void unserializeObject(object o)
		{
			while (true)
			{
				if (this.pos >= this.buf.Length) throw haxe.lang.HaxeException.wrap("Invalid object");
				if (this.get(this.pos) == 'g') break;
				// The key is cast, not checked, so a non-string key throws InvalidCastException,
				// where Haxe's Unserializer throws "Invalid object key".
				string k = (string) this.unserialize();
				object v = this.unserialize();
				haxe.root.Reflect.setField(o, k, v);
			}
			this.pos++;
		}

		private object unserializeEnum(System.Type edecl, string tag)
		{
			this.expect(':', "enum");
			int nargs = this.readDigits();
			haxe.root.Array<object> args = new haxe.root.Array<object>();
			for (int i = 0; i < nargs; i++) args.push(this.unserialize());
			return haxe.root.Type.createEnum(edecl, tag, nargs == 0 ? null : args);
		}

		private System.Type resolve(string name)
		{
			System.Type t = haxe.root.Type.resolveClass(name);
			if (t == null) throw haxe.lang.HaxeException.wrap("Class not found " + name);
			return t;
		}

		public object unserialize()
		{
			char c = this.get(this.pos++);
			switch (c)
			{
				case 'n': return null;
				case 't': return true;
				case 'f': return false;
				case 'z': return 0;
				case 'i': return this.readDigits();
				case 'd': return this.readFloat();
				case 'k': return double.NaN;
				case 'm': return double.NegativeInfinity;
				case 'p': return double.PositiveInfinity;
				case 'y':
				{
					int len = this.readDigits();
					this.expect(':', "string length");
					// Nothing checks that len characters remain, so a short buffer throws
					// ArgumentOutOfRangeException from Substring, where Haxe's Unserializer throws
					// "Invalid string length".
					string s = Uri.UnescapeDataString(this.buf.Substring(this.pos, len));
					this.pos += len;
					this.scache.Add(s);
					return s;
				}
				// Neither reference index is range-checked here, so a bad one throws
				// ArgumentOutOfRangeException; Haxe's Unserializer throws "Invalid string
				// reference" or "Invalid reference" instead.
				case 'R': return this.scache[this.readDigits()];
				case 'r': return this.cache[this.readDigits()];
				case 'a':
				{
					haxe.root.Array<object> a = new haxe.root.Array<object>();
					this.cache.Add(a);
					while (true)
					{
						char ch = this.get(this.pos);
						if (ch == 'h')
						{
							this.pos++;
							break;
						}
						if (ch == 'u')
						{
							this.pos++;
							int n = this.readDigits();
							a.__set(a.length + n - 1, null);
						}
						else
						{
							a.push(this.unserialize());
						}
					}
					return a;
				}
				case 'o':
				{
					haxe.lang.DynamicObject o = new haxe.lang.DynamicObject();
					this.cache.Add(o);
					this.unserializeObject(o);
					return o;
				}
				case 'c':
				{
					System.Type cl = this.resolve((string) this.unserialize());
					object o = haxe.root.Type.createEmptyInstance(cl);
					this.cache.Add(o);
					this.unserializeObject(o);
					return o;
				}
				case 'w':
				{
					System.Type e = this.resolve((string) this.unserialize());
					object v = this.unserializeEnum(e, (string) this.unserialize());
					this.cache.Add(v);
					return v;
				}
				case 'j':
				{
					System.Type e = this.resolve((string) this.unserialize());
					this.expect(':', "enum index");
					int index = this.readDigits();
					string tag = e.IsEnum ? System.Enum.GetName(e, index) : ((string[]) e.GetField("__hx_constructs").GetValue(null))[index];
					object v = this.unserializeEnum(e, tag);
					this.cache.Add(v);
					return v;
				}
				case 'b':
				{
					haxe.ds.StringMap m = new haxe.ds.StringMap();
					this.cache.Add(m);
					while (this.get(this.pos) != 'h')
					{
						string k = (string) this.unserialize();
						m.@set(k, this.unserialize());
					}
					this.pos++;
					return m;
				}
				case 'q':
				{
					haxe.ds.IntMap m = new haxe.ds.IntMap();
					this.cache.Add(m);
					char ch = this.get(this.pos++);
					while (ch == ':')
					{
						int k = this.readDigits();
						m.@set(k, this.unserialize());
						ch = this.get(this.pos++);
					}
					if (ch != 'h') throw haxe.lang.HaxeException.wrap("Invalid IntMap format");
					return m;
				}
				case 'M':
				{
					haxe.ds.ObjectMap m = new haxe.ds.ObjectMap();
					this.cache.Add(m);
					while (this.get(this.pos) != 'h')
					{
						object k = this.unserialize();
						m.@set(k, this.unserialize());
					}
					this.pos++;
					return m;
				}
				case 'C':
				{
					System.Type cl = this.resolve((string) this.unserialize());
					object o = haxe.root.Type.createEmptyInstance(cl);
					this.cache.Add(o);
					MethodInfo custom = cl.GetMethod("hxUnserialize");
					if (custom == null) throw haxe.lang.HaxeException.wrap("Invalid custom data");
					try
					{
						custom.Invoke(o, new object[]{this});
					}
					catch (TargetInvocationException ex)
					{
						throw ex.InnerException;
					}
					this.expect('g', "custom data");
					return o;
				}
				case 'x':
					throw haxe.lang.HaxeException.wrap(this.unserialize());
				// Dates (v), bytes (s) and lists (l) also end up here, though Haxe's Unserializer
				// reads them.
				default:
					this.pos--;
					throw haxe.lang.HaxeException.wrap("Invalid char " + c + " at position " + this.pos);
			}
		}
	}
}
