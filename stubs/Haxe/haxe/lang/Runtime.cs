// Stands in for the Haxe runtime (hxcs): dynamic field access, calls, conversions and comparisons.
using System;
using System.Globalization;
using System.Reflection;

namespace haxe.lang
{
	public static class Runtime
	{
		/// <summary>
		/// Marks an argument passed in the numeric slot of a Function call, and a missing field in a check.
		/// </summary>
		public static readonly object undefined = new UndefinedMarker();

		private sealed class UndefinedMarker
		{
			public override string ToString()
			{
				return "undefined";
			}
		}

		public static object getField(object obj, string field, int fieldHash, bool throwErrors)
		{
			if (obj == null)
			{
				if (throwErrors) throw HaxeException.wrap("Cannot access field '" + field + "' of null");
				return null;
			}
			FieldLookup.register(field, fieldHash);
			IHxObject hx = obj as IHxObject;
			if (hx != null) return hx.__hx_getField(field, fieldHash, throwErrors, false, false);
			return slowGetField(obj, field, throwErrors);
		}

		public static double getField_f(object obj, string field, int fieldHash, bool throwErrors)
		{
			if (obj == null)
			{
				if (throwErrors) throw HaxeException.wrap("Cannot access field '" + field + "' of null");
				return 0.0;
			}
			FieldLookup.register(field, fieldHash);
			IHxObject hx = obj as IHxObject;
			if (hx != null) return hx.__hx_getField_f(field, fieldHash, throwErrors, false);
			return toDouble(slowGetField(obj, field, throwErrors));
		}

		public static object setField(object obj, string field, int fieldHash, object @value)
		{
			if (obj == null) throw HaxeException.wrap("Cannot set field '" + field + "' of null");
			FieldLookup.register(field, fieldHash);
			IHxObject hx = obj as IHxObject;
			if (hx != null) return hx.__hx_setField(field, fieldHash, @value, false);
			return slowSetField(obj, field, @value);
		}

		public static double setField_f(object obj, string field, int fieldHash, double @value)
		{
			if (obj == null) throw HaxeException.wrap("Cannot set field '" + field + "' of null");
			FieldLookup.register(field, fieldHash);
			IHxObject hx = obj as IHxObject;
			if (hx != null) return hx.__hx_setField_f(field, fieldHash, @value, false);
			slowSetField(obj, field, @value);
			return @value;
		}

		public static object callField(object obj, string field, int fieldHash, haxe.root.Array args)
		{
			if (obj == null) throw HaxeException.wrap("Cannot call method '" + field + "' of null");
			FieldLookup.register(field, fieldHash);
			if (args == null) args = new haxe.root.Array<object>();
			IHxObject hx = obj as IHxObject;
			if (hx != null) return hx.__hx_invokeField(field, fieldHash, args);
			return slowCallField(obj, field, args);
		}

		public static object slowCallField(object obj, string field, haxe.root.Array args)
		{
			if (obj == null) throw HaxeException.wrap("Cannot call method '" + field + "' of null");
			if (args == null) args = new haxe.root.Array<object>();
			IHxObject hx = obj as IHxObject;
			if (hx != null) return hx.__hx_invokeField(field, FieldLookup.hash(field), args);
			return callMethod(obj, field, args, true);
		}

