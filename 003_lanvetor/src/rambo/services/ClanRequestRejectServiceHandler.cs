/*
 * Handles a clan request rejection. storeResult saves the result under self.services.<id> wrapped
 * as clanRequestReject, and useResult reads and checks that entry before passing its payload to
 * applyResult. applyResult clears self.clanRequestId only when it matches the payload's clanId. In
 * every case it queues a ClanRequestRejected client event on the storage change list.
 */
using System;
using haxe.lang;
using haxe.root;

namespace rambo.services {
	public class ClanRequestRejectServiceHandler : global::rambo.RamboServiceHandler {
		
		public ClanRequestRejectServiceHandler(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Only this constructor hands the context to RamboServiceHandler's initialiser; the
		/// EmptyObject one passes none.
		/// </summary>
		public ClanRequestRejectServiceHandler(global::rambo.Context context) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.ClanRequestRejectServiceHandler.__hx_ctor_rambo_services_ClanRequestRejectServiceHandler(this, context);
		}
		
		
		public static void __hx_ctor_rambo_services_ClanRequestRejectServiceHandler(global::rambo.services.ClanRequestRejectServiceHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(((global::rambo.RamboServiceHandler) (__hx_this) ), context);
		}
		
		
		/// <summary>
		/// A rejection for a different clan, or one with no pending request, leaves clanRequestId
		/// in place, but the client event is still queued.
		/// </summary>
		public virtual void applyResult(double time, object data) {
			string currentClanRequestId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "clanRequestId"})));
			// The pending request is cleared only when the stored id is non-null and equal, as a
			// string, to data.clanId.
			if ((( ( ! (string.Equals(((string) (currentClanRequestId) ), ((string) (default(string)) ))) ) && string.Equals(currentClanRequestId, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "clanId", 84724049, true))) ))) {
				this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanRequestId"}));
			}
			
			this.context.storage.changes.push(elravan.core.Change.ClientEvent(global::rambo.ClientEvent.ClanRequestRejected));
		}
		
		
		/// <summary>
		/// Stored as {id, type, data}; the wrapper key clanRequestReject is what useResult checks,
		/// and a later result with the same id overwrites this entry.
		/// </summary>
		public override void storeResult(object result) {
			global::haxe.root.Array<object> storageKeyPush = new global::haxe.root.Array<object>(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
			object storagePush = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true)), new global::haxe.lang.DynamicObject(new int[]{1284293720}, new object[]{global::haxe.lang.Runtime.getField(result, "data", 1113806378, true)}, new int[]{}, new double[]{}), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true))}, new int[]{}, new double[]{});
			this.context.storage._set(storageKeyPush, storagePush);
		}
		
		
		/// <summary>
		/// Throws when there is no entry for id or its first data field is not clanRequestReject;
		/// the entry is not removed after being applied.
		/// </summary>
		public override void useResult(string id, double time) {
			object tmp = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "services", id}));
			if (tmp != default(object)) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			object data = tmp;
			object dataValue;
			if (string.Equals(((string) (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(data, "data", 1113806378, true))[0])) ), "clanRequestReject")) {
				dataValue = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "data", 1113806378, true), "clanRequestReject", 1284293720, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается clanRequestReject"));
			}
			
			this.applyResult(time, dataValue);
		}
		
		
		/// <summary>
		/// Resolves useResult, storeResult and applyResult to closures bound to this; other names
		/// go to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1057945732:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "useResult", 1057945732)) );
					}
					
					
					case 433885086:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "storeResult", 433885086)) );
					}
					
					
					case 1149184235:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "applyResult", 1149184235)) );
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// applyResult is unboxed and called directly; storeResult and useResult go through
		/// slowCallField, and the void call returns null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array<object> dynargs) {
			switch (hash) {
				case 433885086:
				case 1057945732:
				{
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 1149184235:
				{
					this.applyResult(global::haxe.lang.Runtime.toDouble(dynargs[0]), ((object) (dynargs[1]) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
	}
}
