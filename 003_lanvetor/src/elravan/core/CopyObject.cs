/*
 * Recursively copies Haxe arrays and DynamicObjects, so the copy can be changed without touching
 * the source. Every other value, class instances and strings included, comes back as the same
 * reference.
 */
using System;
namespace elravan.core
{
	/// <summary>
	/// Deep copies of plain data: arrays and anonymous objects are copied, other values shared.
	/// </summary>
	public class CopyObject
	{
		public static object copyObjectDynamic(object o)
		{
			global::haxe.root.Array arr = o as global::haxe.root.Array;
			if (arr != null)
			{
				global::haxe.root.Array<object> r = new global::haxe.root.Array<object>();
				for (int i = 0; i < arr.length; i++)
				{
					// Each element is copied in turn, so a nested array of any element type comes
					// out as a new Array<object>.
					r.push(global::elravan.core.CopyObject.copyObjectDynamic(arr.__get(i)));
				}
				
				return r;
			}
			
			if (o is global::haxe.lang.DynamicObject)
			{
				global::haxe.lang.DynamicObject r = new global::haxe.lang.DynamicObject();
				global::haxe.root.Array<object> fields = global::haxe.root.Reflect.fields(o);
				for (int i = 0; i < fields.length; i++)
				{
					string f = global::haxe.lang.Runtime.toString(fields.__get(i));
					// Only the fields that Reflect.fields reports are copied, each value copied
					// recursively.
					global::haxe.root.Reflect.setField(r, f, global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.root.Reflect.field(o, f)));
				}
				
				return r;
			}
			
			return o;
		}
		
		
	}
}
