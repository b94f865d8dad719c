// Stands in for the Haxe runtime (hxcs): a thrown Haxe value wrapped as a .NET exception.
using System;

namespace haxe.lang
{
	public class HaxeException : Exception
	{
		public readonly object obj;

		public HaxeException(object obj) : base(Runtime.toString(obj) ?? "null")
		{
			this.obj = obj;
		}

		public object getObject()
		{
			return this.obj;
		}

		public static Exception wrap(object obj)
		{
			Exception e = obj as Exception;
			return e ?? new HaxeException(obj);
		}

		public static object unwrap(Exception e)
		{
			HaxeException he = e as HaxeException;
			return he != null ? he.obj : e;
		}

		public override string ToString()
		{
			return "Haxe Exception: " + this.Message;
		}
	}
}
