namespace Elravan.Utils
{
    using System.Text.Json;

    /// <summary>
    /// Reads and writes the framework's JSON data files; property names match without regard to
    /// case.
    /// </summary>
    public class JsonSerializer
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        };

        public T Deserialize<T>(string json)
        {
            return System.Text.Json.JsonSerializer.Deserialize<T>(json, Options);
        }

        public string Serialize(object value)
        {
            return System.Text.Json.JsonSerializer.Serialize(value, Options);
        }
    }
}
