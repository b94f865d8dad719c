namespace Elravan.Utils
{
    using System.Collections.Generic;

    /// <summary>
    /// Reads a strings file: one JSON object of key to string.
    /// </summary>
    public static class JsonLocaleParser
    {
        public static Dictionary<string, string> ParseStrings(string text, JsonSerializer serializer)
        {
            return serializer.Deserialize<Dictionary<string, string>>(text);
        }
    }
}
