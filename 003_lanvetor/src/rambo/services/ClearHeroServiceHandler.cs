/*
 * Handles a service result that asks to remove one map item. storeResult files the incoming result
 * in context.storage under self.services.<id>, with its data nested under a clearHero key.
 * useResult later reads that record back by id, checks the key and passes the inner data to
 * applyResult. applyResult deletes the item from context.mapStorage when the item exists.
 * storeResult must have run for an id before useResult is called with that id.
 */
using System;
using elravan.core;
using haxe.lang;

namespace rambo.services {
	public class ClearHeroServiceHandler : global::rambo.RamboServiceHandler {
		
		/// <summary>
		/// This constructor takes no context and runs no setup of its own; only the base class
		/// receives the empty marker.
		/// </summary>
		public ClearHeroServiceHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Passes the context on to the base initializer, and every method below reads it back
		/// through this.context.
		/// </summary>
		public ClearHeroServiceHandler(global::rambo.Context context) : base(haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.ClearHeroServiceHandler.__hx_ctor_rambo_services_ClearHeroServiceHandler(this, context);
		}
		
		
		public static void __hx_ctor_rambo_services_ClearHeroServiceHandler(global::rambo.services.ClearHeroServiceHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// Reads data.mapItemToDelId as an int and turns it into a string key, so id 42 is looked
		/// up at the path items/42. A missing item makes the call do nothing and raises no error.
		/// </summary>
		public virtual void applyResult(double time, object data) {
			global::rambo.services.ClearHeroServiceHandler _gthis = this;
			if (this.context.mapStorage._get(new global::haxe.root.Array<object>(new object[]{((string) (@"items") ), global::haxe.root.Std.@string(((object) (((int) (global::haxe.lang.Runtime.getField_f(data, @"mapItemToDelId", 2069636348, true))) )))})) != null) {
				global::rambo.Context tmp = this.context;
				global::rambo.Context tmp1 = tmp;
				// Storage modification checks are off only for the delete. The finally block turns
				// them back on even if deleteItem throws, and it sets them to true rather than to
				// their earlier value.
				tmp.validateStorageModification = false;
				try {
					_gthis.context.mapStorage.deleteItem(((int) (global::haxe.lang.Runtime.getField_f(data, @"mapItemToDelId", 2069636348, true))));
				}
				finally {
					tmp1.validateStorageModification = true;
				}
			}
		}
		
		
		/// <summary>
		/// Keeps result.id and result.type as strings and nests result.data under clearHero, the
		/// one key that useResult accepts.
		/// </summary>
		public override void storeResult(object result) {
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{@"self", @"services", ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"id", 23515, true)))) )}), ((object) (new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"id", 23515, true)))) ), ((object) (new global::haxe.lang.DynamicObject(new int[]{952901671}, new object[]{((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) )}, new int[]{}, new double[]{})) ), ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"type", 1292432058, true)))) )}, new int[]{}, new double[]{})) ));
		}
		
		
		public override void useResult(string id, double time) {
			// The record must have been written by storeResult under the same id; if it is absent,
			// the method throws before any data is read.
			object result = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{@"self", @"services", ((string) (id) )}));
			if (result == null) {
				throw haxe.lang.HaxeException.wrap(@"Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			
			object data = null;
			// The first field name of the stored data must be clearHero; any other name throws an
			// error whose message includes the id.
			if (string.Equals(((string) (global::haxe.lang.Runtime.toString((((global::haxe.root.Reflect.fields(((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) ))[0]))))) ), ((string) (@"clearHero") ))) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true), @"clearHero", 952901671, true);
			}
			else {
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(((object) (@"Невалидные данные для сервиса с id = ") ), ((object) (id) )), ((object) (@". Ожидается clearHero") )));
			}
			
			
			this.applyResult(time, data);
		}
		
		
		/// <summary>
		/// Chooses by the hash passed in and returns a closure bound to this handler for useResult,
		/// storeResult or applyResult; any other hash goes to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1057945732:
				{
					return new global::haxe.lang.Closure(this, @"useResult", 1057945732);
				}
				
				
				case 433885086:
				{
					return new global::haxe.lang.Closure(this, @"storeResult", 433885086);
				}
				
				
				case 1149184235:
				{
					return new global::haxe.lang.Closure(this, @"applyResult", 1149184235);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// useResult and storeResult go through the runtime's reflective slow path. applyResult is
		/// called directly, with dynargs[0] converted to a double time and dynargs[1] passed as
		/// data.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 1057945732:
				case 433885086:
				{
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 1149184235:
				{
					this.applyResult(global::haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1]);
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			// Only the applyResult case reaches this line, so a dynamic call to applyResult yields
			// null.
			return null;
		}
		
	}
}
