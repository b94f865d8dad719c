/*
 * Handles a joinClanSuccess service result. storeResult files the raw result under self.services
 * by its id, wrapping the payload in a joinClanSuccess key. useResult later reads that entry back,
 * checks the key and unwraps it. applyResult then updates the player's clan state. If the player
 * already belongs to a different clan, applyResult only queues a leaveFromClan server command;
 * otherwise it clears the pending clan request, records the new clanId and queues a getClan
 * service for the user.
 */
using System;
using haxe.lang;
using haxe.root;

namespace rambo.services{
	public class JoinClanSuccessServiceHandler : global::rambo.RamboServiceHandler, global::haxe.lang.IHxObject{
		/// <summary>
		/// Skips the context setup done by the other constructor; nothing here runs the base
		/// initializer with a context.
		/// </summary>
		public    JoinClanSuccessServiceHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY){
		}
		
		
        public    JoinClanSuccessServiceHandler(global::rambo.Context context) : base(haxe.lang.EmptyObject.EMPTY){
			global::rambo.services.JoinClanSuccessServiceHandler.__hx_ctor_rambo_services_JoinClanSuccessServiceHandler(this, context);
		}
		
		
        /// <summary>
        /// Passes the context on to the base class initializer; this class sets nothing of its own.
        /// </summary>
        public static   void __hx_ctor_rambo_services_JoinClanSuccessServiceHandler(global::rambo.services.JoinClanSuccessServiceHandler __hx_this, global::rambo.Context context){
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// data is the payload unwrapped by useResult and must carry clanId.
		/// </summary>
		public virtual   void applyResult(double time, object data){
			string clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "clanId", 84724049, true));
			string prevClanId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "clanId"})));
			string _g = ( (!(object.Equals(prevClanId, default(object)) )) ? (prevClanId) : (default(string)) );
			// Example: stored clanId "A" and incoming "B" queues a leaveFromClan command naming
			// "B" and returns with storage untouched. A missing stored clanId, or a stored "B",
			// falls through to the join.
			if ((!(object.Equals(_g, default(object)) ) && !(object.Equals(_g, clanId) ))) {
				this.context.serverCommands.changes.push(global::elravan.core.Change.ExecuteServerCommand("leaveFromClan", new global::haxe.root.Array<object>(new object[]{clanId})));
				return;
			}
			// The pending request is removed before the userId check below, so a missing userId
			// throws after this delete has already happened.
			this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanRequestId"}));
			string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "userId"})));
			if (( object.Equals(userId, default(object)) ))  {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/JoinClanSuccessServiceHandler.hx:18: characters 21-60)");
			}
			
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "clanId"}), clanId);
			{
				object data1 = default(object);
				{
					// Inner flag object keyed by the same hash that useResult reads as
					// joinClanSuccess, set to true. It is nested in the getClan payload next to
					// clanId.
					object obj = new global::haxe.lang.DynamicObject(new int[]{1441899715}, new object[]{true}, new int[]{}, new double[]{});
					data1 = new global::haxe.lang.DynamicObject(new int[]{84724049, 1731187102}, new object[]{clanId, obj}, new int[]{}, new double[]{});
				}
				
				// The getClan service is queued on storage.changes for this user rather than run
				// here.
				this.context.storage.changes.push(global::elravan.core.Change.CreateService("getClan", "user", userId, data1));
			}
			
		}
		
		
		/// <summary>
		/// Saves the raw result so useResult can find it by id later. The entry keeps id and type
		/// and nests result.data under the joinClanSuccess key that useResult checks for.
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
						object obj = new global::haxe.lang.DynamicObject(new int[]{1441899715}, new object[]{resultData}, new int[]{}, new double[]{});
						wrappedData = obj;
					}
					
					object obj1 = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{resultId, wrappedData, resultType}, new int[]{}, new double[]{});
					resultEntry = obj1;
				}
				
				this.context.storage._set(path, resultEntry);
			}
			
		}
		
		
		/// <summary>
		/// Throws if nothing is stored for id. The first field name of the stored data must be
		/// joinClanSuccess, or an exception naming the id is thrown. Otherwise the unwrapped
		/// payload goes to applyResult with the given time.
		/// </summary>
		public override   void useResult(string id, double time){
			object serviceData = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "services", id}));
			if (( object.Equals(serviceData, default(object)) ))  {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			object data = default(object);
			if (global::System.String.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(serviceData, "data", 1113806378, true)).__get(0)), "joinClanSuccess")) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(serviceData, "data", 1113806378, true), "joinClanSuccess", 1441899715, true);
			}
			else  {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается joinClanSuccess"));
			}
			
			this.applyResult(time, data);
		}
		
		
		/// <summary>
		/// Dynamic field lookup by name hash: the three result methods come back as closures bound
		/// to this instance, and any other hash goes to the base class.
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
				
				
				case 1149184235:
				{
					return new global::haxe.lang.Closure(this, "applyResult", 1149184235);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic call by name hash. storeResult and useResult go through the runtime's slow
		/// reflective call. applyResult is called directly, with its first argument converted to a
		/// double, and the method then returns null.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs){
			switch (hash){
				case 433885086:
				case 1057945732:
				{
					return ((object) (global::haxe.lang.Runtime.slowCallField(this, field, dynargs)) );
				}
				
				
				case 1149184235:
				{
					this.applyResult(((double) (global::haxe.lang.Runtime.toDouble(dynargs.__get(0))) ), dynargs.__get(1));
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
