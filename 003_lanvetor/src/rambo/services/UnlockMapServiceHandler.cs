/*
 * Stores and checks results of the map-unlock service. storeResult writes the result under
 * ["self", "services", id] with its data wrapped under an "unlockMap" key. useResult loads that
 * entry by id and requires the wrapper key to be "unlockMap", throwing when the entry is missing
 * or differently keyed. Only useResult and storeResult are exposed to the dynamic runtime here.
 */
using System;

namespace rambo.services
{
	public class UnlockMapServiceHandler : global::rambo.RamboServiceHandler
	{
		/// <summary>
		/// Builds the object without calling __hx_ctor, leaving the context unset.
		/// </summary>
		public UnlockMapServiceHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		/// <summary>
		/// Runs the static __hx_ctor, which hands the context to the base handler.
		/// </summary>
		public UnlockMapServiceHandler(global::rambo.Context context) : base(haxe.lang.EmptyObject.EMPTY)
		{
			global::rambo.services.UnlockMapServiceHandler.__hx_ctor_rambo_services_UnlockMapServiceHandler(this, context);
		}
		
		
		public static void __hx_ctor_rambo_services_UnlockMapServiceHandler(global::rambo.services.UnlockMapServiceHandler __hx_this, global::rambo.Context context)
		{
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		public override void storeResult(object result)
		{
			global::haxe.root.Array serviceStateObjectPath = new global::haxe.root.Array(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
			object value = null;
			{
				// The entry keeps the result's id and type; its data field becomes {unlockMap:
				// result.data}, the single key useResult expects first.
				value = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true)), new global::haxe.lang.DynamicObject(new int[]{810365496}, new object[]{global::haxe.lang.Runtime.getField(result, "data", 1113806378, true)}, new int[]{}, new double[]{}), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true))}, new int[]{}, new double[]{});
			}
			
			this.context.storage._set(serviceStateObjectPath, value);
		}
		
		
		public override void useResult(string id, double time)
		{
			object serviceState = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "services", id}));
			// A null lookup means nothing was stored for this id, and it throws.
			if (( serviceState != null )) {
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			object data = default(object);
			// The check reads only the first key of the stored data object, e.g. stored data
			// {unlockMap: ...} passes.
			if (global::System.String.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(serviceState, "data", 1113806378, true)).__get(0)), "unlockMap")) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(serviceState, "data", 1113806378, true), "unlockMap", 810365496, true);
			}
			else {
				// Any other first key throws, with a message that includes the id.
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается unlockMap"));
			}
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			// Maps the hashes of useResult and storeResult to closures bound to this handler; any
			// other hash is resolved by the base class.
			switch (hash)
			{
				case 1057945732:
				{
					return new global::haxe.lang.Closure(this, "useResult", 1057945732);
				}
				
				
				case 433885086:
				{
					return new global::haxe.lang.Closure(this, "storeResult", 433885086);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
	}
}
