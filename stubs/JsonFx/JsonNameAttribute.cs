// Stands in for JsonFx.Json's JsonNameAttribute (JsonFx v1): the JSON name of a property, field or enum value.
using System;
using System.Reflection;

namespace JsonFx.Json
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class JsonNameAttribute : Attribute
    {
        public JsonNameAttribute(string jsonName)
        {
            Name = jsonName;
        }

        public string Name { get; set; }

        /// <summary>
        /// The name given by the member's JsonName attribute, or null when it has none.
        /// </summary>
        public static string GetJsonName(MemberInfo member)
        {
            if (member == null)
            {
                return null;
            }
            var attribute = (JsonNameAttribute)GetCustomAttribute(member, typeof(JsonNameAttribute), true);
            return attribute == null ? null : attribute.Name;
        }
    }
}
