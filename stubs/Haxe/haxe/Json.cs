// Stands in for the Haxe standard library: haxe.Json. Objects become DynamicObjects, arrays
// Array<object>, whole numbers int (double when out of int range), others double.
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace haxe
{
	public class Json
	{
		public static object parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
			{
				return convert(doc.RootElement);
			}
		}

		private static object convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					haxe.lang.DynamicObject o = new haxe.lang.DynamicObject();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						haxe.root.Reflect.setField(o, p.Name, convert(p.Value));
					}
					return o;
				case JsonValueKind.Array:
					haxe.root.Array<object> a = new haxe.root.Array<object>();
					foreach (JsonElement x in e.EnumerateArray()) a.push(convert(x));
					return a;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					int i;
					if (e.TryGetInt32(out i)) return i;
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		/// <summary>
		/// replacer and space are ignored in this stub, unlike Haxe's haxe.Json.stringify, which
		/// applies the replacer to each value and indents the output with space.
		/// </summary>
		public static string stringify(object @value, object replacer, string space)
		{
			StringBuilder sb = new StringBuilder();
			write(sb, @value);
			return sb.ToString();
		}

		private static void write(StringBuilder sb, object v)
		{
			if (v == null || v == haxe.lang.Runtime.undefined)
			{
				sb.Append("null");
			}
			else if (v is string)
			{
				quote(sb, (string) v);
			}
			else if (v is bool)
			{
				sb.Append(((bool) v) ? "true" : "false");
			}
			else if (haxe.lang.Runtime.isNumber(v))
			{
				double d = haxe.lang.Runtime.toDouble(v);
				sb.Append(double.IsNaN(d) || double.IsInfinity(d) ? "null" : haxe.lang.Runtime.toString(v));
			}
			else if (v is haxe.root.Array)
			{
				haxe.root.Array a = (haxe.root.Array) v;
				sb.Append('[');
				for (int i = 0; i < a.length; i++)
				{
					if (i > 0) sb.Append(',');
					write(sb, a.__get(i));
				}
				sb.Append(']');
			}
			else if (v is haxe.ds.StringMap)
			{
				haxe.ds.StringMap m = (haxe.ds.StringMap) v;
				sb.Append('{');
				for (int i = 0; i < m.order.Count; i++)
				{
					if (i > 0) sb.Append(',');
					quote(sb, m.order[i]);
					sb.Append(':');
					write(sb, m.h[m.order[i]]);
				}
				sb.Append('}');
			}
			else if (v is haxe.lang.Enum)
			{
				sb.Append(((haxe.lang.Enum) v).index);
			}
			else if (v is System.Enum)
			{
				sb.Append(System.Convert.ToInt32(v));
			}
			else
			{
				haxe.root.Array<object> fields = haxe.root.Reflect.fields(v);
				sb.Append('{');
				bool first = true;
				for (int i = 0; i < fields.length; i++)
				{
					string f = (string) fields.__get(i);
					object fv = haxe.root.Reflect.field(v, f);
					if (fv is haxe.lang.Function) continue;
					if (!first) sb.Append(',');
					first = false;
					quote(sb, f);
					sb.Append(':');
					write(sb, fv);
				}
				sb.Append('}');
			}
		}

		private static void quote(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < ' ') sb.Append("\\u").Append(((int) c).ToString("x4", CultureInfo.InvariantCulture));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}
	}
}
