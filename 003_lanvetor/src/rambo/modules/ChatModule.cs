/*
 * Holds a single Context reference and lets it be read, written and listed by name hash, passing
 * every other field to the HxObject base.
 */
using System;
using haxe.lang;
namespace rambo.modules
{
	
	public class ChatModule : haxe.lang.HxObject
	{
		public    Context context;
		/// <summary>
		/// Leaves context null until the hash-keyed setter or the static helper assigns it.
		/// </summary>
		public ChatModule(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ChatModule(Context context) {
			// Assignment happens in the static helper, which takes the instance explicitly.
			global::rambo.modules.ChatModule.__hx_ctor_rambo_modules_ChatModule(this, context);
		}
		
		
		public static   void __hx_ctor_rambo_modules_ChatModule(global::rambo.modules.ChatModule __hx_this, global::rambo.Context context){
			__hx_this.context = context;
		}
		
		
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties){
			switch (hash){
				case 427267567:
				{
					// A value that is not a Context throws InvalidCastException here.
					this.context = ((global::rambo.Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			switch (hash){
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
		
		
		public override   void __hx_getFields(global::haxe.root.Array baseArr){
			// Adds its own field name first, then the base appends its names.
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
}
