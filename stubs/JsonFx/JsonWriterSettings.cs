// Stands in for JsonFx.Json's JsonWriterSettings (JsonFx v1): only the setting the client sets.
namespace JsonFx.Json
{
    public class JsonWriterSettings
    {
        public bool PrettyPrint { get; set; }
    }
}
