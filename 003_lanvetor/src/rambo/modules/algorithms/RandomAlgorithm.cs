/*
 * Uses "random" as its algorithm id and treats every eligible pack of a tier as a candidate. It
 * relies on the base class's tryGetPackId for the random pick and for the rotation stored under
 * that id. Dynamic lookups of its three overrides return closures bound to the instance, and all
 * other dynamic access goes to the base.
 */
using System;
using Object = System.Object;

namespace rambo.modules.algorithms
{
	public class RandomAlgorithm : LocalOfferAlgorithmBase
	{
		public RandomAlgorithm(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY)
		{
		}

		/// <summary>
		/// Passes EmptyObject to the base and then runs its own initializer, which sets context
		/// through the base initializer.
		/// </summary>
		public RandomAlgorithm(Context context) : base(haxe.lang.EmptyObject.EMPTY)
		{
			RandomAlgorithm.__hx_ctor_rambo_modules_algorithms_RandomAlgorithm(this, context);
		}

		public static void __hx_ctor_rambo_modules_algorithms_RandomAlgorithm(RandomAlgorithm __hx_this, Context context)
		{
			LocalOfferAlgorithmBase.__hx_ctor_rambo_modules_algorithms_LocalOfferAlgorithmBase(__hx_this, context);
		}

		public override string getAlgorithmId()
		{
			return "random";
		}


		/// <summary>
		/// Identical to getAllTierPacks, so getPackWithRandomFallback already draws from every tier
		/// pack on its first pass.
		/// </summary>
		public override haxe.root.Array getPacks(string tier, haxe.root.Array heroExceptions)
		{
			return this.getAllTierPacks(tier, heroExceptions);
		}


		/// <summary>
		/// Returns a dynamic object holding "random" and the pack id. The second try drops the
		/// last-shown exclusion, so the pack id is null only when the tier has no eligible packs.
		/// </summary>
		public override Object getPack(string tier, haxe.root.Array heroExceptions)
		{
			haxe.root.Array allTierPacks = this.getPacks(tier, heroExceptions);
			string packId = this.tryGetPackId(allTierPacks, "random", tier, true);
			if (global::System.String.Equals(packId, default(string))) 
			{
				packId = this.tryGetPackId(allTierPacks, "random", tier, false);
			}
			
			return new haxe.lang.DynamicObject(new int[]{351186031, 1670922004}, new Object[]{"random", packId}, new int[]{}, new double[]{});
		}


		/// <summary>
		/// Only getPack, getPacks and getAlgorithmId are answered here. Everything else, including
		/// context, comes from the base lookup.
		/// </summary>
		public override Object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 483690127:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "getPack", 483690127)) );
				}

				
				case 488716036:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "getPacks", 488716036)) );
				}

				
				case 920942900:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "getAlgorithmId", 920942900)) );
				}

				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}

			}
		}


	}
}
