/*
 * Records a newly registered invited player. storeResult saves the service result in
 * context.storage under self/services/<id>, with its data nested under an inviteRegisterReward
 * key. useResult reads it back, checks the key and passes the data to applyResult, which hands
 * data.userId to onInvitedPlayerRegistered. That method adds the user to self/invites/users with
 * state 0, the starting state that the level reward handler later requires before it will grant a
 * reward.
 */
using System;
using elravan.core;
using haxe.lang;
using global::haxe.root;

namespace rambo.services {
	public class InviteRegisterRewardServiceHandler : global::rambo.RamboServiceHandler {
		
		/// <summary>
		/// This constructor takes no context and runs no setup of its own.
		/// </summary>
		public InviteRegisterRewardServiceHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Passes the context to the base initializer; storage is reached through it below.
		/// </summary>
		public InviteRegisterRewardServiceHandler(global::rambo.Context context) : base(haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.InviteRegisterRewardServiceHandler.__hx_ctor_rambo_services_InviteRegisterRewardServiceHandler(this, context);
		}
		
		
		public static void __hx_ctor_rambo_services_InviteRegisterRewardServiceHandler(global::rambo.services.InviteRegisterRewardServiceHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// Only data.userId is read, converted to a string; the time argument plays no part.
		/// </summary>
		public virtual void applyResult(double time, object data) {
			this.onInvitedPlayerRegistered(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, @"userId", 1106197254, true)));
		}
		
		
		public virtual void onInvitedPlayerRegistered(string userId) {
			// The invited users map must already exist; this method adds entries to it but never
			// creates the map, so a missing map throws.
			object _g = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{@"self", @"invites", @"users"}));
			if (_g == null) {
				throw haxe.lang.HaxeException.wrap(@"Value is null! (at src/rambo/services/InviteRegisterRewardServiceHandler.hx:16: characters 27-73)");
			}
			
			object current = _g;
			// Each user can be registered only once: an existing entry throws, whatever its state,
			// so a user at state 1 or 2 is never reset to 0.
			if (global::haxe.root.Reflect.hasField(current, ((string) (userId) ))) {
				throw haxe.lang.HaxeException.wrap(@"Приглашенный игрок уже есть в стейте");
			}
			
			
			// A new user starts at 0. Later level rewards move the user to 1, and each such move
			// is checked against the invites/maxCount limit.
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{@"self", @"invites", @"users", ((string) (userId) )}), ((object) (0) ));
		}
		
		
		/// <summary>
		/// Wraps result.data under inviteRegisterReward, the key that useResult checks, and stores
		/// id and type as strings.
		/// </summary>
		public override void storeResult(object result) {
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{@"self", @"services", ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"id", 23515, true)))) )}), ((object) (new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"id", 23515, true)))) ), ((object) (new global::haxe.lang.DynamicObject(new int[]{1606505947}, new object[]{((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) )}, new int[]{}, new double[]{})) ), ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"type", 1292432058, true)))) )}, new int[]{}, new double[]{})) ));
		}
		
		
		public override void useResult(string id, double time) {
			// Throws at once when no record was stored for this id.
			object result = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{@"self", @"services", ((string) (id) )}));
			if (result == null) {
				throw haxe.lang.HaxeException.wrap(@"Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			
			object data = null;
			// Accepts the stored data only when its first field name is inviteRegisterReward;
			// anything else throws an error naming the id.
			if (string.Equals(((string) (global::haxe.lang.Runtime.toString((((global::haxe.root.Reflect.fields(((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) ))[0]))))) ), ((string) (@"inviteRegisterReward") ))) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true), @"inviteRegisterReward", 1606505947, true);
			}
			else {
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(((object) (@"Невалидные данные для сервиса с id = ") ), ((object) (id) )), ((object) (@". Ожидается inviteRegisterReward") )));
			}
			
			
			this.applyResult(time, data);
		}
		
		
		/// <summary>
		/// Returns a bound closure for useResult, storeResult, onInvitedPlayerRegistered or
		/// applyResult, chosen by hash; unknown hashes go to the base class.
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
				
				
				case 2131434367:
				{
					return new global::haxe.lang.Closure(this, @"onInvitedPlayerRegistered", 2131434367);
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
		/// onInvitedPlayerRegistered gets dynargs[0] as a string, and applyResult gets a double
		/// time and its data. useResult and storeResult go through slowCallField.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 1057945732:
				case 433885086:
				{
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 2131434367:
				{
					this.onInvitedPlayerRegistered(global::haxe.lang.Runtime.toString(dynargs[0]));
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
			
			// Reached after the two directly called cases, so those dynamic calls return null.
			return null;
		}
		
	}
}
