// Part of the JsonFx.Json replacement: which members of a type JsonReader and JsonWriter read and write.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace JsonFx.Json
{
    /// <summary>
    /// Public instance properties and fields, base class members first, named by JsonName or by their own name,
    /// leaving out those marked JsonIgnore.
    /// </summary>
    internal static class JsonMembers
    {
        public static IEnumerable<MemberInfo> Of(Type type)
        {
            var flags = BindingFlags.Public | BindingFlags.Instance;
            var properties = type.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0).Cast<MemberInfo>();
            return properties.Concat(type.GetFields(flags))
                .Where(m => !Attribute.IsDefined(m, typeof(JsonIgnoreAttribute), true))
                .OrderBy(m => Depth(m.DeclaringType));
        }

        public static string NameOf(MemberInfo member)
        {
            return JsonNameAttribute.GetJsonName(member) ?? member.Name;
        }

        public static Type TypeOf(MemberInfo member)
        {
            var property = member as PropertyInfo;
            return property != null ? property.PropertyType : ((FieldInfo)member).FieldType;
        }

        public static object Get(MemberInfo member, object target)
        {
            var property = member as PropertyInfo;
            return property != null ? property.GetValue(target, null) : ((FieldInfo)member).GetValue(target);
        }

        /// <summary>
        /// Sets a field or a property through its setter, private ones included; false for a property without one.
        /// </summary>
        public static bool Set(MemberInfo member, object target, object value)
        {
            var property = member as PropertyInfo;
            if (property == null)
            {
                ((FieldInfo)member).SetValue(target, value);
                return true;
            }
            // A private setter declared on a base class shows only through the declaring type.
            var declared = property.DeclaringType.GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            var setter = (declared ?? property).GetSetMethod(true);
            if (setter == null)
            {
                return false;
            }
            setter.Invoke(target, new[] { value });
            return true;
        }

        private static int Depth(Type type)
        {
            var depth = 0;
            for (var t = type.BaseType; t != null; t = t.BaseType)
            {
                depth++;
            }
            return depth;
        }
    }
}
