/*
 * Grants the reward state for an invited player who reaches a level. storeResult saves the service
 * result in context.storage under self.services.<id>, with its data nested under an
 * inviteLevelReward key. useResult reads the record, checks the key and passes the data to
 * applyResult, which takes the userId and calls onInvitedPlayerReachedLevel. That method reads
 * self/invites/users, a map from user id to an int state, and moves a user from 0 to 1 while fewer
 * users than the defs limit are in state 1 or 2. A user must already be in the map with state 0,
 * which is the value the register reward handler writes.
 */
using System;
using elravan.core;
using haxe.lang;

namespace rambo.services {
	public class InviteLevelRewardServiceHandler : global::rambo.RamboServiceHandler {
		
		/// <summary>
		/// This constructor takes no context and does no initialization of its own.
		/// </summary>
		public InviteLevelRewardServiceHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Passes the context to the base initializer that supplies storage and defs.
		/// </summary>
		public InviteLevelRewardServiceHandler(global::rambo.Context context) : base(haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.InviteLevelRewardServiceHandler.__hx_ctor_rambo_services_InviteLevelRewardServiceHandler(this, context);
		}
		
		
		public static void __hx_ctor_rambo_services_InviteLevelRewardServiceHandler(global::rambo.services.InviteLevelRewardServiceHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// Only data.userId is used, converted to a string; time is ignored.
		/// </summary>
		public virtual void applyResult(double time, object data) {
			this.onInvitedPlayerReachedLevel(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, @"userId", 1106197254, true)));
		}
		
		
		public virtual void onInvitedPlayerReachedLevel(string userId) {
			// The invited users map must already exist in storage; without it, the method throws.
			object _g = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{@"self", @"invites", @"users"}));
			if (_g == null) {
				throw haxe.lang.HaxeException.wrap(@"Value is null! (at src/rambo/services/InviteLevelRewardServiceHandler.hx:15: characters 20-66)");
			}
			
			object current = _g;
			// The user must already be listed; an unknown id throws an error instead of being
			// added.
			if (!(global::haxe.root.Reflect.hasField(current, ((string) (userId) )))) {
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(((object) (@"Игрок ") ), ((object) (userId) )), ((object) (@" отсутствует в стейте") )));
			}
			
			// The user's state must be 0. Any other value means the reward was already granted or
			// taken, and the method throws.
			if (haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(current, ((string) (userId) ))) != 0) {
				throw haxe.lang.HaxeException.wrap(@"Невозможно выдать награду за получение игроком уровня. Она ужа выдана или забрана.");
			}
			
			// Counts the users whose state is 1 or 2, across the whole map and including the
			// current user, whose state is known to be 0 here. Log.trace prints each state as a
			// number and does not change the count.
			int count = 0;
			{
				int _g1 = 0;
				global::haxe.root.Array _g2 = global::haxe.root.Reflect.fields(current);
				while (_g1 < _g2.length) {
					string key = ((string) (global::haxe.lang.Runtime.toString(_g2[_g1])) );
					_g1++;
					{
						global::haxe.Log.trace.__hx_invoke2_o(((double) (haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(current, ((string) (key) )))) ), haxe.lang.Runtime.undefined, ((double) (0) ), ((haxe.lang.DynamicObject) (new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{@"onInvitedPlayerReachedLevel", @"rambo.services.InviteLevelRewardServiceHandler", @"InviteLevelRewardServiceHandler.hx"}, new int[]{1981972957}, new double[]{((double) (24) )})) ));
						if ((haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(current, ((string) (key) ))) == 1) || (haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(current, ((string) (key) ))) == 2)) {
							count++;
						}
						
					}
					
				}
				
			}
			
			// The limit is defs invites/maxCount. For example, with users {a:1, b:2, c:0} and a
			// limit of 2, a call for c finds a count of 2, returns, and leaves c at 0. With a
			// limit of 3, c becomes 1. Reaching the limit is a silent return, not an error.
			if (haxe.lang.Runtime.compare(((int) (count) ), ((int) (haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{@"invites", @"maxCount"})))) )) >= 0) {
				return;
			}
			
			
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{@"self", @"invites", @"users", ((string) (userId) )}), ((object) (1) ));
		}
		
		
		/// <summary>
		/// Nests result.data under inviteLevelReward, the key that useResult requires, and stores
		/// id and type as strings.
		/// </summary>
		public override void storeResult(object result) {
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{@"self", @"services", ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"id", 23515, true)))) )}), ((object) (new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"id", 23515, true)))) ), ((object) (new global::haxe.lang.DynamicObject(new int[]{332921034}, new object[]{((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) )}, new int[]{}, new double[]{})) ), ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"type", 1292432058, true)))) )}, new int[]{}, new double[]{})) ));
		}
		
		
		public override void useResult(string id, double time) {
			// Throws if storeResult has not written a record for this id.
			object result = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{@"self", @"services", ((string) (id) )}));
			if (result == null) {
				throw haxe.lang.HaxeException.wrap(@"Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			
			object data = null;
			// The stored data's first field name must be inviteLevelReward; otherwise it throws an
			// error that includes the id.
			if (string.Equals(((string) (global::haxe.lang.Runtime.toString((((global::haxe.root.Reflect.fields(((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) ))[0]))))) ), ((string) (@"inviteLevelReward") ))) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true), @"inviteLevelReward", 332921034, true);
			}
			else {
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(((object) (@"Невалидные данные для сервиса с id = ") ), ((object) (id) )), ((object) (@". Ожидается inviteLevelReward") )));
			}
			
			
			this.applyResult(time, data);
		}
		
		
		/// <summary>
		/// Returns a closure bound to this handler for useResult, storeResult,
		/// onInvitedPlayerReachedLevel or applyResult, chosen by hash; other hashes go to the base
		/// class.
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
				
				
				case 214741199:
				{
					return new global::haxe.lang.Closure(this, @"onInvitedPlayerReachedLevel", 214741199);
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
		/// onInvitedPlayerReachedLevel takes dynargs[0] as a string user id, and applyResult takes
		/// a double time and the data. useResult and storeResult take the slow reflective path.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 1057945732:
				case 433885086:
				{
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 214741199:
				{
					this.onInvitedPlayerReachedLevel(global::haxe.lang.Runtime.toString(dynargs[0]));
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
			
			// Reached after either directly called case, so dynamic calls to them return null.
			return null;
		}
		
	}
}
