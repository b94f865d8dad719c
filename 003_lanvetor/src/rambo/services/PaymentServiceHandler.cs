/*
 * Applies a payment service result. The payload's productId is looked up in defs products to get a
 * product value id, and that product value's resources are granted to the player; the current
 * sale's resources are used instead when the sale lists that product value. After the grant, any
 * active global and local offer can consume a pack whose tier matches. The method then increments
 * the purchase counter, adds the product's usdPrice to the money-spent total and may record the
 * product value as maxIapPurchased. storeResult and useResult form the two-step path: the result
 * is written under self/services/<id>, later read back, checked to be keyed payment and passed to
 * applyResult.
 */
using System;

namespace rambo.services {
	public class PaymentServiceHandler : global::rambo.RamboServiceHandler {
		
		/// <summary>
		/// Does no setup of its own; it only forwards the EMPTY marker to the base constructor.
		/// </summary>
		public PaymentServiceHandler(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Forwards EMPTY to the base, then the static initializer passes the context to the
		/// RamboServiceHandler initializer.
		/// </summary>
		public PaymentServiceHandler(global::rambo.Context context) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.services.PaymentServiceHandler.__hx_ctor_rambo_services_PaymentServiceHandler(this, context);
		}
		
		
		public static   void __hx_ctor_rambo_services_PaymentServiceHandler(global::rambo.services.PaymentServiceHandler __hx_this, global::rambo.Context context) {
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		/// <summary>
		/// Both defs lookups must succeed. A productId with no products entry, or a product value
		/// id with no productValues entry, throws before any resources or counters change.
		/// </summary>
		public virtual   void applyResult(double time, object data) {
			string productValueId = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"products", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "productId", 1698535658, true))})));
			if (( productValueId != null )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/PaymentServiceHandler.hx:9: characters 22-71)");
			}
			
			object value = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"productValues", productValueId}));
			if (( value != null )) {
				
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/PaymentServiceHandler.hx:10: characters 20-67)");
			}
			
			object @resources = global::haxe.lang.Runtime.getField(value, "resources", 967890917, true);
			// Resources come from the sale only when the sale exists, has productValues and has an
			// entry keyed by this product value id; otherwise the defs resources stand. usdPrice
			// below is always read from the defs value, not from the sale.
			object currentSale = this.context.modules.sales.getCurrentSale(time);
			if ((( currentSale != null ) && global::haxe.root.Reflect.hasField(currentSale, "productValues"))) {
				object productValues = global::haxe.lang.Runtime.getField(currentSale, "productValues", 735671409, true);
				if (global::haxe.root.Reflect.hasField(productValues, productValueId)) {
					@resources = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(productValues, productValueId), "resources", 967890917, true);
				}
				
			}
			
			// The grant is tagged with ResourceChangeReason.PaymentService carrying the product
			// value id.
			this.context.modules.player.addResources(@resources, global::rambo.ResourceChangeReason.PaymentService(productValueId));
			// The global offer is handled before the local one. Each changes state only when its
			// active offer holds a pack whose tier equals this product value id, except that the
			// local path also clears lastPacksBought when no pack matches.
			this.applyGlobalOffer(productValueId, time);
			this.applyLocalOffer(productValueId, time);
			object counterIapPurchased = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "counterIapPurchased"}));
			// A missing counter counts as 0, so the first purchase stores 1.
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "counterIapPurchased"}), ( ( (counterIapPurchased != null) ? (global::haxe.lang.Runtime.toInt(counterIapPurchased)) : (0) ) + 1 ));
			object moneySpentIapPurchased = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "moneySpentIapPurchased"}));
			// usdPrice is read as a string and parsed with Std.parseInt before being added as an
			// int. For example, a stored total of 10 and usdPrice "5" give 15.
			int moneySpent = ( ( (moneySpentIapPurchased != null) ? (global::haxe.lang.Runtime.toInt(moneySpentIapPurchased)) : (0) ) + global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "usdPrice", 698045539, true)))) );
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "moneySpentIapPurchased"}), moneySpent);
			string maxIapPurchased = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "maxIapPurchased"})));
			bool update = false;
			// With no stored maxIapPurchased, the current product value is stored. Otherwise
			// offers.compareIapPrice(current, stored) decides, and only a result of 1 or more
			// replaces the stored id.
			if (( maxIapPurchased != null )) {
				string maxIapPurchased1 = default(string);
				if (( maxIapPurchased != null )) {
					maxIapPurchased1 = maxIapPurchased;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/PaymentServiceHandler.hx:33: characters 81-94)");
				}
				
				update = this.context.modules.offers.compareIapPrice(productValueId, maxIapPurchased1) >= 1;
			}
			else {
				update = true;
			}
			
			if (update) {
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "maxIapPurchased"}), productValueId);
			}
			
		}
		
		
		/// <summary>
		/// Returns without change when there is no active global offer. Otherwise it walks the
		/// offer's packs in order. For the first pack whose offerPacks def has tier equal to
		/// productValueId, it calls offers.applyOffer and writes the pack list without that pack to
		/// self/offers/global/packs, then stops. Other packs stay for later purchases.
		/// </summary>
		public virtual   void applyGlobalOffer(string productValueId, double time) {
			object offer = this.context.modules.offers.getActiveGlobalOffer(time);
			if (( offer == null )) {
				return;
			}
			
			object packs = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"offerPacks"}));
			int i = 0;
			global::haxe.root.Array<object> offerPackIds = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(offer, "packs", 1028269946, true)) );
			while (( i < offerPackIds.length )) {
				string pack = global::haxe.lang.Runtime.toString(offerPackIds[i]);
				 ++i;
				// Packs whose tier names another product value are skipped; if none match, the
				// loop ends and nothing is written.
				if (!string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(packs, global::haxe.lang.Runtime.toString(pack)), "tier", 1291633954, true)), productValueId)) {
					continue;
				}
				
				this.context.modules.offers.applyOffer(pack);
				global::haxe.root.Array<object> packs1 = ((global::haxe.root.Array<object>) (global::elravan.core.CopyObject.copyObjectDynamic(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(offer, "packs", 1028269946, true)) ))) );
				// Array.remove drops only the first occurrence of pack; the resulting list is what
				// is stored as the global packs.
				packs1.@remove(pack);
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "offers", "global", "packs"}), packs1);
				return;
			}
			
		}
		
		
		/// <summary>
		/// Uses the same matching as applyGlobalOffer, but also keeps a per-pack algorithm list
		/// aligned with the packs list and records the purchase under
		/// self/offers/lastPacksBought/&lt;productValueId&gt; as { algorithm, pack }. When no pack
		/// matches, offers.clearLastPackBought(productValueId) runs instead. When there is no
		/// active local offer, the method returns before either path.
		/// </summary>
		public virtual   void applyLocalOffer(string productValueId, double time) {
			object offer = this.context.modules.offers.getActiveLocalOffer(time);
			if (( offer == null )) {
				return;
			}
			
			object packs = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"offerPacks"}));
			int i = 0;
			global::haxe.root.Array<object> offerPackIds = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(offer, "packs", 1028269946, true)) );
			while (( i < offerPackIds.length )) {
				string pack = global::haxe.lang.Runtime.toString(offerPackIds[i]);
				 ++i;
				if (!string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(packs, global::haxe.lang.Runtime.toString(pack)), "tier", 1291633954, true)), productValueId)) {
					continue;
				}
				
				this.context.modules.offers.applyOffer(pack);
				global::haxe.root.Array<object> packs1 = ((global::haxe.root.Array<object>) (global::elravan.core.CopyObject.copyObjectDynamic(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(offer, "packs", 1028269946, true)) ))) );
				// Algorithms at self/offers/local/algorithms are indexed like the packs list; when
				// none are stored, an empty list is used.
				global::haxe.root.Array<object> storedHeroAlgOfType = ((global::haxe.root.Array<object>) (this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "offers", "local", "algorithms"}))) );
				global::haxe.root.Array<object> defHeroAlg = new global::haxe.root.Array<object>();
				global::haxe.root.Array<object> heroAlgOfType = ((global::haxe.root.Array<object>) (global::elravan.core.CopyObject.copyObjectDynamic(( ( storedHeroAlgOfType != null ) ? (storedHeroAlgOfType) : (defHeroAlg) ))) );
				// Example: packs [p1, p2, p3] and algorithms [x, y, z], buying p2, give index 1
				// and algorithm y, and store [p1, p3] and [x, z], so both lists stay aligned. If
				// the algorithm list has no entry at that index, the algorithm stays random and
				// that list is unchanged.
				int index = packs1.indexOf(pack, default(object));
				string algorithm = "random";
				if ((heroAlgOfType.length > index)) {
					algorithm = global::haxe.lang.Runtime.toString(heroAlgOfType.splice(index, 1).__get(0));
				}
				
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "offers", "lastPacksBought", productValueId}), new global::haxe.lang.DynamicObject(new int[]{351186031, 1670922004}, new object[]{algorithm, pack}, new int[]{}, new double[]{}));
				packs1.@remove(pack);
				// Buying the last remaining pack sets the local offer's endTime to the purchase
				// time.
				if ((packs1.length == 0)) {
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "offers", "local", "endTime"}), time);
				}
				
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "offers", "local", "packs"}), packs1);
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "offers", "local", "algorithms"}), heroAlgOfType);
				return;
			}
			
			this.context.modules.offers.clearLastPackBought(productValueId);
		}
		
		
		/// <summary>
		/// Writes { id, data: { payment: rawData }, type } to self/services/&lt;id&gt;, using the
		/// field hash that useResult reads back as payment.
		/// </summary>
		public override   void storeResult(object result) {
			global::haxe.root.Array<object> path = new global::haxe.root.Array<object>(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
			object value = default(object);
			string id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true));
			string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true));
			object dynamic_data = default(object);
			object rawData = global::haxe.lang.Runtime.getField(result, "data", 1113806378, true);
			dynamic_data = new global::haxe.lang.DynamicObject(new int[]{1842834182}, new object[]{rawData}, new int[]{}, new double[]{});
			object data = dynamic_data;
			value = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{id, data, type}, new int[]{}, new double[]{});
			this.context.storage._set(path, value);
		}
		
		
		/// <summary>
		/// A missing record throws, and a record whose first data key is not payment throws an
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
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(state, "data", 1113806378, true)).__get(0)), "payment")) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(state, "data", 1113806378, true), "payment", 1842834182, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается payment"));
			}
			
			this.applyResult(time, data);
		}
		
		
		/// <summary>
		/// Exposes applyLocalOffer and applyGlobalOffer alongside the three service methods;
		/// unknown hashes go to the base.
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
				
				
				case 622749503:
				{
					return new global::haxe.lang.Closure(this, "applyLocalOffer", 622749503);
				}
				
				
				case 1031703147:
				{
					return new global::haxe.lang.Closure(this, "applyGlobalOffer", 1031703147);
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
				
				
				case 622749503:
				{
					this.applyLocalOffer(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					break;
				}
				
				
				case 1031703147:
				{
					this.applyGlobalOffer(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					break;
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
