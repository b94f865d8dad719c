// Stands in for the Haxe runtime (hxcs): Haxe's Reflect API over the runtime's field access.
namespace haxe.root
{
	public class Reflect
	{
		public static bool hasField(object o, string field)
		{
			if (o == null) return false;
			haxe.lang.IHxObject hx = o as haxe.lang.IHxObject;
			int hash = haxe.lang.FieldLookup.hash(field);
			if (hx != null) return hx.__hx_getField(field, hash, false, true, false) != haxe.lang.Runtime.undefined;
			return haxe.lang.Runtime.lookupMember(o, field) != haxe.lang.Runtime.undefined;
		}

		public static object field(object o, string field)
		{
			if (o == null) return null;
			return haxe.lang.Runtime.getField(o, field, haxe.lang.FieldLookup.hash(field), false);
		}

		public static void setField(object o, string field, object @value)
		{
			haxe.lang.Runtime.setField(o, field, haxe.lang.FieldLookup.hash(field), @value);
		}

		public static object getProperty(object o, string field)
		{
			return Reflect.field(o, field);
		}

		public static void setProperty(object o, string field, object @value)
		{
			setField(o, field, @value);
		}

		public static object callMethod(object o, object func, haxe.root.Array args)
		{
			return ((haxe.lang.Function) func).__hx_invokeDynamic(args);
		}

		public static Array<object> fields(object o)
		{
			Array<object> ret = new Array<object>();
			haxe.lang.IHxObject hx = o as haxe.lang.IHxObject;
			if (hx != null)
			{
				hx.__hx_getFields(ret);
			}
			else if (o != null && !(o is string) && !(o is Array))
			{
				foreach (System.Reflection.FieldInfo f in o.GetType().GetFields())
				{
					if (!f.IsStatic) ret.push(f.Name);
				}
			}
			return ret;
		}

		public static bool isFunction(object f)
		{
			return f is haxe.lang.Function;
		}

		public static int compare(object a, object b)
		{
			return haxe.lang.Runtime.compare(a, b);
		}

		public static bool isObject(object v)
		{
			return v != null && !(v is haxe.lang.Enum) && !(v is haxe.lang.Function) && !haxe.lang.Runtime.isNumber(v) && !(v is bool);
		}

		public static bool deleteField(object o, string field)
		{
			haxe.lang.IHxObject hx = o as haxe.lang.IHxObject;
			return hx != null && hx.__hx_deleteField(field, haxe.lang.FieldLookup.hash(field));
		}

		/// <summary>
		/// A null o gives an empty DynamicObject in this stub, because fields(null) is empty;
		/// Haxe's Reflect.copy gives null for a null o.
		/// </summary>
		public static object copy(object o)
		{
			haxe.lang.DynamicObject r = new haxe.lang.DynamicObject();
			Array<object> fs = fields(o);
			for (int i = 0; i < fs.length; i++)
			{
				string f = (string) fs.__get(i);
				setField(r, f, field(o, f));
			}
			return r;
		}
	}
}
