/*
 * Holds a list named events, starting empty. The list can be reached directly or through field
 * access by hash: get, set and listing field names.
 */
using haxe.root;
using haxe.lang;
using System;

namespace rambo {
	public class CommandEvents : haxe.lang.HxObject {
		/// <summary>
		/// This constructor runs no initializer, so events stays null until it is set.
		/// </summary>
		public CommandEvents(haxe.lang.EmptyObject empty) {
		}
		
		
		public CommandEvents() {
			#line 3 "rambo/CommandEvents.hx"
			rambo.CommandEvents.__hx_ctor_rambo_CommandEvents(this);
		}
		
		
		/// <summary>
		/// Shared initializer called by the public constructor; it gives each instance its own
		/// empty list.
		/// </summary>
		public static void __hx_ctor_rambo_CommandEvents(rambo.CommandEvents __hx_this) {
			#line 4 "rambo/CommandEvents.hx"
			__hx_this.events = new global::haxe.root.Array<object>(new object[]{});
		}
		
		
		public global::haxe.root.Array<object> events;
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			#line 3 "rambo/CommandEvents.hx"
			// The case value is the hash of the events field. Any other hash is passed to the base
			// class.
			switch (hash) {
				case 376065817:
				{
					#line 3 "rambo/CommandEvents.hx"
					// The value is cast without a check, so a non-null value of another type
					// throws InvalidCastException.
					this.events = ((global::haxe.root.Array<object>) (value) );
					#line 3 "rambo/CommandEvents.hx"
					return value;
				}
				
				
				default:
				{
					#line 3 "rambo/CommandEvents.hx"
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			#line 3 "rambo/CommandEvents.hx"
			switch (hash) {
				case 376065817:
				{
					#line 3 "rambo/CommandEvents.hx"
					return this.events;
				}
				
				
				default:
				{
					#line 3 "rambo/CommandEvents.hx"
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			#line 3 "rambo/CommandEvents.hx"
			// Adds events before the base class adds its own field names.
			baseArr.push("events");
			#line 3 "rambo/CommandEvents.hx"
			base.__hx_getFields(baseArr);
		}
	}
}
