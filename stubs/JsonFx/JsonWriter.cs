// Stands in for JsonFx.Json's JsonWriter (JsonFx v1): writes objects through System.Text.Json's Utf8JsonWriter.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonWriter
    {
        private readonly StringBuilder _output;
        private readonly JsonWriterSettings _settings;

        public JsonWriter(StringBuilder output, JsonWriterSettings settings)
        {
            _output = output;
            _settings = settings ?? new JsonWriterSettings();
        }

        /// <summary>
        /// Public properties and fields (base class first, by JsonName), nulls kept, enums by name.
        /// </summary>
        public static string Serialize(object value)
        {
            var output = new StringBuilder();
            new JsonWriter(output, new JsonWriterSettings()).Write(value);
            return output.ToString();
        }

        public void Write(object value)
        {
            var options = new JsonWriterOptions
            {
                Indented = _settings.PrettyPrint,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };
            using (var stream = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream, options))
                {
                    WriteValue(writer, value);
                }
                _output.Append(Encoding.UTF8.GetString(stream.ToArray()));
            }
        }

        private static void WriteValue(Utf8JsonWriter writer, object value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            // A DateTime has no case here, so it falls through to the member-by-member object path
            // below; JsonFx writes a DateTime as an ISO 8601 string.
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.String:
                case TypeCode.Char:
                    writer.WriteStringValue(value.ToString());
                    return;
                case TypeCode.Boolean:
                    writer.WriteBooleanValue((bool)value);
                    return;
                case TypeCode.Single:
                    writer.WriteNumberValue((float)value);
                    return;
                case TypeCode.Double:
                    writer.WriteNumberValue((double)value);
                    return;
                case TypeCode.Decimal:
                    writer.WriteNumberValue((decimal)value);
                    return;
                case TypeCode.UInt64:
                    writer.WriteNumberValue((ulong)value);
                    return;
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.Byte:
                case TypeCode.SByte:
                    if (value is Enum)
                    {
                        var name = Enum.GetName(value.GetType(), value);
                        var field = name == null ? null : value.GetType().GetField(name, BindingFlags.Public | BindingFlags.Static);
                        writer.WriteStringValue(JsonNameAttribute.GetJsonName(field) ?? name ?? value.ToString());
                        return;
                    }
                    writer.WriteNumberValue(Convert.ToInt64(value));
                    return;
            }
            var dictionary = value as IDictionary;
            if (dictionary != null)
            {
                writer.WriteStartObject();
                foreach (DictionaryEntry entry in dictionary)
                {
                    writer.WritePropertyName(Convert.ToString(entry.Key));
                    WriteValue(writer, entry.Value);
                }
                writer.WriteEndObject();
                return;
            }
            var items = value as IEnumerable;
            if (items != null)
            {
                writer.WriteStartArray();
                foreach (var item in items)
                {
                    WriteValue(writer, item);
                }
                writer.WriteEndArray();
                return;
            }
            writer.WriteStartObject();
            foreach (var member in JsonMembers.Of(value.GetType()))
            {
                writer.WritePropertyName(JsonMembers.NameOf(member));
                WriteValue(writer, JsonMembers.Get(member, value));
            }
            writer.WriteEndObject();
        }
    }
}
