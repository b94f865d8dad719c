/*
 * Selects offer packs whose rewarded heroes have a skill that boosts a unit the player already
 * fields. getPacks collects the unit def ids in the stored squads, then walks each pack from
 * getAllTierPacks and follows every rewarded hero to its skill effects. A pack goes into a primary
 * list when a unitBoost names an owned unit, or into a fallback list when the boost names no unit.
 * getPack delegates to getPackWithRandomFallback, and __hx_getField exposes the three overrides to
 * lookup by name.
 */
using System;


namespace rambo.modules.algorithms
{
	public class ArmyAlgorithm : global::rambo.modules.algorithms.LocalOfferAlgorithmBase
	{
		/// <summary>
		/// Skips the static helper, so unlike the context overload it never hands a context to the
		/// base initializer.
		/// </summary>
		public ArmyAlgorithm(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		/// <summary>
		/// Initialization runs through the static helper, which forwards the context to the base
		/// class's own helper.
		/// </summary>
		public ArmyAlgorithm(global::rambo.Context context) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::rambo.modules.algorithms.ArmyAlgorithm.__hx_ctor_rambo_modules_algorithms_ArmyAlgorithm(this, context);
		}
		
		
		public static void __hx_ctor_rambo_modules_algorithms_ArmyAlgorithm(global::rambo.modules.algorithms.ArmyAlgorithm __hx_this, global::rambo.Context context)
		{
			global::rambo.modules.algorithms.LocalOfferAlgorithmBase.__hx_ctor_rambo_modules_algorithms_LocalOfferAlgorithmBase(((global::rambo.modules.algorithms.LocalOfferAlgorithmBase) (__hx_this) ), context);
		}
		
		
		/// <summary>
		/// Identifier this algorithm reports; the sibling algorithms report exp, fusion and
		/// heroParts.
		/// </summary>
		public override string getAlgorithmId()
		{
			return "army";
		}
		
		
		/// <summary>
		/// Returns the ids of packs that boost an owned unit or, if there are none, the ids of
		/// packs whose boost names no unit; that fallback list may be empty. A missing squads map,
		/// pack definition or hero definition throws.
		/// </summary>
		public override global::haxe.root.Array getPacks(string tier, global::haxe.root.Array heroExceptions)
		{
			global::haxe.root.Array units = new global::haxe.root.Array();
			// Squads are required: a missing self.squads entry throws instead of producing an
			// empty unit list.
			object squads = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads"}));
			if (squads != null)
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/algorithms/ArmyAlgorithm.hx:17: characters 21-60)");
			}
			
			int _g = 0;
			global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (squads) ));
			while (((int) (_g) ) < _g1.length)
			{
				string squadId = global::haxe.lang.Runtime.toString(_g1.__get(((int) (_g) )));
				_g = ( _g + 1 );
				object squad = global::haxe.root.Reflect.field(squads, squadId);
				if (global::haxe.root.Reflect.hasField(squad, "units"))
				{
					object unit = global::haxe.lang.Runtime.getField(squad, "units", 652700015, true);
					// Adds a defId only when it is not already present, so two squads both holding
					// unit u1 leave units as [u1].
					if (( units.indexOf(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(unit, "defId", 1461859584, true)), default(object))) == -1)
					{
						units.push(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(unit, "defId", 1461859584, true)));
					}
					
				}
				
			}
			
			// Candidates come from getAllTierPacks with the same tier and heroExceptions; a
			// candidate without hero rewards is never returned.
			global::haxe.root.Array packs = this.getAllTierPacks(tier, heroExceptions);
			global::haxe.root.Array ownedBoostedPackIds = new global::haxe.root.Array();
			global::haxe.root.Array anyHeroBoostedPackIds = new global::haxe.root.Array();
			int _g2 = 0;
			while (((int) (_g2) ) < packs.length)
			{
				string packId = global::haxe.lang.Runtime.toString(packs.__get(((int) (_g2) )));
				_g2 = ( _g2 + 1 );
				// A candidate with no offerPacks definition throws rather than being skipped.
				object pack = this.context.defs._get(new global::haxe.root.Array(new object[]{"offerPacks", packId}));
				if (pack != null)
				{
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/algorithms/ArmyAlgorithm.hx:29: characters 23-66)");
				}
				
				if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(pack, "rewards", 733865508, true), "heroes"))
				{
					global::haxe.root.Array heroes = null;
					if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(pack, "rewards", 733865508, true), "heroes"))
					{
						heroes = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(pack, "rewards", 733865508, true), "heroes", 138740456, true)) );
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Field \"heroes\" is missing");
					}
					
					int _g21 = 0;
					while (((int) (_g21) ) < heroes.length)
					{
						object hero = heroes.__get(((int) (_g21) ));
						_g21 = ( _g21 + 1 );
						// Each rewarded hero's definition is found by its id and must exist.
						object heroDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "id", 23515, true))}));
						if (heroDef != null)
						{
						}
						else
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/algorithms/ArmyAlgorithm.hx:34: characters 34-73)");
						}
						
						int _g3 = 0;
						// Effects come from the heroSkills entry named by the hero definition's
						// skillId.
						global::haxe.root.Array _g4 = ( (( global::haxe.root.Array )(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills"})), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroDef, "skillId", 857480140, true)))
						, "effects", 776725698, true)) ) );
						while (((int) (_g3) ) < _g4.length)
						{
							object effect = _g4.__get(((int) (_g3) ));
							_g3 = ( _g3 + 1 );
							// Only the first field name from Reflect.fields is compared, so an
							// effect counts as a unit boost only when unitBoost is that first key.
							if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(effect).__get(0)), "unitBoost"))
							{
								object boost = global::haxe.lang.Runtime.getField(effect, "unitBoost", 903556607, true);
								string unitId = ( (global::haxe.root.Reflect.hasField(boost, "unitId")) ? (  (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(boost, "unitId", 1670689663, true))) ) : (default(string)) );
								// A boost that names a unit the player does not own adds the pack
								// to neither list.
								if (!(string.Equals(unitId, default(string))))
								{
									if (( units.indexOf(unitId, default(object))) != -1)
									{
										// The push happens once per matching effect, so a pack
										// with several matching heroes or effects appears more
										// than once.
										ownedBoostedPackIds.push(packId);
									}
									
								}
								else
								{
									anyHeroBoostedPackIds.push(packId);
								}
								
							}
							
						}
						
					}
					
				}
				
			}
			
			// Example: pack A boosts owned u1 and pack B's boost has no unitId, so the result is
			// [A]; without A it is [B]; without either it is empty.
			if (ownedBoostedPackIds.length != 0)
			{
				return ownedBoostedPackIds;
			}
			
			return anyHeroBoostedPackIds;
		}
		
		
		/// <summary>
		/// Delegates to the base class's getPackWithRandomFallback with the same arguments.
		/// </summary>
		public override object getPack(string tier, global::haxe.root.Array heroExceptions)
		{
			return this.getPackWithRandomFallback(tier, heroExceptions);
		}
		
		
		/// <summary>
		/// Hashes paired with getPack, getPacks and getAlgorithmId return closures bound to this
		/// instance; every other hash falls through to the base lookup.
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
