// Stands in for JsonFx.Json's JsonReader (JsonFx v1): parses with System.Text.Json, then builds JsonFx's untyped
// tree or fills the requested type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        private static readonly JsonDocumentOptions Options = new JsonDocumentOptions
        {
            CommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };

        /// <summary>
        /// Objects become Dictionary&lt;string, object&gt;, whole numbers int (long when too big), other numbers double,
        /// arrays a typed array when all items share one type, else object[].
        /// </summary>
        public static object Deserialize(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }
            // Malformed text throws System.Text.Json's JsonException here, whereas JsonFx throws
            // its own JsonDeserializationException.
            using (var document = JsonDocument.Parse(value, Options))
            {
                return ToUntyped(document.RootElement);
            }
        }

        public static T Deserialize<T>(string value)
        {
            return CoerceType<T>(Deserialize(value));
        }

        /// <summary>
        /// Fills T from a value of the untyped tree: objects by member JsonName (private setters too), enums by name.
        /// </summary>
        public static T CoerceType<T>(object value)
        {
            return (T)CoerceType(typeof(T), value);
        }

        private static object ToUntyped(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var dictionary = new Dictionary<string, object>();
                    foreach (var property in element.EnumerateObject())
                    {
                        dictionary[property.Name] = ToUntyped(property.Value);
                    }
                    return dictionary;
                case JsonValueKind.Array:
                    return ToArray(element.EnumerateArray().Select(ToUntyped).ToList());
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    int intValue;
                    long longValue;
                    if (element.TryGetInt32(out intValue))
                    {
                        return intValue;
                    }
                    if (element.TryGetInt64(out longValue))
                    {
                        return longValue;
                    }
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static Array ToArray(List<object> items)
        {
            Type itemType = null;
            foreach (var item in items)
            {
                var type = item == null ? null : item.GetType();
                if (type == null || (itemType != null && itemType != type))
                {
                    return items.ToArray();
                }
                itemType = type;
            }
            if (itemType == null)
            {
                return items.ToArray();
            }
            var array = Array.CreateInstance(itemType, items.Count);
            for (var i = 0; i < items.Count; i++)
            {
                array.SetValue(items[i], i);
            }
            return array;
        }

        private static object CoerceType(Type type, object value)
        {
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            var underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                return CoerceType(underlying, value);
            }
            if (type.IsEnum)
            {
                return ToEnum(type, value);
            }
            if (type.IsArray && value is IList)
            {
                var items = (IList)value;
                var array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (var i = 0; i < items.Count; i++)
                {
                    array.SetValue(CoerceType(type.GetElementType(), items[i]), i);
                }
                return array;
            }
            if (value is IDictionary<string, object>)
            {
                return ToObject(type, (IDictionary<string, object>)value);
            }
            if (value is IList && typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    list.Add(CoerceType(type.GetGenericArguments()[0], item));
                }
                return list;
            }
            // A value with no conversion throws Convert's own exceptions here, not JsonFx's
            // JsonTypeCoercionException.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static object ToEnum(Type type, object value)
        {
            var name = value as string;
            if (name == null)
            {
                return Enum.ToObject(type, value);
            }
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.Name == name || JsonNameAttribute.GetJsonName(field) == name)
                {
                    return field.GetValue(null);
                }
            }
            throw new ArgumentException(string.Format("\"{0}\" is not a value of {1}", name, type.Name));
        }

        private static object ToObject(Type type, IDictionary<string, object> values)
        {
            var genericDictionary = type.IsGenericType ? type.GetInterfaces().Concat(new[] { type })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>)) : null;
            if (genericDictionary != null)
            {
                var dictionary = (IDictionary)Activator.CreateInstance(type);
                var keyType = genericDictionary.GetGenericArguments()[0];
                var valueType = genericDictionary.GetGenericArguments()[1];
                foreach (var pair in values)
                {
                    // Object keys are text in JSON: a dictionary keyed by numbers gets them back as numbers.
                    dictionary[CoerceType(keyType, pair.Key)] = CoerceType(valueType, pair.Value);
                }
                return dictionary;
            }
            var result = Activator.CreateInstance(type, true);
            var members = JsonMembers.Of(type).ToList();
            foreach (var pair in values)
            {
                var member = members.FirstOrDefault(m => JsonMembers.NameOf(m) == pair.Key);
                if (member != null)
                {
                    JsonMembers.Set(member, result, CoerceType(JsonMembers.TypeOf(member), pair.Value));
                }
            }
            return result;
        }
    }
}
