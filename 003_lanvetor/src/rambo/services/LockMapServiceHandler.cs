/*
 * Keeps lockMap service results. storeResult files each result under self.services by its id, with
 * the payload nested under a lockMap key, and useResult later checks that stored entry. The class
 * declares no applyResult. Only storeResult and useResult are exposed for dynamic lookup, and
 * dynamic invocation is left to the base class.
 */
using System;
using haxe.lang;
using haxe.root;

namespace rambo.services{
	public class LockMapServiceHandler : global::rambo.RamboServiceHandler, global::haxe.lang.IHxObject{
		/// <summary>
		/// Skips the context setup performed by the other constructor.
		/// </summary>
		public    LockMapServiceHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY){
		}
		
		
        public    LockMapServiceHandler(global::rambo.Context context) : base(haxe.lang.EmptyObject.EMPTY){
			global::rambo.services.LockMapServiceHandler.__hx_ctor_rambo_services_LockMapServiceHandler(this, context);
		}
		
		
        /// <summary>
        /// Passes the context to the base initializer; the storage access below goes through that
        /// context.
        /// </summary>
        public static   void __hx_ctor_rambo_services_LockMapServiceHandler(global::rambo.services.LockMapServiceHandler __hx_this, global::rambo.Context context){
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// The lockMap key written here is the one useResult expects as the first data field; the
		/// id and type are kept beside it.
		/// </summary>
		public override   void storeResult(object result){
			{
				global::haxe.root.Array<object> path = new global::haxe.root.Array<object>(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
				object resultEntry = default(object);
				{
					string resultId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true));
					string resultType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true));
					object wrappedData = default(object);
					{
						object resultData = global::haxe.lang.Runtime.getField(result, "data", 1113806378, true);
						object obj = new global::haxe.lang.DynamicObject(new int[]{877341553}, new object[]{resultData}, new int[]{}, new double[]{});
						wrappedData = obj;
					}
					
					object obj1 = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{resultId, wrappedData, resultType}, new int[]{}, new double[]{});
					resultEntry = obj1;
				}
				
				this.context.storage._set(path, resultEntry);
			}
			
		}
		
		
		/// <summary>
		/// Throws if no entry exists for id, or if the entry's first data field is not lockMap,
		/// with a message naming the id. On success it changes no state and calls nothing further.
		/// </summary>
		public override   void useResult(string id, double time){
			object serviceData = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "services", id}));
			if (( object.Equals(serviceData, default(object)) ))  {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			object data = default(object);
			if (global::System.String.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(serviceData, "data", 1113806378, true)).__get(0)), "lockMap")) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(serviceData, "data", 1113806378, true), "lockMap", 877341553, true);
			}
			else  {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается lockMap"));
			}
			
		}
		
		
		/// <summary>
		/// Maps the two result-method hashes to closures bound to this instance and defers any
		/// other hash to the base class.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			switch (hash){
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
