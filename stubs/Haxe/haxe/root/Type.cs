// Stands in for the Haxe runtime (hxcs): Haxe's Type API; a Haxe class path names the .NET type of
// the same full name (top-level classes live in haxe.root).
using System;
using System.Reflection;

namespace haxe.root
{
	public class Type
	{
		public static string enumConstructor(object e)
		{
			haxe.lang.Enum he = e as haxe.lang.Enum;
			if (he != null) return he.getTag();
			return e.ToString();
		}

		public static Array enumParameters(object e)
		{
			haxe.lang.Enum he = e as haxe.lang.Enum;
			return he != null ? he.getParams() : new Array<object>();
		}

		public static int enumIndex(object e)
		{
			haxe.lang.Enum he = e as haxe.lang.Enum;
			return he != null ? he.index : Convert.ToInt32(e);
		}

		public static string getClassName(System.Type t)
		{
			string n = t.FullName;
			return n.StartsWith("haxe.root.", StringComparison.Ordinal) ? n.Substring(10) : n;
		}

		public static string getEnumName(System.Type t)
		{
			return getClassName(t);
		}

		public static System.Type resolveClass(string name)
		{
			foreach (string n in new string[]{name, "haxe.root." + name})
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					System.Type t = a.GetType(n, false);
					if (t != null) return t;
				}
			}
			return null;
		}

		public static System.Type resolveEnum(string name)
		{
			return resolveClass(name);
		}

		/// <summary>
		/// Makes an instance without running the class's constructor body (the EmptyObject constructor
		/// of generated classes, else the parameterless one).
		/// </summary>
		public static object createEmptyInstance(System.Type cl)
		{
			ConstructorInfo c = cl.GetConstructor(new System.Type[]{typeof(haxe.lang.EmptyObject)});
			if (c != null) return c.Invoke(new object[]{haxe.lang.EmptyObject.EMPTY});
			return Activator.CreateInstance(cl);
		}

		/// <summary>
		/// A case of a generated enum (a static field or a static method of that name), or of a .NET enum.
		/// </summary>
		public static object createEnum(System.Type e, string constr, Array @params)
		{
			if (e.IsEnum) return System.Enum.Parse(e, constr);
			FieldInfo f = e.GetField(constr, BindingFlags.Public | BindingFlags.Static);
			if (f != null) return f.GetValue(null);
			MethodInfo m = e.GetMethod(constr, BindingFlags.Public | BindingFlags.Static);
			if (m == null) throw haxe.lang.HaxeException.wrap("No such constructor " + constr);
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				args[i] = haxe.lang.Runtime.coerce(@params == null ? null : @params.__get(i), ps[i].ParameterType);
			}
			return m.Invoke(null, args);
		}

		public static object createEnumIndex(System.Type e, int index, Array @params)
		{
			if (e.IsEnum) return System.Enum.ToObject(e, index);
			FieldInfo f = e.GetField("__hx_constructs", BindingFlags.Public | BindingFlags.Static);
			string[] names = (string[]) f.GetValue(null);
			return createEnum(e, names[index], @params);
		}
	}
}
