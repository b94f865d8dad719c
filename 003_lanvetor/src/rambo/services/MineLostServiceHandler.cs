/*
 * Stores and applies a service result whose payload is keyed mineLost. useResult reads the record
 * that storeResult wrote under self/services/<id> and hands its payload to applyResult.
 * applyResult turns the payload's mapId into an open-cell id through getCellId. With a cell found,
 * it sets or deletes the cell's playerId depending on whether userId is present and copies name
 * when present. It then clears heroes from the map, tells the tutorial module and pushes a
 * LoseCell event. getCellId scans self/globalMap/openCells in orderedKeys order and compares each
 * cell's playerMapId with the mapId.
 */
using System;

namespace rambo.services {
	public class MineLostServiceHandler : global::rambo.RamboServiceHandler {
		
		/// <summary>
		/// Does no setup of its own; it only forwards the EMPTY marker to the base constructor.
		/// </summary>
		public MineLostServiceHandler(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Forwards EMPTY to the base, then the static initializer passes the context to the
		/// RamboServiceHandler initializer.
		/// </summary>
		public MineLostServiceHandler(global::rambo.Context context) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.MineLostServiceHandler.__hx_ctor_rambo_services_MineLostServiceHandler(this, context);
		}
		
		
		public static   void __hx_ctor_rambo_services_MineLostServiceHandler(global::rambo.services.MineLostServiceHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// Returns early, touching nothing, when getCellId yields the empty string, which is its
		/// result for a mapId no open cell matches.
		/// </summary>
		public virtual   void applyResult(double time, object data) {
			string cellId = this.getCellId(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "mapId", 52439447, true)));
			if (string.Equals(cellId, global::haxe.lang.Runtime.toString(""))) {
				return;
			}
			
			// With userId present, the cell's playerId becomes that userId as a string. Without
			// it, playerId is deleted, so the cell is left with no playerId.
			if (global::haxe.root.Reflect.hasField(data, "userId")) {
				global::elravan.core.DataStorage storage = this.context.storage;
				object playerId = default(object);
				if (global::haxe.root.Reflect.hasField(data, "userId")) {
					playerId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "userId", 1106197254, true));
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Field \"userId\" is missing");
				}
				
				storage._set(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "playerId"}), playerId);
			}
			else {
				this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "playerId"}));
			}
			
			// name is written only when present; without it, any name already stored on the cell
			// is kept, since nothing here deletes it.
			if (global::haxe.root.Reflect.hasField(data, "name")) {
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "name"}), global::haxe.lang.Runtime.getField(data, "name", 1224700491, true));
			}
			
			// Hero clearing is keyed by the raw mapId, while the tutorial call and the event use
			// the cell id.
			this.context.modules.heroes.clearHeroesFromMap(time, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "mapId", 52439447, true)));
			this.context.modules.tutorial.mineLost(cellId);
			// The LoseCell event is appended last, after the storage and module changes above.
			this.context.commandEvents.events.push(rambo.Event.LoseCell(cellId));
		}
		
		
		/// <summary>
		/// Example: openCells { a: { playerMapId: "m1" }, b: { playerMapId: "m2" } } with mapId
		/// "m2" skips a, sets res to "b" and returns "b". Cells without playerMapId are never
		/// matched. A missing openCells node throws, and no match logs a trace naming the mapId and
		/// returns "".
		/// </summary>
		public virtual   string getCellId(string mapId) {
			{
				string res = default(string);
				object openCells = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells"}));
				if (( openCells != null )) {
					
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/MineLostServiceHandler.hx:29: characters 20-72)");
				}
				
				int i = 0;
				// orderedKeys fixes the scan order, so if two cells share the same playerMapId,
				// the first one in that order is returned.
				global::haxe.root.Array<object> cellKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
				while (( i < cellKeys.length )) {
					string cell = global::haxe.lang.Runtime.toString(cellKeys[i]);
					 ++i;
					object data = global::haxe.root.Reflect.field(openCells, global::haxe.lang.Runtime.toString(cell));
					if (global::haxe.root.Reflect.hasField(data, "playerMapId")) {
						global::haxe.root.Reflect.field(openCells, global::haxe.lang.Runtime.toString(cell));
						if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "playerMapId", 167693942, true)), mapId)) {
							res = cell;
						}
						
					}
					
					// res stays null until a match, so the method returns right after the first
					// matching cell.
					if (!string.Equals(res, default(string))) {
						return res;
					}
					
				}
				
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), global::haxe.lang.Runtime.concat("Undefined global map cell ", mapId), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"getCellId", "rambo.services.MineLostServiceHandler", "MineLostServiceHandler.hx"}, new int[]{1981972957}, new double[]{((double) (38) )}));
				return global::haxe.lang.Runtime.toString("");
			}
		}
		
		
		/// <summary>
		/// Writes { id, data: { mineLost: rawData }, type } to self/services/&lt;id&gt;, using the
		/// field hash that useResult reads back as mineLost.
		/// </summary>
		public override   void storeResult(object result) {
			global::haxe.root.Array<object> path = new global::haxe.root.Array<object>(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
			object value = default(object);
			string id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true));
			string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true));
			object dynamic_data = default(object);
			object rawData = global::haxe.lang.Runtime.getField(result, "data", 1113806378, true);
			dynamic_data = new global::haxe.lang.DynamicObject(new int[]{1041459735}, new object[]{rawData}, new int[]{}, new double[]{});
			object data = dynamic_data;
			value = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{id, data, type}, new int[]{}, new double[]{});
			this.context.storage._set(path, value);
		}
		
		
		/// <summary>
		/// A missing record throws, and a record whose first data key is not mineLost throws an
		/// error naming the id.
		/// </summary>
		public override   void useResult(string id, double time) {
			object state = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "services", id}));
			if (( state != null )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			object data = default(object);
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(state, "data", 1113806378, true)).__get(0)), "mineLost")) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(state, "data", 1113806378, true), "mineLost", 1041459735, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается mineLost"));
			}
			
			this.applyResult(time, data);
		}
		
		
		/// <summary>
		/// Exposes getCellId alongside the three service methods; unknown hashes fall through to
		/// the base.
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
				
				
				case 14227283:
				{
					return new global::haxe.lang.Closure(this, "getCellId", 14227283);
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
		/// getCellId's case converts argument 0 with toString and returns the cell id, while
		/// applyResult's case returns null after the call.
		/// </summary>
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
				
				
				case 14227283:
				{
					return ((object) (this.getCellId(global::haxe.lang.Runtime.toString(dynargs.__get(0)))) );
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
