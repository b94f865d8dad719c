/*
 * Selects offer packs for a tier from the "offerPacks" definitions and rotates through them so the
 * same pack is not shown again too soon. getAllTierPacks filters the definitions by tier, the
 * hidden flag, restrictions and excluded heroes. getPacksForHeroes narrows that list to packs that
 * reward given heroes. getTopThreeHeroes ranks stored heroes with functions the caller supplies.
 * getPackWithRandomFallback takes the list from the subclass's getPacks and passes it to
 * tryGetPackId, which picks a random pack, skipping ids already recorded under
 * self.offers.algoShown for that algorithm id and tier, and stores the updated history.
 * getAlgorithmId, getPack and getPacks throw here, so subclasses must override them.
 */
using System;
using Object = System.Object;

namespace rambo.modules.algorithms
{
	public class LocalOfferAlgorithmBase : haxe.lang.HxObject, ILocalOfferAlgorithm
	{
		/// <summary>
		/// Leaves context unset. Subclasses pass EmptyObject here and then call the static
		/// initializer themselves, as RandomAlgorithm does.
		/// </summary>
		public LocalOfferAlgorithmBase(haxe.lang.EmptyObject empty)
		{
		}

		public LocalOfferAlgorithmBase(Context context)
		{
			LocalOfferAlgorithmBase.__hx_ctor_rambo_modules_algorithms_LocalOfferAlgorithmBase(this, context);
		}

		/// <summary>
		/// Subclass initializers chain to this so that the shared context is set on the instance.
		/// </summary>
		public static void __hx_ctor_rambo_modules_algorithms_LocalOfferAlgorithmBase(LocalOfferAlgorithmBase __hx_this, Context context)
		{
			__hx_this.context = context;
		}

		/// <summary>
		/// Gives access to defs, storage and modules (restrictions, random). Every method except
		/// getExceptions and excludeExceptions reads it, so it must be set before those methods are
		/// called.
		/// </summary>
		public Context context;
		/// <summary>
		/// Its result is the storage key segment under self.offers.algoShown and the algorithm id
		/// returned by getPackWithRandomFallback. Calling it on the base class throws.
		/// </summary>
		public virtual string getAlgorithmId()
		{
			throw (haxe.lang.HaxeException) haxe.lang.HaxeException.wrap("getAlgorithmId not implemented");
		}


		public virtual Object getPack(string tier, haxe.root.Array heroExceptions)
		{
			throw (haxe.lang.HaxeException) haxe.lang.HaxeException.wrap("getPack not implemented");
		}


		public virtual haxe.root.Array getPacks(string tier, haxe.root.Array heroExceptions)
		{
			throw (haxe.lang.HaxeException) haxe.lang.HaxeException.wrap("getPacks not implemented");
		}


		/// <summary>
		/// Returns the ids of tier packs in the order given by orderedKeys over the offerPacks
		/// definitions. A pack is kept only if it is not hidden, its tier string equals the
		/// argument exactly, its restrictions are met and none of its reward heroes is in
		/// heroExceptions.
		/// </summary>
		public virtual haxe.root.Array getAllTierPacks(string tier, haxe.root.Array heroExceptions)
		{
			haxe.root.Array allTierPacks = new haxe.root.Array(new object[]{});
			Object offerPacksDef = this.context.defs._get(new haxe.root.Array(new object[]{"offerPacks"}));
			int _g = 0;
			haxe.root.Array _g1 = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(offerPacksDef);
			while (_g < _g1.length)
			{
				string packId = haxe.lang.Runtime.toString(_g1.__get(_g));
				 ++_g;
				Object packDef = global::haxe.root.Reflect.@field(offerPacksDef, packId);
				// A pack counts as hidden only when the "hidden" field exists and is truthy. A
				// missing field keeps the pack.
				if (( haxe.root.Reflect.hasField(packDef, "hidden") && haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(packDef, "hidden", 1284898666, true)) ) || !(global::System.String.Equals(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(packDef, "tier", 1291633954, true)), tier))) 
				{
					continue;
				}
				
