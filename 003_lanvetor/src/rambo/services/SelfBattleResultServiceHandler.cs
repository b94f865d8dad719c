/*
 * Applies a self-battle result whose payload holds a selfBattleReport. When the report carries a
 * battleId, that id becomes self/lastBattleId. When it also carries a battleReportId that names a
 * stored report, the stored report gets the battleId and loses its replay. If the report is
 * flagged needClanBroadcast, it is then queued as a clanWarBroadcastBattleReport server command.
 * storeResult and useResult follow the store-then-read path under self/services/<id>, with the
 * payload keyed selfBattleResult.
 */
using System;

namespace rambo.services {
	public class SelfBattleResultServiceHandler : global::rambo.RamboServiceHandler {
		
		/// <summary>
		/// Does no setup of its own; it only forwards the EMPTY marker to the base constructor.
		/// </summary>
		public SelfBattleResultServiceHandler(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Forwards EMPTY to the base, then the static initializer passes the context to the
		/// RamboServiceHandler initializer.
		/// </summary>
		public SelfBattleResultServiceHandler(global::rambo.Context context) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.SelfBattleResultServiceHandler.__hx_ctor_rambo_services_SelfBattleResultServiceHandler(this, context);
		}
		
		
		public static   void __hx_ctor_rambo_services_SelfBattleResultServiceHandler(global::rambo.services.SelfBattleResultServiceHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// Without battleId nothing happens, even if battleReportId is present. lastBattleId is set
		/// before the report lookup, so it changes even when no stored report matches.
		/// </summary>
		public virtual   void applyResult(double time, object data) {
			global::rambo.services.SelfBattleResultServiceHandler handler = this;
			if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(data, "selfBattleReport", 1893018040, true), "battleId")) {
				string battleId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "selfBattleReport", 1893018040, true), "battleId", 444777267, true));
				handler.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "lastBattleId"}), battleId);
				if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(data, "selfBattleReport", 1893018040, true), "battleReportId")) {
					// battleReportId goes through Runtime.toInt and then Std.string; for example,
					// 12 becomes the key "12" under self/battleReports.
					int battleReportId = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "selfBattleReport", 1893018040, true), "battleReportId", 868125447, true))) );
					if ((handler.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(battleReportId)})) != null)) {
						handler.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(battleReportId), "battleId"}), battleId);
						// replay is deleted after battleId is set. The stored report keeps all its
						// other fields.
						handler.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(battleReportId), "replay"}));
						object needClanBroadcast = handler.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(battleReportId), "needClanBroadcast"}));
						// needClanBroadcast must be present and true under Runtime.toBool; when it
						// is absent, no broadcast is queued.
						if ((( needClanBroadcast != null ) && global::haxe.lang.Runtime.toBool(needClanBroadcast))) {
							// The report is read again after the replay delete, so the broadcast
							// carries it with the new battleId and without replay.
							object battleReport = handler.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(battleReportId)}));
							if (( battleReport != null )) {
								
							}
							else {
								throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/SelfBattleResultServiceHandler.hx:18: characters 25-87)");
							}
							
							elravan.core.DataStorage serverCommands = handler.context.serverCommands;
							// The report, passed through copyObjectDynamic, is the single argument
							// of the command pushed onto serverCommands.changes.
							object val = global::elravan.core.CopyObject.copyObjectDynamic(battleReport);
							serverCommands.changes.push(elravan.core.Change.ExecuteServerCommand("clanWarBroadcastBattleReport", new global::haxe.root.Array<object>(new object[]{val})));
						}
						
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Writes { id, data: { selfBattleResult: rawData }, type } to self/services/&lt;id&gt;,
		/// using the field hash that useResult reads back under that name.
		/// </summary>
		public override   void storeResult(object result) {
			global::haxe.root.Array<object> path = new global::haxe.root.Array<object>(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
			object value = default(object);
			string id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true));
			string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true));
			object dynamic_data = default(object);
			object rawData = global::haxe.lang.Runtime.getField(result, "data", 1113806378, true);
			dynamic_data = new global::haxe.lang.DynamicObject(new int[]{1926583777}, new object[]{rawData}, new int[]{}, new double[]{});
			object data = dynamic_data;
			value = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{id, data, type}, new int[]{}, new double[]{});
			this.context.storage._set(path, value);
		}
		
		
		/// <summary>
		/// A missing record throws, and a record whose first data key is not selfBattleResult
		/// throws an error naming the id.
		/// </summary>
		public override   void useResult(string id, double time) {
			object state = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "services", id}));
			if (( state != null )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			object data = default(object);
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(state, "data", 1113806378, true)).__get(0)), "selfBattleResult")) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(state, "data", 1113806378, true), "selfBattleResult", 1926583777, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается selfBattleResult"));
			}
			
			this.applyResult(time, data);
		}
		
		
		/// <summary>
		/// Returns a Closure for useResult, storeResult or applyResult by hash; every other hash
		/// goes to the base.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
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
		
		
		public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 433885086:
				{
					return ((object) (global::haxe.lang.Runtime.slowCallField(this, field, dynargs)) );
				}
				
				
				case 1057945732:
				{
					return ((object) (global::haxe.lang.Runtime.slowCallField(this, field, dynargs)) );
				}
				
				
				case 1149184235:
				{
					this.applyResult(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), dynargs.__get(1));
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
