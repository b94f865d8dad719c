/*
 * Applies the server's answer to a clan creation request. storeResult saves the raw result in
 * context.storage under self.services.<id>, with its data nested under a createClan key. useResult
 * reads that record back, checks the key and hands the inner object to applyResult. applyResult
 * either queues a client error event or records the new clan, spends its cost and joins it. If the
 * player already holds a different clan, it asks the server to remove the new one instead.
 */
using System;
using elravan.core;
using haxe.lang;

namespace rambo.services {
	public class CreateClanServiceHandler : global::rambo.RamboServiceHandler {
		
		/// <summary>
		/// This constructor takes no context and does no setup of its own.
		/// </summary>
		public CreateClanServiceHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Passes the context to the base initializer; the storage, defs, modules and server
		/// command queues used below all come from it.
		/// </summary>
		public CreateClanServiceHandler(global::rambo.Context context) : base(haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.CreateClanServiceHandler.__hx_ctor_rambo_services_CreateClanServiceHandler(this, context);
		}
		
		
		public static void __hx_ctor_rambo_services_CreateClanServiceHandler(global::rambo.services.CreateClanServiceHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// The first field name of data selects the branch: error or result. Any other name,
		/// including data with no fields at all, ends in the invalid choice exception.
		/// </summary>
		public virtual void applyResult(double time, object data) {
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(data)[0])) {
				case "error":
				{
					// Error case: the error text is wrapped as a ClanCreateError client event and
					// pushed onto storage.changes. Nothing else in storage changes.
					this.context.storage.changes.push(global::elravan.core.Change.ClientEvent(rambo.ClientEvent.ClanCreateError(((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, @"error", 1932118984, true))) ))));
					break;
				}
				
				
				case "result":
				{
					object res = global::haxe.lang.Runtime.getField(data, @"result", 142895325, true);
					object clan = global::haxe.lang.Runtime.getField(res, @"clan", 1103259606, true);
					// clanId is the id of the clan that the server created. curClanId is the clan
					// id already stored for the player, or null if none is stored.
					string clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(clan, @"id", 23515, true));
					string _g = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{@"self", @"clanId"})));
					string curClanId = (!(string.Equals(_g, default(string)))) ? (_g) : default(string);
					// For example, a stored "c1" and a new "c2" queue removeOwnClan with "c2" and
					// return before any resources are spent. If no id is stored, or the stored id
					// equals clanId, the method goes on to the spend.
					if (((!(string.Equals(curClanId, default(string))))) && (!(string.Equals(curClanId, clanId)))) {
						this.context.serverCommands.changes.push(((object) (global::elravan.core.Change.ExecuteServerCommand(@"removeOwnClan", new global::haxe.root.Array<object>(new object[]{((string) (clanId) )}))) ));
						return;
					}
					
					
					// The cost is read from defs at clan/creationCost, and spendReal from the
					// result is passed as a flag. Spending comes before the clan fields are
					// written, so if the spend throws, clanId and clanRole stay unchanged.
					this.context.modules.player.spendResources(((object) (this.context.defs._get(new global::haxe.root.Array<object>(new object[]{@"clan", @"creationCost"}))) ), global::rambo.ResourceChangeReason.ClanCreate, global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(res, @"spendReal", 1984962012, true)));
					// The player becomes the clan leader, and the clan module then applies the
					// join with its second argument set to false.
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{@"self", @"clanId"}), ((object) (clanId) ));
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{@"self", @"clanRole"}), ((object) (@"leader") ));
					this.context.modules.clan.applyClanJoin(((object) (clan) ), false);
					break;
				}
				
				
				default:
				{
					throw haxe.lang.HaxeException.wrap(((object) (@"invalid choice") ));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Nests result.data under createClan, the one key that useResult accepts for this handler;
		/// id and type are stored as strings.
		/// </summary>
		public override void storeResult(object result) {
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{@"self", @"services", ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"id", 23515, true)))) )}), ((object) (new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"id", 23515, true)))) ), ((object) (new global::haxe.lang.DynamicObject(new int[]{1414539506}, new object[]{((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) )}, new int[]{}, new double[]{})) ), ((string) (global::haxe.lang.Runtime.toString((global::haxe.lang.Runtime.getField(result, @"type", 1292432058, true)))) )}, new int[]{}, new double[]{})) ));
		}
		
		
		public override void useResult(string id, double time) {
			// A record that storeResult never wrote makes this method throw before anything is
			// applied.
			object result = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{@"self", @"services", ((string) (id) )}));
			if (result == null) {
				throw haxe.lang.HaxeException.wrap(@"Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			
			object data = null;
			// The stored data's first field name must be createClan; otherwise it throws an error
			// naming the id.
			if (string.Equals(((string) (global::haxe.lang.Runtime.toString((((global::haxe.root.Reflect.fields(((object) (global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true)) ))[0]))))) ), ((string) (@"createClan") ))) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(result, @"data", 1113806378, true), @"createClan", 1414539506, true);
			}
			else {
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(((object) (@"Невалидные данные для сервиса с id = ") ), ((object) (id) )), ((object) (@". Ожидается createClan") )));
			}
			
			
			this.applyResult(time, data);
		}
		
		
		/// <summary>
		/// Returns a closure for useResult, storeResult or applyResult, chosen by hash; any other
		/// hash is resolved by the base class.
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
		/// Only applyResult is called directly, with its time converted to double. useResult and
		/// storeResult go through slowCallField, and unknown hashes go to the base class.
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
			
			// Reached only after the applyResult case, so a dynamic call to it returns null.
			return null;
		}
		
	}
}