				bool restrictionsFail = false;
				// A pack with no restriction field always passes. Otherwise the restrictions
				// module decides.
				if (haxe.root.Reflect.hasField(packDef, "restriction")) 
				{
					RestrictionsModule restrictionsModule = this.context.modules.restrictions;
					Object restriction;
					if (haxe.root.Reflect.hasField(packDef, "restriction")) 
					{
						restriction = haxe.lang.Runtime.getField(packDef, "restriction", 996864012, true);
					}
					else
					{
						throw (haxe.lang.HaxeException) haxe.lang.HaxeException.wrap("Field \"restriction\" is missing");
					}
					
					restrictionsFail = !(restrictionsModule.areRestrictionsMet(restriction));
				}
				else
				{
					restrictionsFail = false;
				}
				
				bool heroExcepted = false;
				// Hero ids are compared as strings against heroExceptions. For example,
				// heroExceptions ["12"] excludes a pack whose reward heroes include id 12. Packs
				// without hero rewards are never excluded here.
				if (haxe.root.Reflect.hasField(haxe.lang.Runtime.getField(packDef, "rewards", 733865508, true), "heroes")) 
				{
					haxe.root.Array _g2 = ((haxe.root.Array) (haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(packDef, "rewards", 733865508, true), "heroes", 138740456, true)) );
					int _g3 = 0;
					int _g4 = _g2.length;
					while (_g3 < _g4)
					{
						Object hero = _g2.__get(_g3);
						 ++_g3;
						if (heroExceptions.indexOf(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "id", 23515, true)), default(Object)) != -1) 
						{
							heroExcepted = true;
						}
						
					}
					
				}
				
				// Both checks are evaluated before either can skip the pack. A pack is kept only
				// when neither one fails.
				if (restrictionsFail || heroExcepted) 
				{
					continue;
				}
				
				allTierPacks.push(packId);
			}
			
			return allTierPacks;
		}


		/// <summary>
		/// Hero ids come from the keys of self.heroes and are sorted by valueExtractor, highest
		/// first, with equal values ordered by id string. Heroes whose fusionCounter has reached
		/// the number of heroFuses entries are skipped, as are heroes rejected by
		/// validationPredicate. The first three are kept, plus any later heroes whose value equals
		/// the last one kept, so ties can yield more than three. Example: values 9, 7, 5, 5, 4
		/// return the four ids valued 9, 7, 5 and 5.
		/// </summary>
		public virtual haxe.root.Array getTopThreeHeroes(haxe.lang.Function valueExtractor, haxe.lang.Function validationPredicate)
		{
			// Throws if storage holds nothing under self.heroes.
			Object heroes = this.context.storage._get(new haxe.root.Array(new object[]{"self", "heroes"}));
			if (heroes != default(object)) 
			{

			}
			else
			{
				throw (haxe.lang.HaxeException) haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/algorithms/LocalOfferAlgorithmBase.hx:60: characters 25-64)");
			}
			
			haxe.root.Array heroIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroes);
			// The comparator parses each key to an int before calling valueExtractor.
			heroIds.sort(new LocalOfferAlgorithmBase_getTopThreeHeroes_62__Fun(valueExtractor));
			haxe.root.Array topHeroes = new haxe.root.Array();
			// The length of the heroFuses definition array is the fusion limit. A hero with
			// fusionCounter equal to or above it is treated as ineligible.
			int fusionsCount = ((haxe.root.Array) (this.context.defs._get(new haxe.root.Array(new object[]{"heroFuses"}))) ).length;
			int _g = 0;
			while (_g < heroIds.length)
			{
				string key = haxe.lang.Runtime.toString(heroIds.__get(_g));
				 ++_g;
				if (haxe.lang.Runtime.compare((object) (((int) (haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.@field(heroes, key), "fusionCounter", 245947224, true)) )), ((object) (fusionsCount) )) >= 0) 
				{
					continue;
				}
				
				// Keys are parsed to ints, and the returned array holds ints, not the string keys.
				if (haxe.lang.Runtime.toBool(validationPredicate.__hx_invoke1_o(haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key)), global::haxe.lang.Runtime.undefined))) 
				{
					if (topHeroes.length >= 3) 
					{
						// The list is sorted descending, so comparing with the last kept hero is
						// enough. Once a value differs, every later value is lower, and the loop
						// stops.
						if (haxe.lang.Runtime.eq(valueExtractor.__hx_invoke1_o(haxe.lang.Runtime.toInt(topHeroes.__get(topHeroes.length - 1)), global::haxe.lang.Runtime.undefined), valueExtractor.__hx_invoke1_o(haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key)), global::haxe.lang.Runtime.undefined))) 
						{
							topHeroes.push(((object) (haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key))) ));
						}
						else
						{
							break;
						}
						
					}
					else
					{
						topHeroes.push(((object) (haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key))) ));
					}
					
				}
				
			}
			
			return topHeroes;
		}


		/// <summary>
		/// Starts from getAllTierPacks, so all of its filters still apply. A pack is added once if
		/// any of its reward heroes' ids, compared as strings, is in heroIds. Packs without hero
		/// rewards are never returned.
		/// </summary>
		public virtual haxe.root.Array getPacksForHeroes(string tier, haxe.root.Array heroExceptions, haxe.root.Array heroIds)
		{
			haxe.root.Array allTierPacks = this.getAllTierPacks(tier, heroExceptions);
			haxe.root.Array packs = new haxe.root.Array();
			int _g = 0;
			while (_g < allTierPacks.length)
			{
				string packId = haxe.lang.Runtime.toString(allTierPacks.__get(_g));
				 ++_g;
				// The definition is looked up again by id. The method throws if that lookup
				// returns null.
				Object packDef = this.context.defs._get(new haxe.root.Array(new object[]{"offerPacks", packId}));
				if (packDef != default(object)) 
				{

				}
				else
				{
					throw (haxe.lang.HaxeException) haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/algorithms/LocalOfferAlgorithmBase.hx:98: characters 23-66)");
				}
				
				if (haxe.root.Reflect.hasField(haxe.lang.Runtime.getField(packDef, "rewards", 733865508, true), "heroes")) 
				{
					haxe.root.Array packHeroes = default(haxe.root.Array);
					if (haxe.root.Reflect.hasField(haxe.lang.Runtime.getField(packDef, "rewards", 733865508, true), "heroes")) 
					{
						packHeroes = ((haxe.root.Array) (haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(packDef, "rewards", 733865508, true), "heroes", 138740456, true)) );
					}
					else
					{
						throw (haxe.lang.HaxeException) haxe.lang.HaxeException.wrap("Field \"heroes\" is missing");
					}
					
					int _g1 = 0;
					while (_g1 < packHeroes.length)
					{
						Object hero = packHeroes.__get(_g1);
						 ++_g1;
						if (heroIds.indexOf(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "id", 23515, true)), default(Object)) != -1) 
						{
							// The break stops scanning this pack's heroes, so a pack with several
							// matching heroes is pushed only once.
							packs.push(packId);
							break;
						}
						
					}
					
				}
				
			}
			
			return packs;
		}


		/// <summary>
		/// Returns a dynamic object holding the algorithm id and the chosen pack id. If the
		/// subclass list yields nothing, the algorithm id becomes "random" and the pick comes from
		/// all tier packs. The pack id can still be null when the tier has no eligible packs.
		/// </summary>
		public virtual Object getPackWithRandomFallback(string tier, haxe.root.Array heroExceptions)
		{
			string algorithmId = this.getAlgorithmId();
			string packId = null;
			haxe.root.Array tierPacks = this.getPacks(tier, heroExceptions);
			// An empty list skips the pick. packId then stays null, which triggers the fallback
			// below.
			if (tierPacks.length != 0) 
			{
				packId = this.tryGetPackId(tierPacks, algorithmId, tier, true);
			}
			
			if (global::System.String.Equals(packId, default(string))) 
			{
				algorithmId = "random";
				tierPacks = this.getAllTierPacks(tier, heroExceptions);
				// The first random try excludes the last shown pack. The second try allows it, so
				// a tier whose only pack was just shown still returns that pack.
				packId = this.tryGetPackId(tierPacks, "random", tier, true);
				if (global::System.String.Equals(packId, default(string))) 
				{
					packId = this.tryGetPackId(tierPacks, "random", tier, false);
				}
				
			}
			
			return new haxe.lang.DynamicObject(new int[]{351186031, 1670922004}, new Object[]{algorithmId, packId}, new int[]{}, new double[]{});
		}


		/// <summary>
		/// Picks a random pack from allPacks, excluding ids recorded for this algorithm and tier
		/// and, when excludeLastShown is set, the tier's last shown pack. If nothing is left, the
		/// exclusions are relaxed in two steps. The pick is appended to the history, which is then
		/// written back. Returns null only when no candidate remains after both relaxations.
		/// </summary>
		public virtual string tryGetPackId(haxe.root.Array allPacks, string algorithmId, string tier, bool excludeLastShown)
		{
			haxe.root.Array tempAlgoShown = ((haxe.root.Array) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "offers", "algoShown", algorithmId, tier}))) );
			haxe.root.Array defaultArray = new haxe.root.Array(new object[]{});
			// The history is copied, so the resets below change the stored array only through the
			// final _set.
			haxe.root.Array algoShown = ((haxe.root.Array) (elravan.core.CopyObject.copyObjectDynamic(tempAlgoShown != null ? tempAlgoShown : defaultArray)) );
			string lastShown = null;
			if (excludeLastShown) 
			{
				// self.offers.lastShown is only read here. This method never writes it.
				string tempLastShown = haxe.lang.Runtime.toString(this.context.storage._get(new haxe.root.Array(new object[]{"self", "offers", "lastShown", tier})));
				if (!(global::System.String.Equals(tempLastShown, default(string)))) 
				{
					lastShown = tempLastShown;
				}
				else
				{
					lastShown = default(string);
				}
				
			}
			else
			{
				lastShown = default(string);
			}
			
			haxe.root.Array exceptions = this.excludeExceptions(allPacks, this.getExceptions(algoShown, lastShown));
			// First relaxation once every pack has been shown: keep only the most recent history
			// entry, so that pack is not repeated right away. Example: with packs [a, b, c] and
			// history [a, c, b], the history becomes [b] and the candidates are [a, c].
			if (exceptions.length == 0) 
			{
				algoShown = new haxe.root.Array(new object[]{haxe.lang.Runtime.toString(algoShown.__get(algoShown.length - 1))});
				exceptions = this.excludeExceptions(allPacks, this.getExceptions(algoShown, lastShown));
			}
			
			// Second relaxation: clear the whole history. Only lastShown, if requested, stays
			// excluded.
			if (exceptions.length == 0) 
			{
				algoShown = new haxe.root.Array(new object[]{});
				exceptions = this.excludeExceptions(allPacks, this.getExceptions(algoShown, lastShown));
			}
			
			// Reached only when allPacks is empty or contains nothing but lastShown.
			if (exceptions.length == 0) 
			{
				return default(string);
			}
			
			int amount = exceptions.length;
			// The index is random() times the count, truncated. For example, 0.7 with 3 candidates
			// gives index 2. The index is in range only while random() returns values below 1.
			string packId = haxe.lang.Runtime.toString(exceptions.__get(((int) (this.context.modules.random.random() * amount) )));
			// Keeps the history free of duplicate ids.
			if (algoShown.indexOf(packId, default(Object)) == -1) 
			{
				algoShown.push(packId);
			}
			
			// The history is saved even after a reset, so the shortened list persists and the next
			// cycle starts from it.
			this.context.storage._set(new haxe.root.Array(new object[]{"self", "offers", "algoShown", algorithmId, tier}), ((object) (algoShown) ));
			return packId;
		}


		/// <summary>
		/// Returns algoShown itself when lastShown is null or already listed. Otherwise it returns
		/// a copy with lastShown appended, so the caller's history is not changed.
		/// </summary>
		public virtual haxe.root.Array getExceptions(haxe.root.Array algoShown, string lastShown)
		{
			if (global::System.String.Equals(lastShown, default(string))) 
			{
				return algoShown;
			}
			
			if (algoShown.indexOf(lastShown, default(Object)) != -1) 
			{
				return algoShown;
			}
			
			haxe.root.Array copyAlgoShown = ((haxe.root.Array) (elravan.core.CopyObject.copyObjectDynamic(algoShown)) );
			copyAlgoShown.push(lastShown);
			return copyAlgoShown;
		}


		/// <summary>
		/// Keeps the order of array and drops any item found in exceptions. Items are converted to
		/// strings before the lookup.
		/// </summary>
		public virtual haxe.root.Array excludeExceptions(haxe.root.Array array, haxe.root.Array exceptions)
		{
			haxe.root.Array result = new haxe.root.Array();
			int _g = 0;
			while (_g < array.length)
			{
				string item = haxe.lang.Runtime.toString(array.__get(_g));
				 ++_g;
				if (exceptions.indexOf(item, default(Object)) == -1) 
				{
					result.push(item);
				}
				
			}
			
			return result;
		}


		/// <summary>
		/// Handles only the context field's hash when a field is set dynamically. Every other field
		/// goes to the base.
		/// </summary>
		public override Object __hx_setField(string @field, int hash, Object value, bool handleProperties)
		{
			if (hash == 427267567) 
			{
				this.context = ((Context) (value) );
				return value;
			}
			
			return base.__hx_setField(@field, hash, value, handleProperties);
		}


		/// <summary>
		/// A dynamic lookup returns the context value or a closure bound to this instance for each
		/// method. Unknown hashes go to the base.
		/// </summary>
		public override Object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 2040959354:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "getExceptions", 2040959354)) );
				}

				
				case 314425231:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "tryGetPackId", 314425231)) );
				}

				
				case 920942900:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "getAlgorithmId", 920942900)) );
				}

				
				case 933811335:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "getTopThreeHeroes", 933811335)) );
				}

				
				case 1117310142:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "excludeExceptions", 1117310142)) );
				}

				
				case 1622789210:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "getPackWithRandomFallback", 1622789210)) );
				}

				
				case 1945391917:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "getPacksForHeroes", 1945391917)) );
				}

				
				case 483690127:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "getPack", 483690127)) );
				}

				
				case 427267567:
				{
					return ((object) (this.context) );
				}

				
				case 488716036:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "getPacks", 488716036)) );
				}

				
				case 62424909:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "getAllTierPacks", 62424909)) );
				}

				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}

			}
		}


		/// <summary>
		/// Unpacks dynargs by position and makes virtual calls, so subclass overrides such as
		/// getPack and getPacks are reached through dynamic calls too.
		/// </summary>
		public override Object __hx_invokeField(string field, int hash, haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 2040959354:
				{
					return ((object) (this.getExceptions(((haxe.root.Array) (dynargs.__get(0)) ), ((string) (haxe.lang.Runtime.toString(dynargs.__get(1))) ))) );
				}

				
				case 314425231:
				{
					return ((object) (this.tryGetPackId(((haxe.root.Array) (dynargs.__get(0)) ), ((string) (haxe.lang.Runtime.toString(dynargs.__get(1))) ), ((string) (haxe.lang.Runtime.toString(dynargs.__get(2))) ), ((bool) (haxe.lang.Runtime.toBool(dynargs.__get(3))) ))) );
				}

				
				case 920942900:
				{
					return ((object) (this.getAlgorithmId()) );
				}

				
				case 933811335:
				{
					return ((object) (this.getTopThreeHeroes(((haxe.lang.Function) (dynargs.__get(0)) ), ((haxe.lang.Function) (dynargs.__get(1)) ))) );
				}

				
				case 1117310142:
				{
					return ((object) (this.excludeExceptions(((haxe.root.Array) (dynargs.__get(0)) ), ((haxe.root.Array) (dynargs.__get(1)) ))) );
				}

				
				case 1622789210:
				{
					return ((object) (this.getPackWithRandomFallback(((string) (haxe.lang.Runtime.toString(dynargs.__get(0))) ), ((haxe.root.Array) (dynargs.__get(1)) ))) );
				}

				
				case 1945391917:
				{
					return ((object) (this.getPacksForHeroes(((string) (haxe.lang.Runtime.toString(dynargs.__get(0))) ), ((haxe.root.Array) (dynargs.__get(1)) ), ((haxe.root.Array) (dynargs.__get(2)) ))) );
				}

				
				case 483690127:
				{
					return ((object) (this.getPack(((string) (haxe.lang.Runtime.toString(dynargs.__get(0))) ), ((haxe.root.Array) (dynargs.__get(1)) ))) );
				}

				
				case 488716036:
				{
					return ((object) (this.getPacks(((string) (haxe.lang.Runtime.toString(dynargs.__get(0))) ), ((haxe.root.Array) (dynargs.__get(1)) ))) );
				}

				
				case 62424909:
				{
					return ((object) (this.getAllTierPacks(((string) (haxe.lang.Runtime.toString(dynargs.__get(0))) ), ((haxe.root.Array) (dynargs.__get(1)) ))) );
				}

				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}

			}
		}


		/// <summary>
		/// Adds context to the reflected field list before the base adds its own fields.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}

	}
}
