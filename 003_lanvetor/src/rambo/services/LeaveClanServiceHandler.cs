/*
 * Handles a leaveClan service result. storeResult files the result under self.services wrapped in
 * a leaveClan key, useResult checks and unwraps it, and applyResult updates player state. When the
 * payload's clanId matches the player's current clan, applyResult removes membership and role and
 * may record a rejoin cooldown. It also resets clan perks, moves hero places over the limit to
 * storage, notifies the client and clears clan war squads. Separately, a pending join request to
 * that same clan is dropped, so one result can cover both a left clan and a withdrawn request.
 */
using System;
using haxe.lang;
using haxe.root;

namespace rambo.services{
	public class LeaveClanServiceHandler : global::rambo.RamboServiceHandler, global::haxe.lang.IHxObject{
		/// <summary>
		/// Skips the context setup performed by the other constructor.
		/// </summary>
		public    LeaveClanServiceHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY){
		}
		
		
        public    LeaveClanServiceHandler(global::rambo.Context context) : base(haxe.lang.EmptyObject.EMPTY){
			global::rambo.services.LeaveClanServiceHandler.__hx_ctor_rambo_services_LeaveClanServiceHandler(this, context);
		}
		
		
        /// <summary>
        /// Passes the context to the base initializer; nothing else is set here.
        /// </summary>
        public static   void __hx_ctor_rambo_services_LeaveClanServiceHandler(global::rambo.services.LeaveClanServiceHandler __hx_this, global::rambo.Context context){
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// A clanId that is neither the current clan nor the pending request changes nothing.
		/// </summary>
		public virtual   void applyResult(double time, object data){
			global::rambo.Context context = this.context;
			string clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "clanId", 84724049, true));
			string curClanId = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "clanId"})));
			// Membership is torn down only when the stored clanId equals the payload's, so a
			// result for some other clan cannot remove the current one.
			if ((!(object.Equals(curClanId, default(object))) && object.Equals(curClanId, clanId))) {
				context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanId"}));
				context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanRole"}));
				bool isCooldown = false;
				// The cooldown is stored under clanJoinCooldowns keyed by clanId, holding
				// rejoinExpireTime as given. isCooldown tells the client event whether one was
				// set.
				if (global::haxe.root.Reflect.hasField(data, "rejoinExpireTime")) {
					isCooldown = true;
					context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "clanJoinCooldowns", clanId}), global::haxe.lang.Runtime.getField(data, "rejoinExpireTime", 1772236553, true));
				}
				
				context.modules.clanPerks.resetAllTrees();
				global::haxe.root.Array removedHeroes = new global::haxe.root.Array<object>(new object[]{});
				// Example: 7 heroPlace items with a limit of 5 gives 2 heroes to move. A count at
				// or under the limit gives zero or less, and no hero moves.
				int toRemoveNum = context.mapStorage.countItemsByType("heroPlace") - context.mapStorage.getMapItemLimit("heroPlace");
				if ((toRemoveNum > 0)) {
					// The move uses the payload's own time field, not the time argument of this
					// method.
					removedHeroes = context.modules.heroes.moveRedundantHeroesToStorage(global::haxe.lang.Runtime.getField_f(data, "time", 1291635725, true), toRemoveNum);
				}
				
				// removedHeroes stays the empty array when nothing was over the limit, so the
				// event carries a list either way.
				context.storage.changes.push(global::elravan.core.Change.ClientEvent(ClientEvent.ClanRemoved(isCooldown, removedHeroes)));
				context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanWarSquads"}));
			}
			
			// Runs whether or not the membership branch did. Example: a pending request to "C"
			// with a leave result for "C" clears the request even if the player was never a
			// member.
			string reqClanId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "clanRequestId"})));
			if (( (!(object.Equals(reqClanId, default(object))) && object.Equals(reqClanId, clanId))  )) {
				this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanRequestId"}));
			}
			
		}
		
		
		/// <summary>
		/// Saves the raw result under self.services by its id, nesting result.data under the
		/// leaveClan key that useResult requires, alongside the id and type.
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
						object obj = new global::haxe.lang.DynamicObject(new int[]{1385304173}, new object[]{resultData}, new int[]{}, new double[]{});
						wrappedData = obj;
					}
					
					object obj1 = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{resultId, wrappedData, resultType}, new int[]{}, new double[]{});
					resultEntry = obj1;
				}
				
				this.context.storage._set(path, resultEntry);
			}
			
		}
		
		
		/// <summary>
		/// Throws if nothing is stored for id, or if the stored data's first field is not
		/// leaveClan. On success, applyResult receives the unwrapped payload and the given time.
		/// </summary>
		public override   void useResult(string id, double time){
			object serviceData = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "services", id}));
			if (( object.Equals(serviceData, default(object)) ))  {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			object data = default(object);
			if (global::System.String.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(serviceData, "data", 1113806378, true)).__get(0)), "leaveClan")) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(serviceData, "data", 1113806378, true), "leaveClan", 1385304173, true);
			}
			else  {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается leaveClan"));
			}
			
			this.applyResult(time, data);
		}
		
		
		/// <summary>
		/// Maps the three result-method hashes to closures bound to this instance and defers every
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
		/// storeResult and useResult run through the slow reflective call. applyResult is called
		/// directly after converting its first argument to a double, and the method then returns
		/// null.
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