		/// <summary>
		/// Calls a .NET method of the object by name, picking the overload by argument count; a field
		/// holding a Function is called instead.
		/// </summary>
		internal static object callMethod(object obj, string field, haxe.root.Array args, bool throwErrors)
		{
			System.Type t = obj as System.Type;
			BindingFlags flags = BindingFlags.Public | (t != null ? BindingFlags.Static : BindingFlags.Instance);
			if (t == null) t = obj.GetType();
			int n = args == null ? 0 : args.length;
			// The first public overload whose parameter count fits is taken, in the order
			// GetMethods returns, which .NET does not fix; hxcs also weighs argument types when
			// overloads share a count.
			foreach (MethodInfo m in t.GetMethods(flags))
			{
				if (m.Name != field || m.IsGenericMethodDefinition) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length < n) continue;
				bool ok = true;
				for (int i = n; i < ps.Length; i++)
				{
					if (!ps[i].IsOptional) ok = false;
				}
				if (!ok) continue;
				object[] callArgs = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++)
				{
					callArgs[i] = i < n ? coerce(args.__get(i), ps[i].ParameterType) : ps[i].DefaultValue;
				}
				try
				{
					return m.Invoke(obj is System.Type ? null : obj, callArgs);
				}
				catch (TargetInvocationException e)
				{
					throw e.InnerException;
				}
			}
			object f = slowGetField(obj, field, false);
			Function fn = f as Function;
			if (fn != null) return fn.__hx_invokeDynamic(args);
			if (throwErrors) throw HaxeException.wrap("Method '" + field + "' not found on " + t.Name);
			return null;
		}

		/// <summary>
		/// Reads a .NET field or property by name; a method is given as a bound Closure.
		/// </summary>
		public static object slowGetField(object obj, string field, bool throwErrors)
		{
			object v = lookupMember(obj, field);
			if (v != undefined) return v;
			if (throwErrors) throw HaxeException.wrap("Field '" + field + "' not found");
			return null;
		}

		internal static object lookupMember(object obj, string field)
		{
			if (obj == null) return undefined;
			string s = obj as string;
			// Of String's fields only length is handled by name; Haxe String members such as
			// charAt are not found here, whereas hxcs sends string field access through
			// StringRefl.
			if (s != null && field == "length") return s.Length;
			System.Type t = obj as System.Type;
			BindingFlags flags = BindingFlags.Public | (t != null ? BindingFlags.Static : BindingFlags.Instance);
			object target = t != null ? null : obj;
			if (t == null) t = obj.GetType();
			FieldInfo f = t.GetField(field, flags);
			if (f != null) return f.GetValue(target);
			PropertyInfo p = t.GetProperty(field, flags);
			if (p != null && p.GetIndexParameters().Length == 0) return p.GetValue(target);
			foreach (MethodInfo m in t.GetMethods(flags))
			{
				if (m.Name == field) return new Closure(obj, field, FieldLookup.hash(field));
			}
			return undefined;
		}

		public static object slowSetField(object obj, string field, object @value)
		{
			if (!trySetMember(obj, field, @value)) throw HaxeException.wrap("Cannot set field '" + field + "'");
			return @value;
		}

		internal static bool trySetMember(object obj, string field, object @value)
		{
			System.Type t = obj as System.Type;
			BindingFlags flags = BindingFlags.Public | (t != null ? BindingFlags.Static : BindingFlags.Instance);
			object target = t != null ? null : obj;
			if (t == null) t = obj.GetType();
			FieldInfo f = t.GetField(field, flags);
			if (f != null && !f.IsInitOnly)
			{
				f.SetValue(target, coerce(@value, f.FieldType));
				return true;
			}
			PropertyInfo p = t.GetProperty(field, flags);
			if (p != null && p.CanWrite)
			{
				p.SetValue(target, coerce(@value, p.PropertyType));
				return true;
			}
			return false;
		}

		/// <summary>
		/// Converts a dynamic value to a .NET type for a reflective call or field write.
		/// </summary>
		public static object coerce(object v, System.Type t)
		{
			if (t == typeof(object)) return v;
			if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(v)) return v;
			if (t == typeof(int)) return toInt(v);
			if (t == typeof(double)) return toDouble(v);
			if (t == typeof(bool)) return toBool(v);
			if (t == typeof(string)) return toString(v);
			if (t == typeof(long)) return (long) toDouble(v);
			if (t == typeof(float)) return (float) toDouble(v);
			if (t.IsEnum) return System.Enum.ToObject(t, toInt(v));
			return v;
		}

		public static bool isNumber(object o)
		{
			return o is int || o is double || o is float || o is long || o is short || o is byte || o is uint || o is ulong || o is sbyte || o is ushort || o is decimal;
		}

		public static bool isInt(object o)
		{
			if (o is int) return true;
			if (o is double)
			{
				double d = (double) o;
				return d >= int.MinValue && d <= int.MaxValue && d == global::System.Math.Floor(d);
			}
			return false;
		}

		public static string toString(object obj)
		{
			if (obj == null) return null;
			string s = obj as string;
			if (s != null) return s;
			if (obj is bool) return ((bool) obj) ? "true" : "false";
			if (obj is double || obj is float) return formatDouble(Convert.ToDouble(obj, CultureInfo.InvariantCulture));
			if (obj is IFormattable) return ((IFormattable) obj).ToString(null, CultureInfo.InvariantCulture);
			return obj.ToString();
		}

		public static string formatDouble(double d)
		{
			if (double.IsNaN(d)) return "NaN";
			if (double.IsPositiveInfinity(d)) return "Infinity";
			if (double.IsNegativeInfinity(d)) return "-Infinity";
			if (d == global::System.Math.Floor(d) && global::System.Math.Abs(d) < 1e15) return ((long) d).ToString(CultureInfo.InvariantCulture);
			return d.ToString("R", CultureInfo.InvariantCulture);
		}

		public static int toInt(object obj)
		{
			if (obj == null) return 0;
			if (obj is int) return (int) obj;
			if (obj is double) return unchecked((int) (long) (double) obj);
			if (obj is bool) return ((bool) obj) ? 1 : 0;
			string s = obj as string;
			if (s != null) return toInt(haxe.root.Std.parseInt(s));
			if (obj is System.Enum) return Convert.ToInt32(obj);
			return unchecked((int) (long) Convert.ToDouble(obj, CultureInfo.InvariantCulture));
		}

		public static double toDouble(object obj)
		{
			if (obj == null) return 0.0;
			if (obj is double) return (double) obj;
			if (obj is int) return (int) obj;
			string s = obj as string;
			if (s != null) return haxe.root.Std.parseFloat(s);
			return Convert.ToDouble(obj, CultureInfo.InvariantCulture);
		}

		public static bool toBool(object obj)
		{
			if (obj == null) return false;
			if (obj is bool) return (bool) obj;
			return Convert.ToBoolean(obj, CultureInfo.InvariantCulture);
		}

		public static string concat(string a, string b)
		{
			return (a ?? "null") + (b ?? "null");
		}

		public static string concat(object a, object b)
		{
			return (toString(a) ?? "null") + (toString(b) ?? "null");
		}

		public static int compare(object a, object b)
		{
			if (isNumber(a) && isNumber(b))
			{
				double da = toDouble(a);
				double db = toDouble(b);
				return da < db ? -1 : (da > db ? 1 : 0);
			}
			string sa = a as string;
			string sb = b as string;
			if (sa != null && sb != null)
			{
				int c = string.CompareOrdinal(sa, sb);
				return c < 0 ? -1 : (c > 0 ? 1 : 0);
			}
			if (a == null || b == null) return a == b ? 0 : (a == null ? -1 : 1);
			IComparable ca = a as IComparable;
			if (ca != null) return ca.CompareTo(b);
			throw HaxeException.wrap("Cannot compare " + a + " and " + b);
		}

		public static bool eq(object a, object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (a == null || b == null) return false;
			if (isNumber(a) && isNumber(b)) return toDouble(a) == toDouble(b);
			return a.Equals(b);
		}

		public static bool refEq(object a, object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (a == null || b == null) return false;
			if (isNumber(a) && isNumber(b)) return toDouble(a) == toDouble(b);
			if (a is string || a is ValueType) return a.Equals(b);
			return false;
		}

		public static object plus(object a, object b)
		{
			if (a is string || b is string) return concat(a, b);
			if (a is int && b is int) return unchecked((int) a + (int) b);
			if (isNumber(a) && isNumber(b)) return toDouble(a) + toDouble(b);
			return concat(a, b);
		}
	}
}
