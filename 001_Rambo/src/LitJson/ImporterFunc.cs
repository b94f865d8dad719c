/*
 * Untyped conversion of an input object to another object; ImporterFunc<TJson, TValue> is the
 * typed form.
 */
namespace LitJson
{
	internal delegate object ImporterFunc(object input);
}
