/*
 * Provides integer arithmetic on bundles of amounts held as dynamic objects whose fields store
 * numbers. Each method reads field names by reflection, writes results into a new object and only
 * reads its inputs. Values are converted to int as they are read.
 */
using System;

namespace rambo
{
	public class ResourceTools : haxe.lang.HxObject
	{
		public ResourceTools ( haxe.lang.EmptyObject empty )
		{
		}
		
		
		public ResourceTools ( )
		{
			global::rambo.ResourceTools.__hx_ctor_rambo_ResourceTools ( this );
		}
		
		
		public static void __hx_ctor_rambo_ResourceTools ( global::rambo.ResourceTools __hx_this )
		{
		}
		
		
		/// <summary>
		/// Sums two bundles field by field: a is copied first, then each field of b is either added
		/// to a matching field or copied in, e.g. {gold:5} plus {gold:2, wood:1} gives {gold:7,
		/// wood:1}.
		/// </summary>
		public static object add ( object a, object b )
		{
			object c = new haxe.lang.DynamicObject ( new int[0], new object[0], new int[0], new double[0] );
			{
				int i = 0; haxe.root.Array fields = ((haxe.root.Array) (haxe.root.Reflect.fields(a)) );
				while (i < fields.length)
				{
					string fname = haxe.lang.Runtime.toString ( fields.__get(i) ); i++;
					haxe.root.Reflect.setField(c, fname, ((object) ( ((int) (haxe.lang.Runtime.toInt(haxe.root.Reflect.field(a, fname))) )) ));
				}
				
			}
			
			{
				int j = 0; haxe.root.Array otherFields = ((haxe.root.Array) (haxe.root.Reflect.fields(b)) );
				while (j < otherFields.length)
				{
					string fname1 = haxe.lang.Runtime.toString ( otherFields.__get(j) ); j++;
					if (haxe.root.Reflect.hasField(c, fname1))
					{
						haxe.root.Reflect.setField(c, fname1, ((object) ( ((int) (( ((int) (haxe.lang.Runtime.toInt(haxe.root.Reflect.field(c, fname1))) ) + ((int) (haxe.lang.Runtime.toInt(haxe.root.Reflect.field(b, fname1))) ) )) ) )) );
					}
					else
					{
						haxe.root.Reflect.setField(c, fname1, ((object) ( ((int) (haxe.lang.Runtime.toInt(haxe.root.Reflect.field(b, fname1))) )) ));
					}
					
				}
				
			}
			
			return c;
		}
		
		
		/// <summary>
		/// Subtracts b from a but keeps only fields of a whose result is above zero, so fields
		/// found only in b never appear and fields at zero or below are dropped: {gold:5, wood:1}
		/// minus {gold:2, wood:3} gives {gold:3}.
		/// </summary>
		public static object sub ( object a, object b )
		{
			object c = new haxe.lang.DynamicObject ( new int[0], new object[0], new int[0], new double[0] );
			{
				int i = 0; haxe.root.Array fields = ((haxe.root.Array) (haxe.root.Reflect.fields(a)) );
				while (i < fields.length)
				{
					string fname = haxe.lang.Runtime.toString ( fields.__get(i) ); i++;
					int v = ((int) (haxe.lang.Runtime.toInt(haxe.root.Reflect.field(a, fname))) );
					if (haxe.root.Reflect.hasField(b, fname))
					{
						v = ((int) (( v - ((int) (haxe.lang.Runtime.toInt(haxe.root.Reflect.field(b, fname))) ) )) );
					}
					
					if (( v > 0 ))
					{
						haxe.root.Reflect.setField(c, fname, ((object) ( ((int) (v) )) ));
					}
					
				}
				
			}
			
			return c;
		}
		
		
		/// <summary>
		/// Scales each amount; the int cast truncates the product toward zero, so {gold:5} times
		/// 0.5 gives {gold:2}.
		/// </summary>
		public static object mul ( object resources, double multiplier )
		{
			object r = new haxe.lang.DynamicObject ( new int[0], new object[0], new int[0], new double[0] );
			{
				int i = 0; haxe.root.Array fields = ((haxe.root.Array) (haxe.root.Reflect.fields(resources)) );
				while (i < fields.length)
				{
					string fname = haxe.lang.Runtime.toString ( fields.__get(i) ); i++;
					haxe.root.Reflect.setField(r, fname, ((object) ( ((int) ((haxe.lang.Runtime.toInt(haxe.root.Reflect.field(resources, fname)) * multiplier)) ) )) );
				}
				
			}
			
			return r;
		}
		
		
		/// <summary>
		/// Converts each amount through int to double, giving a bundle with the same fields and
		/// floating-point values.
		/// </summary>
		public static object toFloat ( object resources )
		{
			object r = new haxe.lang.DynamicObject ( new int[0], new object[0], new int[0], new double[0] );
			{
				int i = 0; haxe.root.Array fields = ((haxe.root.Array) (haxe.root.Reflect.fields(resources)) );
				while (i < fields.length)
				{
					string fname = haxe.lang.Runtime.toString ( fields.__get(i) ); i++;
					haxe.root.Reflect.setField(r, fname, ((object) ( ((double) (haxe.lang.Runtime.toInt(haxe.root.Reflect.field(resources, fname))) ) )) );
				}
				
			}
			
			return r;
		}
		
		
	}
}
