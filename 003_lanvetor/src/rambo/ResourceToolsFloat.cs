/*
 * Provides floating-point arithmetic on bundles of named amounts held in dynamic objects. Each
 * method enumerates fields by reflection and writes results into a new object. mul and sum apply
 * one scalar to every field, while mulMap and div combine two bundles field by field. roundToInt
 * turns a float bundle back into ints.
 */
using System;

namespace rambo
{
	public class ResourceToolsFloat : haxe.lang.HxObject
	{
		public ResourceToolsFloat ( haxe.lang.EmptyObject empty )
		{
		}
		
		
		public ResourceToolsFloat ( )
		{
			global::rambo.ResourceToolsFloat.__hx_ctor_rambo_ResourceToolsFloat ( this );
		}
		
		
		public static void __hx_ctor_rambo_ResourceToolsFloat ( global::rambo.ResourceToolsFloat __hx_this )
		{
		}
		
		
		/// <summary>
		/// Multiplies each amount by the same factor without rounding, so {gold:5} times 0.5 gives
		/// {gold:2.5}.
		/// </summary>
		public static object mul ( object resources, double multiplier )
		{
			object r = new haxe.lang.DynamicObject ( new int[0], new object[0], new int[0], new double[0] );
			{
				int i = 0; haxe.root.Array fields = ((haxe.root.Array) (haxe.root.Reflect.fields(resources)) );
				while (i < fields.length)
				{
					string fname = haxe.lang.Runtime.toString ( fields.__get(i) ); i++;
					haxe.root.Reflect.setField(r, fname, ((object) ( ((double) ((haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(resources, fname)) * multiplier)) ) )) );
				}
				
			}
			
			return r;
		}
		
		
		/// <summary>
		/// Adds the same value to every field rather than summing two bundles; {gold:1.5} with 2
		/// gives {gold:3.5}.
		/// </summary>
		public static object sum ( object resources, double value )
		{
			object r = new haxe.lang.DynamicObject ( new int[0], new object[0], new int[0], new double[0] );
			{
				int i = 0; haxe.root.Array fields = ((haxe.root.Array) (haxe.root.Reflect.fields(resources)) );
				while (i < fields.length)
				{
					string fname = haxe.lang.Runtime.toString ( fields.__get(i) ); i++;
					haxe.root.Reflect.setField(r, fname, ((object) ( ((double) ((haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(resources, fname)) + value)) ) )) );
				}
				
			}
			
			return r;
		}
		
		
		/// <summary>
		/// Multiplies matching fields; a field present in only one bundle is set to int 0, so the
		/// result holds the union of both key sets. The first pass copies a's values where b also
		/// has the field, and the second pass multiplies them by b's values: {gold:2, wood:3} with
		/// {gold:4, iron:1} gives {gold:8, wood:0, iron:0}.
		/// </summary>
		public static object mulMap ( object a, object b )
		{
			object c = new haxe.lang.DynamicObject ( new int[0], new object[0], new int[0], new double[0] );
			{
				int i = 0; haxe.root.Array fields = ((haxe.root.Array) (haxe.root.Reflect.fields(a)) );
				while (i < fields.length)
				{
					string fname = haxe.lang.Runtime.toString ( fields.__get(i) ); i++;
					if (haxe.root.Reflect.hasField(b, fname))
					{
						haxe.root.Reflect.setField(c, fname, ((object) ( ((double) (haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(a, fname))) ) )) );
					}
					else
					{
						haxe.root.Reflect.setField(c, fname, ((object) ( ((int) (0) )) ));
					}
					
				}
				
			}
			
			{
				int j = 0; haxe.root.Array otherFields = ((haxe.root.Array) (haxe.root.Reflect.fields(b)) );
				while (j < otherFields.length)
				{
					string fname1 = haxe.lang.Runtime.toString ( otherFields.__get(j) ); j++;
					if (haxe.root.Reflect.hasField(c, fname1))
					{
						haxe.root.Reflect.setField(c, fname1, ((object) ( ((double) (( ((double) (haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(c, fname1))) ) * ((double) (haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(b, fname1))) ) )) ) )) );
					}
					else
					{
						haxe.root.Reflect.setField(c, fname1, ((object) ( ((int) (0) )) ));
					}
					
				}
				
			}
			
			return c;
		}
		
		
		/// <summary>
		/// Same two-pass shape as mulMap but divides by b's value: {gold:6, wood:3} by {gold:2,
		/// iron:1} gives {gold:3, wood:0, iron:0}. A matching field whose divisor is zero yields
		/// Infinity or NaN from double division instead of throwing.
		/// </summary>
		public static object div ( object a, object b )
		{
			object c = new haxe.lang.DynamicObject ( new int[0], new object[0], new int[0], new double[0] );
			{
				int i = 0; haxe.root.Array fields = ((haxe.root.Array) (haxe.root.Reflect.fields(a)) );
				while (i < fields.length)
				{
					string fname = haxe.lang.Runtime.toString ( fields.__get(i) ); i++;
					if (haxe.root.Reflect.hasField(b, fname))
					{
						haxe.root.Reflect.setField(c, fname, ((object) ( ((double) (haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(a, fname))) ) )) );
					}
					else
					{
						haxe.root.Reflect.setField(c, fname, ((object) ( ((int) (0) )) ));
					}
					
				}
				
			}
			
			{
				int j = 0; haxe.root.Array otherFields = ((haxe.root.Array) (haxe.root.Reflect.fields(b)) );
				while (j < otherFields.length)
				{
					string fname1 = haxe.lang.Runtime.toString ( otherFields.__get(j) ); j++;
					if (haxe.root.Reflect.hasField(c, fname1))
					{
						haxe.root.Reflect.setField(c, fname1, ((object) ( ((double) (( ((double) (haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(c, fname1))) ) / ((double) (haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(b, fname1))) ) )) ) )) );
					}
					else
					{
						haxe.root.Reflect.setField(c, fname1, ((object) ( ((int) (0) )) ));
					}
					
				}
				
			}
			
			return c;
		}
		
		
		public static object roundToInt ( object resources )
		{
			object r = new haxe.lang.DynamicObject ( new int[0], new object[0], new int[0], new double[0] );
			{
				int i = 0; haxe.root.Array fields = ((haxe.root.Array) (haxe.root.Reflect.fields(resources)) );
				while (i < fields.length)
				{
					string fname = haxe.lang.Runtime.toString ( fields.__get(i) ); i++;
					// Each amount is rounded to the nearest whole number before the int cast, with
					// ties going up, so 2.5 becomes 3.
					haxe.root.Reflect.setField(r, fname, ((object) ( ((int) (haxe.root.Math.round(haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(resources, fname)))) ) )) );
				}
				
			}
			
			return r;
		}
		
		
	}
}
