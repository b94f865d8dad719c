/*
 * Chooses offer packs from the experience of the player's heroes. getPacks reads the stored
 * self.heroes map and wraps it in two closures: a numeric key giving a hero's exp and a test that
 * exp is above zero. It hands both to getTopThreeHeroes, turns the hero ids that come back into
 * def ids and passes them, in that order, to getPacksForHeroes. getPack delegates to
 * getPackWithRandomFallback.
 */
using System;


namespace rambo.modules.algorithms
{
	public class ExperienceAlgorithm : global::rambo.modules.algorithms.LocalOfferAlgorithmBase
	{
		public ExperienceAlgorithm(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public ExperienceAlgorithm(global::rambo.Context context) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::rambo.modules.algorithms.ExperienceAlgorithm.__hx_ctor_rambo_modules_algorithms_ExperienceAlgorithm(this, context);
		}
		
		
		public static void __hx_ctor_rambo_modules_algorithms_ExperienceAlgorithm(global::rambo.modules.algorithms.ExperienceAlgorithm __hx_this, global::rambo.Context context)
		{
			global::rambo.modules.algorithms.LocalOfferAlgorithmBase.__hx_ctor_rambo_modules_algorithms_LocalOfferAlgorithmBase(((global::rambo.modules.algorithms.LocalOfferAlgorithmBase) (__hx_this) ), context);
		}
		
		
		public override string getAlgorithmId()
		{
			return "exp";
		}
		
		
		public override global::haxe.root.Array getPacks(string tier, global::haxe.root.Array heroExceptions)
		{
			// self.heroes is required; a missing map throws before any closure is built.
			object selfHeroes = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes"}));
			object _g = null;
			if (selfHeroes != null)
			{
				_g = selfHeroes;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/algorithms/ExperienceAlgorithm.hx:16: characters 25-64)");
			}
			
			// Both closures capture the map object read here and index it by hero id.
			global::rambo.modules.algorithms.ExperienceAlgorithm_getPacks_19__Fun heroGradeSorter = new global::rambo.modules.algorithms.ExperienceAlgorithm_getPacks_19__Fun(_g);
			global::rambo.modules.algorithms.ExperienceAlgorithm_getPacks_22__Fun heroOwnComparison = new global::rambo.modules.algorithms.ExperienceAlgorithm_getPacks_22__Fun(_g);
			global::haxe.root.Array topThreeHeroes = this.getTopThreeHeroes(((global::haxe.lang.Function) (heroGradeSorter) ), ((global::haxe.lang.Function) (heroOwnComparison) ));
			global::haxe.root.Array sortedHeroes = new global::haxe.root.Array();
			int _g1 = 0;
			while (((int) (_g1) ) < topThreeHeroes.length)
			{
				// Returned ids are numeric; Std.string turns each back into the string key that
				// indexes self.heroes.
				int heroId = global::haxe.lang.Runtime.toInt(topThreeHeroes.__get(((int) (_g1) )));
				_g1 = ( _g1 + 1 );
				// Example: ids [7, 3] with heroes {"7": {defId: h_a}, "3": {defId: h_b}} give
				// [h_a, h_b], keeping the returned order.
				sortedHeroes.push(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(_g, global::haxe.root.Std.@string(((object) (heroId) ))), "defId", 1461859584, true)));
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
