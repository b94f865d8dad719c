/*
 * Turns a fetched clan into a clan join for the player. storeResult keeps the incoming result in
 * context.storage under self.services.<id>, with its data wrapped under a getClan key. useResult
 * reads the record, checks that key and passes the unwrapped object to applyResult. applyResult
 * accepts only a joinClanSuccess purpose: it skips clans flagged as removed, and otherwise joins
 * the clan and queues a rating update for the server.
 */
using System;
using elravan.core;
using haxe.lang;

namespace rambo.services {
	public class GetClanServiceHandler : global::rambo.RamboServiceHandler {
		
		/// <summary>
		/// This constructor takes no context and runs no initialization of its own.
		/// </summary>
		public GetClanServiceHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Passes the context to the base initializer that the methods below depend on.
		/// </summary>
		public GetClanServiceHandler(global::rambo.Context context) : base(haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.GetClanServiceHandler.__hx_ctor_rambo_services_GetClanServiceHandler(this, context);
		}
		
		
		public static void __hx_ctor_rambo_services_GetClanServiceHandler(global::rambo.services.GetClanServiceHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// Here the parameter is the whole unwrapped object, not only its data. The choice is made
		/// by the first field name of result.purpose, and joinClanSuccess is the only name
		/// accepted.
		/// </summary>
		public virtual void applyResult(double time, object result) {
			if (string.Equals(((string) (global::haxe.lang.Runtime.toString((((global::haxe.root.Reflect.fields(((object) (global::haxe.lang.Runtime.getField(result, @"purpose", 1731187102, true)) ))[0]))))) ), ((string) (@"joinClanSuccess") ))) {
				// The removed flag is read only when the field exists, so an absent flag counts as
				// not removed. When the flag is present and true, the method returns without
				// joining and without queuing any command.
				if ((global::haxe.root.Reflect.hasField(((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) ), @"removed")) && (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true), @"removed", 1929387936, true)))) {
					return;
				}
				
				
				// The clan module applies the join with its second argument set to true. The
				// rating update command, which takes no arguments, is queued only after the join
				// has succeeded.
				this.context.modules.clan.applyClanJoin(((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) ), true);
				this.context.modules.clan.context.serverCommands.changes.push(((object) (global::elravan.core.Change.ExecuteServerCommand(@"updatePlayerClanRating", new global::haxe.root.Array<object>(new object[]{})))) );
			}
			else {
				// Any purpose other than joinClanSuccess throws invalid choice.
				throw haxe.lang.HaxeException.wrap(((object) (@"invalid choice") ));
			}
			
		}
		
		
		/// <summary>
		/// Wraps result.data under getClan, the key that useResult checks for; id and type are kept
		/// as strings.
		/// </summary>
		public override void storeResult(object result) {
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{@"self", @"services", ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"id", 23515, true)))) )}), ((object) (new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"id", 23515, true)))) ), ((object) (new global::haxe.lang.DynamicObject(new int[]{340072332}, new object[]{((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) )}, new int[]{}, new double[]{})) ), ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"type", 1292432058, true)))) )}, new int[]{}, new double[]{})) ));
		}
		
		
		public override void useResult(string id, double time) {
			// Fails at once if storeResult has not saved a record for this id.
			object result = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{@"self", @"services", ((string) (id) )}));
			if (result == null) {
				throw haxe.lang.HaxeException.wrap(@"Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			
			object data = null;
			// The first field name of the stored data must be getClan; any other name throws an
			// error carrying the id.
			if (string.Equals(((string) (global::haxe.lang.Runtime.toString((((global::haxe.root.Reflect.fields(((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) ))[0]))))) ), ((string) (@"getClan") ))) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true), @"getClan", 340072332, true);
			}
			else {
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(((object) (@"Невалидные данные для сервиса с id = ") ), ((object) (id) )), ((object) (@". Ожидается getClan") )));
			}
			
			
			this.applyResult(time, data);
		}
		
		
		/// <summary>
		/// Maps a hash to a bound closure for useResult, storeResult or applyResult, and falls back
		/// to the base class for any other hash.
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
		/// applyResult is invoked directly, with its first argument converted to a double.
		/// useResult and storeResult take the reflective slow path.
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
			
			// Only the applyResult branch breaks out to here, so its dynamic call yields null.
			return null;
		}
		
	}
}
