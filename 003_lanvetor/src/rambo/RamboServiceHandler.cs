/*
 * Service handler that keeps a Context and offers storeResult and useResult as virtual methods,
 * both of which throw "not implemented" here. The remaining overrides let the Haxe runtime reach
 * these members by field hash: context can be read and written, and the two methods are returned
 * as closures or invoked with arguments from a dynamic array.
 */
using System;

namespace rambo
{
	public class RamboServiceHandler : haxe.lang.HxObject, haxe.lang.IHxObject, elravan.core.IServiceHandler, global::rambo.IRamboServiceHandler
	{
		/// <summary>
		/// Empty-object constructor skips setup, leaving context null until it is assigned.
		/// </summary>
		public RamboServiceHandler ( haxe.lang.EmptyObject empty )
		{
		}
		
		
		public RamboServiceHandler ( global::rambo.Context context )
		{
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler ( this, context );
		}
		
		
		/// <summary>
		/// Shared constructor body; stores the given context without checking it for null.
		/// </summary>
		public static void __hx_ctor_rambo_RamboServiceHandler ( global::rambo.RamboServiceHandler __hx_this, global::rambo.Context context )
		{
			__hx_this.context = context;
		}
		
		
		public global::rambo.Context context;
		
		public virtual void storeResult ( object result )
		{
			throw haxe.lang.HaxeException.wrap("not implemented");
		}
		
		
		public virtual void useResult ( string id, double time )
		{
			throw haxe.lang.HaxeException.wrap("not implemented");
		}
		
		
		public override object __hx_setField ( string field, int hash, object value, bool handleProperties )
		{
			switch (hash)
			{
				case 427267567:
				{
					this.context = ((global::rambo.Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField ( string field, int hash, bool throwErrors, bool isCheck, bool handleProperties )
		{
			switch (hash)
			{
				case 1057945732:
				{
					return new haxe.lang.Closure(this, "useResult", 1057945732);
				}
				
				
				case 433885086:
				{
					return new haxe.lang.Closure(this, "storeResult", 433885086);
				}
				
				
				case 427267567:
				{
					return this.context;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_invokeField ( string field, int hash, haxe.root.Array dynargs )
		{
			switch (hash)
			{
				case 1057945732:
				{
					// Arguments arrive untyped, so the first is converted to a string id and the
					// second to a double time before the call.
					this.useResult(haxe.lang.Runtime.toString(dynargs.__get(0)), haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					break;
				}
				
				
				case 433885086:
				{
					this.storeResult(dynargs.__get(0));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			// Matched methods return no value, so the dynamic call yields null.
			return null;
		}
		
		
		public override void __hx_getFields ( haxe.root.Array baseArr )
		{
			// Adds this class's own field before the base class appends its fields.
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
