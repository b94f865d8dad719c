/*
 * Routes service results to handlers keyed by service type, on top of elravan.core.Services.
 * initHandlers builds a map of handlers that all share this Context. storeServiceData reads the
 * type field of incoming data, looks it up in handlers and passes the data to that handler's
 * storeResult. Service records sit in context storage at self, services and the service id, where
 * clearServiceData deletes one and getServiceType reads its type. The remaining overrides expose
 * context and these methods to the Haxe runtime by field hash.
 */
using System;

namespace rambo
{
	public class Services : elravan.core.Services
	{
		/// <summary>
		/// Empty-object constructor also passes the empty marker to the base, skipping all setup.
		/// </summary>
		public Services ( haxe.lang.EmptyObject empty ) : base(haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public Services ( global::rambo.Context context ) : base(haxe.lang.EmptyObject.EMPTY)
		{
			global::rambo.Services.__hx_ctor_rambo_Services ( this, context );
		}
		
		
		/// <summary>
		/// Context is stored before the base constructor body is called with context.storage, so
		/// this.context is already set for any override reached from that body; a null context
		/// throws at the storage access.
		/// </summary>
		public static void __hx_ctor_rambo_Services ( global::rambo.Services __hx_this, global::rambo.Context context )
		{
			__hx_this.context = context;
			elravan.core.Services.__hx_ctor_elravan_core_Services(__hx_this, context.storage);
		}
		
		
		public global::rambo.Context context;
		
		/// <summary>
		/// Each call builds a fresh map and fresh handler instances; the keys are the type strings
		/// storeServiceData matches, so a service type needs an entry here or storing its data
		/// throws.
		/// </summary>
		public override haxe.ds.StringMap initHandlers ( )
		{
			haxe.ds.StringMap r = new haxe.ds.StringMap();
			r.set("payment", new global::rambo.services.PaymentServiceHandler(this.context));
			r.set("inviters", new global::rambo.services.InvitersServiceHandler(this.context));
			r.set("inviteRegisterReward", new global::rambo.services.InviteRegisterRewardServiceHandler(this.context));
			r.set("inviteLevelReward", new global::rambo.services.InviteLevelRewardServiceHandler(this.context));
			r.set("matchmaking", new global::rambo.services.MatchmakingServiceHandler(this.context));
			r.set("battleResult", new global::rambo.services.BattleResultServiceHandler(this.context));
			r.set("selfBattleResult", new global::rambo.services.SelfBattleResultServiceHandler(this.context));
			r.set("clearHero", new global::rambo.services.ClearHeroServiceHandler(this.context));
			r.set("mineLost", new global::rambo.services.MineLostServiceHandler(this.context));
			r.set("lockMap", new global::rambo.services.LockMapServiceHandler(this.context));
			r.set("unlockMap", new global::rambo.services.UnlockMapServiceHandler(this.context));
			r.set("inbox", new global::rambo.services.InboxHandler(this.context));
			r.set("mineExpire", new global::rambo.services.MineExpireServideHandler(this.context));
			r.set("tournamentStart", new global::rambo.services.TournamentStartServiceHandler(this.context));
			r.set("tournamentEnd", new global::rambo.services.TournamentEndServiceHandler(this.context));
			r.set("getClan", new global::rambo.services.GetClanServiceHandler(this.context));
			r.set("createClan", new global::rambo.services.CreateClanServiceHandler(this.context));
			r.set("joinClanSuccess", new global::rambo.services.JoinClanSuccessServiceHandler(this.context));
			r.set("clanRequestReject", new global::rambo.services.ClanRequestRejectServiceHandler(this.context));
			r.set("leaveClan", new global::rambo.services.LeaveClanServiceHandler(this.context));
			r.set("clanLocked", new global::rambo.services.ClanLockedServiceHandler(this.context));
			r.set("clanRoleChanged", new global::rambo.services.ClanRoleChangedServiceHandler(this.context));
			r.set("addClanPerk", new global::rambo.services.AddClanPerkServiceHandler(this.context));
			r.set("removeHeroFromCarrier", new global::rambo.services.RemoveHeroFromCarrierServiceHandler(this.context));
			r.set("addBattleReport", new global::rambo.services.AddBattleReportServiceHandler(this.context));
			return r;
		}
		
		
		public override void storeServiceData ( object data )
		{
			// Data must carry a type field; its value is converted to a string and used as the
			// handler key, e.g. type payment selects PaymentServiceHandler.
			string type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(data, "type", 1292432058, true));
			global::rambo.IRamboServiceHandler h = ((global::rambo.IRamboServiceHandler) (((haxe.ds.StringMap) ((object) (this.handlers)) ).get(type)) );
			if (( h == null ))
			{
				// An unknown type throws with a message naming the type, so nothing is stored.
				throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Для сервиса ", type), " не зарегистрирован обработчик"));
			}
			
			h.storeResult(data);
		}
		
		
		public override void clearServiceData ( string id )
		{
			this.context.storage._delete(new haxe.root.Array(new object[]{"self", "services", id}));
		}
		
		
		public override object getServiceType ( string id )
		{
			// Reads the stored record at the same path clearServiceData deletes.
			object data = this.context.storage._get(new haxe.root.Array(new object[]{"self", "services", id}));
			if (( data != null ))
			{
			}
			else
			{
				// A missing record throws instead of returning null, so callers must ask only for
				// ids that are stored.
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Services.hx:69: characters 19-64)");
			}
			
			// Returns only the type string from the record, the same key storeServiceData uses to
			// pick a handler.
			return haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(data, "type", 1292432058, true));
		}
		
		
		public override object __hx_setField ( string field, int hash, object value, bool handleProperties )
		{
			switch (hash)
			{
				case 427267567:
				{
					this.context = ((global::rambo.Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField ( string field, int hash, bool throwErrors, bool isCheck, bool handleProperties )
		{
			switch (hash)
			{
				case 413682841:
				{
					return new haxe.lang.Closure(this, "getServiceType", 413682841);
				}
				
				
				case 1341031538:
				{
					return new haxe.lang.Closure(this, "clearServiceData", 1341031538);
				}
				
				
				case 1352866462:
				{
					return new haxe.lang.Closure(this, "storeServiceData", 1352866462);
				}
				
				
				case 2044373145:
				{
					return new haxe.lang.Closure(this, "initHandlers", 2044373145);
				}
				
				
				case 427267567:
				{
					return this.context;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override void __hx_getFields ( haxe.root.Array baseArr )
		{
			// Only context is added here; base fields are appended after it.
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
