/*
 * Internal LitJson position kinds: inside an array or object, property or not, or value.
 */
namespace LitJson
{
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
