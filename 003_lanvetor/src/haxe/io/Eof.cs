/*
 * Marks end of input as an object whose string form is "Eof". Dynamic lookups by field hash map
 * the hash used with the "toString" name to that method, and pass any other hash to the base
 * class.
 */
using System;
namespace haxe.io
{
	public class Eof : global::haxe.lang.HxObject
	{
		
		/// <summary>
		/// Skips the constructor helper, unlike the parameterless constructor.
		/// </summary>
		public Eof(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Eof()
		{
			global::haxe.io.Eof.__hx_ctor_haxe_io_Eof(this);
		}
		
		
		public static void __hx_ctor_haxe_io_Eof(global::haxe.io.Eof __hx_this)
		{
		}
		
		
		public virtual string toString()
		{
			return "Eof";
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			int __temp_hash94648813 = hash;
			switch (__temp_hash94648813)
			{
				case 946786476:
				{
					// Field access returns a closure bound to this instance instead of calling the
					// method.
					return new global::haxe.lang.Closure(this, "toString", 946786476);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			int __temp_hash423480554 = hash;
			switch (__temp_hash423480554)
			{
				case 946786476:
				{
					return this.toString();
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Makes .NET string conversion give the same "Eof" text.
		/// </summary>
		public override string ToString()
		{
			return this.toString();
		}
		
		
	}
}
