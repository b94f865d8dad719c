/*
 * Stores and later applies a service result whose payload is keyed mineExpire. storeResult writes
 * the incoming result under self/services/<id>. useResult reads that record back, checks that its
 * data is keyed mineExpire and passes the inner payload to applyResult. applyResult finds the
 * global-map cell for the payload's mapId and removes that cell's player link from
 * self/globalMap/openCells, then calls globalMap.changeEnemy for it. useResult throws when no
 * record exists for the id, so storeResult has to run for an id first; the two dispatch overrides
 * expose the three methods to the runtime's by-name field access and calls.
 */
using System;

namespace rambo.services {
	public class MineExpireServideHandler : global::rambo.RamboServiceHandler {
		
		/// <summary>
		/// Does no setup of its own; it only forwards the EMPTY marker to the base constructor.
		/// </summary>
		public MineExpireServideHandler(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Forwards EMPTY to the base and then runs the static initializer, which hands the context
		/// to the RamboServiceHandler initializer.
		/// </summary>
		public MineExpireServideHandler(global::rambo.Context context) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.MineExpireServideHandler.__hx_ctor_rambo_services_MineExpireServideHandler(this, context);
		}
		
		
		public static   void __hx_ctor_rambo_services_MineExpireServideHandler(global::rambo.services.MineExpireServideHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// data must carry a mapId. When getCellByMapId finds no cell for it, the method returns
		/// and changes nothing.
		/// </summary>
		public virtual   void applyResult(double time, object data) {
			object cell = this.context.modules.globalMap.getCellByMapId(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "mapId", 52439447, true)));
			if (( cell == null )) {
				return;
			}
			
			// Both playerId and playerMapId of the open cell are deleted. After this,
			// MineLostServiceHandler.getCellId can no longer match this cell by its mapId, because
			// that method compares playerMapId.
			this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true)), "playerId"}));
			this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true)), "playerMapId"}));
			// changeEnemy runs after the two deletes, with the cellId, two false flags and null,
			// so it sees the cell already without its player fields.
			this.context.modules.globalMap.changeEnemy(time, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true)), false, false, null);
		}
		
		
		/// <summary>
		/// Builds { id, data: { mineExpire: rawData }, type } from result and writes it to
		/// self/services/&lt;id&gt;. The inner key uses the same field hash that useResult reads
		/// back under the name mineExpire, which is what lets the check there pass.
		/// </summary>
		public override   void storeResult(object result) {
			global::haxe.root.Array<object> path = new global::haxe.root.Array<object>(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
			object value = default(object);
			string id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true));
			string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true));
			object dynamic_data = default(object);
			object rawData = global::haxe.lang.Runtime.getField(result, "data", 1113806378, true);
			dynamic_data = new global::haxe.lang.DynamicObject(new int[]{1500214994}, new object[]{rawData}, new int[]{}, new double[]{});
			object data = dynamic_data;
			value = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{id, data, type}, new int[]{}, new double[]{});
			this.context.storage._set(path, value);
		}
		
		
		/// <summary>
		/// A missing record at self/services/&lt;id&gt; throws before any state changes.
		/// </summary>
		public override   void useResult(string id, double time) {
			object state = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "services", id}));
			if (( state != null )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			object data = default(object);
			// Only the first field name of data is checked; a record written by storeResult has
			// the single mineExpire key. Any other first key throws an error that names the id and
			// the expected key.
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(state, "data", 1113806378, true)).__get(0)), "mineExpire")) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(state, "data", 1113806378, true), "mineExpire", 1500214994, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается mineExpire"));
			}
			
			this.applyResult(time, data);
		}
		
		
		/// <summary>
		/// Returns a Closure for useResult, storeResult or applyResult when looked up by its hash;
		/// every other hash goes to the base.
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
