/*
 * Handles clanLocked service results. storeResult saves a result under self.services.<id> with its
 * data wrapped under the clanLocked key. useResult reads that entry back and throws if it is
 * absent or if its first data field is not clanLocked.
 */
using System;
using haxe.lang;
using haxe.root;

namespace rambo.services {
	public class ClanLockedServiceHandler : global::rambo.RamboServiceHandler {
		
		/// <summary>
		/// Passes no context on; only the Context constructor hands one to RamboServiceHandler's
		/// initialiser.
		/// </summary>
		public ClanLockedServiceHandler(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public ClanLockedServiceHandler(global::rambo.Context context) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.ClanLockedServiceHandler.__hx_ctor_rambo_services_ClanLockedServiceHandler(this, context);
		}
		
		
		public static void __hx_ctor_rambo_services_ClanLockedServiceHandler(global::rambo.services.ClanLockedServiceHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(((global::rambo.RamboServiceHandler) (__hx_this) ), context);
		}
		
		
		/// <summary>
		/// Stored as {id, type, data}; a later result with the same id overwrites this entry.
		/// </summary>
		public override void storeResult(object result) {
			global::haxe.root.Array<object> storageKeyPush = new global::haxe.root.Array<object>(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
			object storagePush = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true)), new global::haxe.lang.DynamicObject(new int[]{1935041920}, new object[]{global::haxe.lang.Runtime.getField(result, "data", 1113806378, true)}, new int[]{}, new double[]{}), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true))}, new int[]{}, new double[]{});
			this.context.storage._set(storageKeyPush, storagePush);
		}
		
		
		/// <summary>
		/// The stored entry is read but not removed; an absent entry throws.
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
			// Only the first field name of the wrapper is compared; any other name throws with the
			// service id in the message.
			if (string.Equals(((string) (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(data, "data", 1113806378, true))[0])) ), "clanLocked")) {
				dataValue = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "data", 1113806378, true), "clanLocked", 1935041920, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается clanLocked"));
			}
			
		}
		
		
		/// <summary>
		/// Only useResult and storeResult resolve to closures here; every other name goes to the
		/// base class.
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
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
	}
}
