/*
 * Untyped callback that writes an object through a JsonWriter; ExporterFunc<T> is the typed form.
 */
namespace LitJson
{
	internal delegate void ExporterFunc(object obj, JsonWriter writer);
}
