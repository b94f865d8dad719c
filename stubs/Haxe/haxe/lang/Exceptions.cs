// Stands in for the Haxe runtime (hxcs): the exception being handled by the current catch.
using System;

namespace haxe.lang
{
	public static class Exceptions
	{
		[ThreadStatic]
		public static Exception exception;
	}
}
