/*
 * Stores incoming inbox messages in player state. storeResult saves each service result in
 * context.storage under self.services.<id>, with its data nested under an inbox key. useResult
 * reads that record back, checks the key and passes the message to applyResult. applyResult
 * forwards the message to addMessage, which files it by its own id.
 */
using System;
using elravan.core;
using haxe.lang;

namespace rambo.services {
	public class InboxHandler : global::rambo.RamboServiceHandler {
		
		/// <summary>
		/// This constructor takes no context and runs no setup of its own.
		/// </summary>
		public InboxHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Passes the context to the base initializer; storage access below goes through it.
		/// </summary>
		public InboxHandler(global::rambo.Context context) : base(haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.InboxHandler.__hx_ctor_rambo_services_InboxHandler(this, context);
		}
		
		
		public static void __hx_ctor_rambo_services_InboxHandler(global::rambo.services.InboxHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// The service data is the message itself, so time is not used and the data is passed on
		/// unchanged.
		/// </summary>
		public virtual void applyResult(double time, object data) {
			this.addMessage(data);
		}
		
		
		/// <summary>
		/// Stores the message at self/inboxMessages/&lt;message.id&gt;. A second message with the
		/// same id replaces the first one, so there is at most one entry per id.
		/// </summary>
		public virtual void addMessage(object message) {
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{@"self", @"inboxMessages", ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(message, @"id", 23515, true)))) )}), ((object) (message) ));
		}
		
		
		/// <summary>
		/// Nests result.data under inbox, the key that useResult expects, and keeps id and type as
		/// strings.
		/// </summary>
		public override void storeResult(object result) {
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{@"self", @"services", ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"id", 23515, true)))) )}), ((object) (new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"id", 23515, true)))) ), ((object) (new global::haxe.lang.DynamicObject(new int[]{1041440582}, new object[]{((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) )}, new int[]{}, new double[]{})) ), ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"type", 1292432058, true)))) )}, new int[]{}, new double[]{})) ));
		}
		
		
		public override void useResult(string id, double time) {
			// A missing service record throws before any message is handled.
			object result = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{@"self", @"services", ((string) (id) )}));
			if (result == null) {
				throw haxe.lang.HaxeException.wrap(@"Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			
			object data = null;
			// Only stored data whose first field name is inbox is accepted; other data throws an
			// error naming the service id.
			if (string.Equals(((string) (global::haxe.lang.Runtime.toString((((global::haxe.root.Reflect.fields(((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) ))[0]))))) ), ((string) (@"inbox") ))) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true), @"inbox", 1041440582, true);
			}
			else {
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(((object) (@"Невалидные данные для сервиса с id = ") ), ((object) (id) )), ((object) (@". Ожидается inbox") )));
			}
			
			
			this.applyResult(time, data);
		}
		
		
		/// <summary>
		/// Returns a bound closure for useResult, storeResult, addMessage or applyResult, chosen by
		/// hash; unknown hashes go to the base class.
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
				
				
				case 26960294:
				{
					return new global::haxe.lang.Closure(this, @"addMessage", 26960294);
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
		/// addMessage and applyResult are called directly; applyResult converts its first argument
		/// to a double. The other two known methods use slowCallField.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 1057945732:
				case 433885086:
				{
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 26960294:
				{
					this.addMessage(dynargs[0]);
					break;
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
			
			// Reached by the addMessage and applyResult cases, which have no value of their own to
			// return.
			return null;
		}
		
	}
}
