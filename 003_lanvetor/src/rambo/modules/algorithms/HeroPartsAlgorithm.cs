/*
 * Chooses offer packs from how far the player's collected hero parts go toward the required count.
 * getPacks first builds partsPct, which maps each hero def id to its part count divided by the
 * first requiredParts value of the first heroPartSettings entry, leaving out heroes with zero
 * parts. It then reads self.heroes and builds a numeric key and a filter that both capture
 * partsPct and self.heroes. It passes these to getTopThreeHeroes, converts the returned ids to def
 * ids and hands them to getPacksForHeroes. getPack delegates to getPackWithRandomFallback.
 */
using System;


namespace rambo.modules.algorithms
{
	public class HeroPartsAlgorithm : global::rambo.modules.algorithms.LocalOfferAlgorithmBase
	{
		public HeroPartsAlgorithm(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public HeroPartsAlgorithm(global::rambo.Context context) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::rambo.modules.algorithms.HeroPartsAlgorithm.__hx_ctor_rambo_modules_algorithms_HeroPartsAlgorithm(this, context);
		}
		
		
		public static void __hx_ctor_rambo_modules_algorithms_HeroPartsAlgorithm(global::rambo.modules.algorithms.HeroPartsAlgorithm __hx_this, global::rambo.Context context)
		{
			global::rambo.modules.algorithms.LocalOfferAlgorithmBase.__hx_ctor_rambo_modules_algorithms_LocalOfferAlgorithmBase(((global::rambo.modules.algorithms.LocalOfferAlgorithmBase) (__hx_this) ), context);
		}
		
		
		public override string getAlgorithmId()
		{
			return "heroParts";
		}
		
		
		public override global::haxe.root.Array getPacks(string tier, global::haxe.root.Array heroExceptions)
		{
			// partsPct starts empty and is filled below; both closures read it by hero def id.
			object partsPct = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			object selfHeroParts = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroParts"}));
			// A missing self.heroParts is treated as an empty map, unlike self.heroes below, which
			// throws.
			object _g = ( (!(object.ReferenceEquals(selfHeroParts, default(object)))) ? (selfHeroParts) : (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) );
			global::haxe.root.Array heroPartSettings = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroPartSettings"}))) );
			int _g1 = 0;
			global::haxe.root.Array _g2 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(_g);
			while (((int) (_g1) ) < _g2.length)
			{
				string heroId = global::haxe.lang.Runtime.toString(_g2.__get(((int) (_g1) )));
				_g1 = ( _g1 + 1 );
				// Counts pass through toInt and are held as a double, so the later division is
				// floating point.
				double currentParts = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(_g, heroId));
				// Heroes with zero parts get no partsPct entry, which the closures treat as 0.0 or
				// false.
				if (currentParts == 0.0)
				{
					continue;
				}
				
				// heroParts keys are hero def ids; each must have a heroes definition or the call
				// throws.
				if (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", heroId})) != null)
				{
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/algorithms/HeroPartsAlgorithm.hx:23: characters 26-68)");
				}
				
				// Example: 30 parts with requiredParts [60, ...] in the first setting gives 0.5.
				// Every hero shares that one divisor, and a divisor of 0 gives an infinite value
				// rather than an exception.
				global::haxe.root.Reflect.setField(partsPct, heroId, ((object) (( currentParts / global::haxe.lang.Runtime.toInt(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(heroPartSettings.__get(0), "requiredParts", 1981421377, true)) ).__get(0))) )) );
			}
			
			// self.heroes is required here, unlike heroParts.
			object selfHeroes = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes"}));
			object _g3 = null;
			if (selfHeroes != null)
			{
				_g3 = selfHeroes;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/algorithms/HeroPartsAlgorithm.hx:29: characters 25-64)");
			}
			
			global::rambo.modules.algorithms.HeroPartsAlgorithm_getPacks_32__Fun heroPctSorter = new global::rambo.modules.algorithms.HeroPartsAlgorithm_getPacks_32__Fun(_g3, partsPct);
			global::rambo.modules.algorithms.HeroPartsAlgorithm_getPacks_36__Fun heroPartsComparison = new global::rambo.modules.algorithms.HeroPartsAlgorithm_getPacks_36__Fun(_g3, partsPct);
			// Ids reach partsPct through each hero's defId, so two owned heroes with the same
			// defId get the same fraction.
			global::haxe.root.Array topThreeHeroes = this.getTopThreeHeroes(((global::haxe.lang.Function) (heroPctSorter) ), ((global::haxe.lang.Function) (heroPartsComparison) ));
			global::haxe.root.Array sortedHeroes = new global::haxe.root.Array();
			int _g4 = 0;
			while (((int) (_g4) ) < topThreeHeroes.length)
			{
				int heroId1 = global::haxe.lang.Runtime.toInt(topThreeHeroes.__get(((int) (_g4) )));
				_g4 = ( _g4 + 1 );
				// Keeps the order returned by getTopThreeHeroes.
				sortedHeroes.push(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(_g3, global::haxe.root.Std.@string(((object) (heroId1) ))), "defId", 1461859584, true)));
			}
			
			return this.getPacksForHeroes(tier, heroExceptions, sortedHeroes);
		}
		
		
		public override object getPack(string tier, global::haxe.root.Array heroExceptions)
		{
			return this.getPackWithRandomFallback(tier, heroExceptions);
		}
		
		
		/// <summary>
		/// Hashes paired with the three overrides return closures bound to this instance; any other
		/// hash goes to the base lookup.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 483690127:
				{
					return new global::haxe.lang.Closure(this, "getPack", 483690127);
				}
				
				
				case 488716036:
				{
					return new global::haxe.lang.Closure(this, "getPacks", 488716036);
				}
				
				
				case 920942900:
				{
					return new global::haxe.lang.Closure(this, "getAlgorithmId", 920942900);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
	}
}
