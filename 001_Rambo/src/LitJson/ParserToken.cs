/*
 * Parser grammar symbols whose values start at 65536, above every char code.
 */
using System;

namespace LitJson
{
	internal enum ParserToken
	{
		None = 65536,
		Number,
		True,
		False,
		Null,
		CharSeq,
		Char,
		Text,
		Object,
		ObjectPrime,
		Pair,
		PairRest,
		Array,
		ArrayPrime,
		Value,
		ValueRest,
		String,
		End,
		/// <summary>
		/// 65554 is also the value Epsilon would get implicitly after End.
		/// </summary>
		Epsilon = 65554
	}
}
