/*
 * Replaces the player's list of inviters with the one sent by the server. storeResult saves the
 * service result in context.storage under self/services/<id>, with its data nested under an
 * inviters key. useResult reads the record back, checks that key and passes the inner data to
 * applyResult. applyResult writes data.users into self/invites/inviters.
 */
using System;
using elravan.core;
using haxe.lang;

namespace rambo.services {
	public class InvitersServiceHandler : global::rambo.RamboServiceHandler {
		
		/// <summary>
		/// This constructor takes no context and does no setup of its own.
		/// </summary>
		public InvitersServiceHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Passes the context to the base initializer that provides this.context.storage.
		/// </summary>
		public InvitersServiceHandler(global::rambo.Context context) : base(haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.InvitersServiceHandler.__hx_ctor_rambo_services_InvitersServiceHandler(this, context);
		}
		
		
		public static void __hx_ctor_rambo_services_InvitersServiceHandler(global::rambo.services.InvitersServiceHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// Writes data.users over self/invites/inviters as it stands, with no merge, so the
		/// previous value is replaced wholesale; time is not used.
		/// </summary>
		public virtual void applyResult(double time, object data) {
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{@"self", @"invites", @"inviters"}), ((object) (global::haxe.lang.Runtime.getField(data, @"users", 707948488, true)) ));
		}
		
		
		/// <summary>
		/// Nests result.data under inviters, the key that useResult expects, and keeps id and type
		/// as strings.
		/// </summary>
		public override void storeResult(object result) {
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{@"self", @"services", ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"id", 23515, true)))) )}), ((object) (new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"id", 23515, true)))) ), ((object) (new global::haxe.lang.DynamicObject(new int[]{1142102474}, new object[]{((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) )}, new int[]{}, new double[]{})) ), ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"type", 1292432058, true)))) )}, new int[]{}, new double[]{})) ));
		}
		
		
		public override void useResult(string id, double time) {
			// A missing record for the id throws before anything is written.
			object result = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{@"self", @"services", ((string) (id) )}));
			if (result == null) {
				throw haxe.lang.HaxeException.wrap(@"Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			
			object data = null;
			// The first field name of the stored data must be inviters; otherwise it throws an
			// error that includes the id.
			if (string.Equals(((string) (global::haxe.lang.Runtime.toString((((global::haxe.root.Reflect.fields(((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) ))[0]))))) ), ((string) (@"inviters") ))) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true), @"inviters", 1142102474, true);
			}
			else {
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(((object) (@"Невалидные данные для сервиса с id = ") ), ((object) (id) )), ((object) (@". Ожидается inviters") )));
			}
			
			
			this.applyResult(time, data);
		}
		
		
		/// <summary>
		/// Returns a closure for useResult, storeResult or applyResult, chosen by hash; any other
		/// hash is passed to the base class.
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
		/// applyResult is called directly with a double time and its data; useResult and
		/// storeResult go through the runtime's reflective call.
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
			
			// Only the applyResult case falls through to here, so its dynamic call yields null.
			return null;
		}
		
	}
}
