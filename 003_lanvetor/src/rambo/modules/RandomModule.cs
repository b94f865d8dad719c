/*
 * Produces pseudo-random numbers and weighted random picks for a Haxe-generated class whose seed
 * lives in the shared context storage rather than in the object. random reads the seed at the path
 * self/randomSeed, advances it with a linear congruential step, writes it back and returns a
 * fraction; weightedRandom draws one such fraction to choose an item. Because the seed is stored
 * in the context, every instance sharing that context advances the same sequence. The overridden
 * __hx_ methods expose context, random and weightedRandom to dynamic field access and calls.
 */
#pragma warning disable CS0109
#pragma warning disable CS0108

#pragma warning disable CA2211

namespace rambo {
	namespace modules {
		public class RandomModule : global::haxe.lang.HxObject {
			
			/// <summary>
			/// Leaves context unset, so random fails until context is assigned, for example through
			/// __hx_setField.
			/// </summary>
			public RandomModule(global::haxe.lang.EmptyObject empty) {
			}
			
			public RandomModule(global::rambo.Context context) {
				global::rambo.modules.RandomModule.__hx_ctor_rambo_modules_RandomModule(this, context);
			}
			
			public static void __hx_ctor_rambo_modules_RandomModule(global::rambo.modules.RandomModule __hx_this, global::rambo.Context context) {
				__hx_this.context = context;
			}
			
			
			public global::rambo.Context context;
			
			/// <summary>
			/// Throws a HaxeException if no seed has been stored yet, so the storage must be seeded
			/// before the first call.
			/// </summary>
			public virtual double random() {
				global::haxe.root.Array<object> a = new global::haxe.root.Array<object>(new object[]{ ((string) ("self") ), ((string) ("randomSeed") )});
				object a1 = this.context.@storage._get(a);
				double storageRandomSeed = default(double);
				if ((a1 != default(object ))) {
					storageRandomSeed = global::haxe.lang.Runtime.toDouble(a1);
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/RandomModule.hx:22: characters 19-62)");
				}
				
				// Example: a stored seed of 1 gives (9301 + 49297) % 233280 = 58598, and the
				// method returns 58598 / 233280 ≈ 0.2512.
				double seed = ((storageRandomSeed * ((double) (9301) )) + ((double) (49297) )) % ((double) (233280) );
				this.context.@storage._set(new global::haxe.root.Array<object>(new object[]{ ((string) ("self") ), ((string) ("randomSeed") )}), seed);
				return seed / ((double) (233280) );
			}
			
			
			/// <summary>
			/// Iterates items twice, so its iterator method must yield a fresh pass each time. Each
			/// weight is truncated to int.
			/// </summary>
			public virtual object weightedRandom(object items, global::haxe.lang.Function getWeightFunc) {
				int weightsSum = 0;
				{
					object t = global::haxe.lang.Runtime.callField(items, "iterator", (int) (328878574), default(global::haxe.root.Array));
					
					while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(t, "hasNext", (int) (407283053), default(global::haxe.root.Array)))) {
						weightsSum = weightsSum + ((int) (getWeightFunc.__hx_invoke1_f(((double) (0) ), global::haxe.lang.Runtime.callField(t, "next", (int) (1224901875), default(global::haxe.root.Array)))) );
					}
				}
				
				object selectedItem = default(object);
				// With a positive sum, randomCut lies in 0 to weightsSum - 1.
				int randomCut = ((int) (this.random() * weightsSum) );
				int cummWeight = 0;
				{
					object t1 = global::haxe.lang.Runtime.callField(items, "iterator", (int) (328878574), default(global::haxe.root.Array));
					
					while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(t1, "hasNext", (int) (407283053), default(global::haxe.root.Array)))) {
						object i = global::haxe.lang.Runtime.callField(t1, "next", (int) (1224901875), default(global::haxe.root.Array));
						
						// An item is kept while the weight accumulated before it is at most
						// randomCut. For weights [2, 3], cuts 0 and 1 pick the first item and cuts
						// 2 to 4 pick the second.
						if (cummWeight > randomCut) {
							break;
						}
						
						selectedItem = i;
						cummWeight = cummWeight + ((int) (getWeightFunc.__hx_invoke1_f(((double) (0) ), i)) );
					}
				}
				
				// This is reached when items is empty or when the chosen item is itself null.
				if (global::haxe.lang.Runtime.eq(selectedItem, default(object))) {
					throw global::haxe.lang.HaxeException.wrap("Не удалось получить весовой рандом, проверьте валидность передаваемых данных");
				}
				
				return selectedItem;
			}
			
			
			public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
				switch (hash) {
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
			
			
			/// <summary>
			/// Dispatches on the field-name hash. random and weightedRandom are returned as
			/// closures bound to this instance.
			/// </summary>
			public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
				switch (hash) {
					case 932127235:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "random", (int) (932127235))) );
					}
					
					
					case 1133881658:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "weightedRandom", (int) (1133881658))) );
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
			
			
			/// <summary>
			/// weightedRandom takes items from argument 0 and the weight function from argument 1.
			/// </summary>
			public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
				switch (hash) {
					case 932127235:
					{
						return this.random();
					}
					
					
					case 1133881658:
					{
						return this.weightedRandom(dynargs.__get(0), ((global::haxe.lang.Function) (dynargs.__get(1)) ));
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
			}
			
			
			/// <summary>
			/// Only context is listed, since it is the sole data field.
			/// </summary>
			public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
				baseArr.push("context");
				base.__hx_getFields(baseArr);
			}
			
		}
	}
}
