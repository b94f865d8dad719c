/*
 * Stores and applies a service result keyed removeHeroFromCarrier, whose payload names a hero by a
 * numeric heroId. storeResult writes the result under self/services/<id>. useResult later reads it
 * back, checks the key and passes the payload to applyResult. applyResult clears the hero's
 * placement fields mapItemId, mapId and placeTime under self/heroes/<heroId>, and leaves storage
 * untouched when no hero is stored under that id.
 */
using System;

namespace rambo.services {
	public class RemoveHeroFromCarrierServiceHandler : global::rambo.RamboServiceHandler {
		
		/// <summary>
		/// Does no setup of its own; it only forwards the EMPTY marker to the base constructor.
		/// </summary>
		public RemoveHeroFromCarrierServiceHandler(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Forwards EMPTY to the base, then the static initializer passes the context to the
		/// RamboServiceHandler initializer.
		/// </summary>
		public RemoveHeroFromCarrierServiceHandler(global::rambo.Context context) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.RemoveHeroFromCarrierServiceHandler.__hx_ctor_rambo_services_RemoveHeroFromCarrierServiceHandler(this, context);
		}
		
		
		public static   void __hx_ctor_rambo_services_RemoveHeroFromCarrierServiceHandler(global::rambo.services.RemoveHeroFromCarrierServiceHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// heroId is read as a float field, cast to int and turned into a string key, so 7.0
		/// becomes "7". The C# cast truncates any fraction toward zero.
		/// </summary>
		public virtual   void applyResult(double time, object data) {
			global::rambo.services.RemoveHeroFromCarrierServiceHandler handler = this;
			// The existence check keeps the deletes from running for an unknown hero. The hero
			// record itself stays; only its three placement fields are removed.
			if ((this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(data, "heroId", 138734197, true)) ))})) != null)) {
				handler.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(data, "heroId", 138734197, true)) )), "mapItemId"}));
				handler.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(data, "heroId", 138734197, true)) )), "mapId"}));
				handler.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(data, "heroId", 138734197, true)) )), "placeTime"}));
			}
			
		}
		
		
		/// <summary>
		/// Writes { id, data: { removeHeroFromCarrier: rawData }, type } to
		/// self/services/&lt;id&gt;, using the field hash that useResult reads back under that
		/// name.
		/// </summary>
		public override   void storeResult(object result) {
			global::haxe.root.Array<object> path = new global::haxe.root.Array<object>(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
			object value = default(object);
			string id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true));
			string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true));
			object dynamic_data = default(object);
			object rawData = global::haxe.lang.Runtime.getField(result, "data", 1113806378, true);
			dynamic_data = new global::haxe.lang.DynamicObject(new int[]{644313072}, new object[]{rawData}, new int[]{}, new double[]{});
			object data = dynamic_data;
			value = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{id, data, type}, new int[]{}, new double[]{});
			this.context.storage._set(path, value);
		}
		
		
		/// <summary>
		/// A missing record at self/services/&lt;id&gt; throws before anything else happens.
		/// </summary>
		public override   void useResult(string id, double time) {
			object state = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "services", id}));
			if (( state != null )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			object data = default(object);
			// Only the first field name of data is compared; any key other than
			// removeHeroFromCarrier throws an error naming the id.
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(state, "data", 1113806378, true)).__get(0)), "removeHeroFromCarrier")) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(state, "data", 1113806378, true), "removeHeroFromCarrier", 644313072, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается removeHeroFromCarrier"));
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
