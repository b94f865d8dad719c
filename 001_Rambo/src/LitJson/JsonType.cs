/*
 * The kind of value a JSON node holds; None is zero, the default.
 */
using System;

namespace LitJson
{
	public enum JsonType
	{
		None,
		Object,
		Array,
		String,
		Int,
		Long,
		Double,
		Boolean
	}
}
