/*
 * Manages a player's chests. Chests can be bought while their limited-time window is open, their
 * counts are kept in storage, opening one draws rewards, and free chests are handed out on a
 * schedule or once per id. Definitions are read from context.defs. Chest counts, urn progress and
 * free-chest state live under the "self" path of context.storage. Opening follows openChest, then
 * receiveChestReward, then getChestRewards, which draws categories from a stored urn through
 * chooseRewardCategory and grants each through getRewardFromCategory. Purchases and free-chest
 * claims all end in addChests, and the __hx_ members route dynamic field access and calls to these
 * methods by hash.
 */
using haxe.lang;
using System;

#pragma warning disable 109


namespace rambo.modules
{
	/// <summary>
	/// Holds only a context reference, and every operation reads and writes through it. State
	/// therefore lives in the context's storage, not in this object.
	/// </summary>
	public class ChestsModule : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Constructor body used by the context constructor. It only stores the context, which
		/// every other method dereferences without a null check.
		/// </summary>
		public static void __hx_ctor_rambo_modules_ChestsModule(global::rambo.modules.ChestsModule __hx_this, global::rambo.Context context)
		{
			__hx_this.context = context;
		}
		
		/// <summary>
		/// Leaves context unset. Any method that reaches context fails until context is assigned,
		/// for example through __hx_setField.
		/// </summary>
		public ChestsModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		public ChestsModule(global::rambo.Context context)
		{
			global::rambo.modules.ChestsModule.__hx_ctor_rambo_modules_ChestsModule(this, context);
		}
		
		
		/// <summary>
		/// Gives access to defs, storage, the other modules (player, sales, heroes, random,
		/// restrictions, timeZone, chests) and the event lists.
		/// </summary>
		public global::rambo.Context context;
		
		/// <summary>
		/// Buys one chest at its definition's buyCost. If the sales module reports a current sale
		/// for this chest at this time, the sale's buyCost is used instead. A missing chest
		/// definition throws before any cost is read.
		/// </summary>
		public virtual void buyChest(string defId, double time)
		{
			object chestDef = this.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"chests", defId})) ));
			if (( chestDef != null ))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:17: characters 18-56)");
			}
			
			object buyCost = global::haxe.lang.Runtime.getField(chestDef, "buyCost", 185780403, true);
			object chestSale = this.context.modules.sales.getCurrentChestSale(defId, time);
			// A sale replaces the cost outright. It is not combined with the base buyCost.
			if (( chestSale != null ))
			{
				buyCost = global::haxe.lang.Runtime.getField(chestSale, "buyCost", 185780403, true);
			}
			
			this.buyChests(defId, time, buyCost, 1);
		}
		
		
		/// <summary>
		/// Buys a pack. Cost and count come from packCost and packAmount, and a current sale
		/// replaces both together, so a sale can change how many chests arrive as well as the
		/// price.
		/// </summary>
		public virtual void buyChestPack(string defId, double time)
		{
			object chestDef = this.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"chests", defId})) ));
			if (( chestDef != null ))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:26: characters 18-56)");
			}
			
			object packCost = global::haxe.lang.Runtime.getField(chestDef, "packCost", 629580230, true);
			// packAmount is read as a double and cast to int, so 5.0 becomes 5.
			int packAmount = ((int) (global::haxe.lang.Runtime.getField_f(chestDef, "packAmount", 396330385, true)) );
			object chestSale = this.context.modules.sales.getCurrentChestSale(defId, time);
			if (( chestSale != null ))
			{
				packCost = global::haxe.lang.Runtime.getField(chestSale, "packCost", 629580230, true);
				packAmount = ((int) (global::haxe.lang.Runtime.getField_f(chestSale, "packAmount", 396330385, true)) );
			}
			
			this.buyChests(defId, time, packCost, packAmount);
		}
		
		
		/// <summary>
		/// Shared purchase path for buyChest and buyChestPack. It checks the active window, spends
		/// cost through the player module with a ChestBuy reason, then adds amount chests with the
		/// Buy reason. Because spending comes before adding, a throw from spendResources leaves the
		/// chest count unchanged.
		/// </summary>
		public virtual void buyChests(string defId, double time, object cost, int amount)
		{
			// An inactive chest throws here, before any resources are touched.
			if (!( this.isChestActive(defId, time) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Невозможно купить сундук. Он уже не активен");
			}
			
			this.context.modules.player.spendResources(cost, global::rambo.ResourceChangeReason.ChestBuy(defId), null);
			this.addChests(defId, amount, global::rambo.ChestAddReason.Buy);
		}
		
		
		/// <summary>
		/// Decides whether a chest can be bought at time. A chest without a limited field is always
		/// active. Otherwise it is active in the half-open window [startTime, startTime +
		/// duration). Example: startTime 1000 and duration 500 give true for 1000 through 1499, and
		/// false before 1000 or from 1500 on.
		/// </summary>
		public virtual bool isChestActive(string defId, double time)
		{
			object chestDef = this.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"chests", defId})) ));
			if (( chestDef != null ))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:45: characters 18-56)");
			}
			
			// Chests with no limited field skip the window check entirely.
			if (!( global::haxe.root.Reflect.hasField(chestDef, "limited") ))
			{
				return true;
			}
			
			object limited = default(object);
			if (global::haxe.root.Reflect.hasField(chestDef, "limited"))
			{
				limited = global::haxe.lang.Runtime.getField(chestDef, "limited", 250870874, true);
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Field \"limited\" is missing");
			}
			
			double startTime = global::haxe.lang.Runtime.getField_f(limited, "startTime", 99632527, true);
			// A time before startTime falls through to the final false.
			if (time >= startTime)
			{
				object limited1 = default(object);
				if (global::haxe.root.Reflect.hasField(chestDef, "limited"))
				{
					limited1 = global::haxe.lang.Runtime.getField(chestDef, "limited", 250870874, true);
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Field \"limited\" is missing");
				}
				
				// The end bound is exclusive, so time equal to startTime + duration is already
				// inactive.
				return time < startTime + global::haxe.lang.Runtime.getField_f(limited1, "duration", 344854356, true);
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Adds count chests at self/chests/chestId, treating a missing entry as 0. Example: stored
		/// 2 plus count 3 stores 5, and nothing stored plus count 1 stores 1. It then pushes a
		/// ChestAdded client event carrying the same count and reason onto storage.changes.
		/// </summary>
		public virtual void addChests(string chestId, int count, global::rambo.ChestAddReason reason)
		{
			// The same path array is used for both the read and the write, so the increment lands
			// on the key it was read from.
			global::haxe.root.Array storageArray = new global::haxe.root.Array(new object[]{"self", "chests", chestId});
			object itemCount = this.context.storage._get(((global::haxe.root.Array) (storageArray) ));
			this.context.storage._set(((global::haxe.root.Array) (storageArray) ), ((object) (( itemCount != null ? ((int) (global::haxe.lang.Runtime.toInt(itemCount)) ) : 0 ) + count) ));
			this.context.storage.changes.push(global::elravan.core.Change.ClientEvent(global::rambo.ClientEvent.ChestAdded(chestId, count, reason)));
		}
		
		
		/// <summary>
		/// Removes one chest from the inventory and returns the rewards drawn for it. A count below
		/// 1, including a missing entry, throws before storage is changed.
		/// </summary>
		public virtual global::haxe.root.Array openChest(string chestId, global::rambo.ChestOpenReason reason)
		{
			global::haxe.root.Array storageArray = new global::haxe.root.Array(new object[]{"self", "chests", chestId});
			object itemCount = this.context.storage._get(((global::haxe.root.Array) (storageArray) ));
			int currentCount = ( itemCount != null ) ? ((int) (global::haxe.lang.Runtime.toInt(itemCount)) ) : 0;
			if (currentCount < 1)
			{
				throw global::haxe.lang.HaxeException.wrap(((string) (global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Нет сундука ", chestId), " в инвентаре")) ));
			}
			
			// At zero the key is deleted instead of storing 0, so an empty entry reads back as
			// missing. Example: 1 deletes the key, and 3 stores 2.
			int newCount = currentCount - 1;
			if (newCount > 0)
			{
				this.context.storage._set(((global::haxe.root.Array) (storageArray) ), ((object) (newCount) ));
			}
			else
			{
				this.context.storage._delete(((global::haxe.root.Array) (storageArray) ));
			}
			
			// Rewards are drawn after the decrement is written. If drawing throws, the chest is
			// already gone and no OpenChest event is pushed.
			global::haxe.root.Array result = this.receiveChestReward(chestId);
			// The event goes to commandEvents, not to storage.changes as in addChests.
			this.context.commandEvents.events.push(global::rambo.Event.OpenChest(chestId));
			return result;
		}
		
		
		/// <summary>
		/// Works out how many rewards one opening gives and draws them through getChestRewards. A
		/// missing chest definition throws.
		/// </summary>
		public virtual global::haxe.root.Array receiveChestReward(string chestId)
		{
			object chestDef = this.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"chests", chestId})) ));
			if (( chestDef != null ))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:73: characters 23-63)");
			}
			
			// rewardCount defaults to 1 when the definition lacks it. Example: rewardCount 3
			// returns an array of three rewards.
			int rewardCount = ( ( global::haxe.root.Reflect.hasField(chestDef, "rewardCount") ) ? ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(chestDef, "rewardCount", 1485948640, true))) ) : 1 );
			// Zero or negative counts throw instead of returning an empty array.
			if (rewardCount < 1)
			{
				throw global::haxe.lang.HaxeException.wrap(((string) (global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Кол-во наград в сундуке ", chestId), " < 1")) ));
			}
			
			return this.getChestRewards(chestId, rewardCount);
		}
		
		
		/// <summary>
		/// Grants one reward entry and returns a small object describing what was granted. The
		/// entry's reward object is expected to have a single key naming its kind, and only the
		/// first key from Reflect.fields decides the branch.
		/// </summary>
		public virtual object getRewardFromCategory(object rewardCategory)
		{
			switch (((string) (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(rewardCategory, "reward", 186260335, true)).__get(0))) ))
			{
				case "hero":
				{
					// A hero reward adds a hero with its defId and an optional boost (null when
					// absent). The result holds the new hero id under the hero key, stored as a
					// double.
					object heroReward = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rewardCategory, "reward", 186260335, true), "hero", 1158363130, true);
					string defId = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroReward, "defId", 1461859584, true))) );
					object boost = ( ( global::haxe.root.Reflect.hasField(heroReward, "boost") ) ? ((object) (global::haxe.lang.Runtime.getField(heroReward, "boost", 922232611, true)) ) : null );
					int heroId = this.context.modules.heroes.addHero(defId, boost);
					return ((object) (new global::haxe.lang.DynamicObject(new int[0], new object[]{}, new int[]{1158363130}, new double[]{((double) (((int) (heroId) )) )})) );
				}
				
				
				// A consumable reward always adds exactly one consumable, and the result holds its
				// defId.
				case "heroBoostConsumable":
				{
					object reward = global::haxe.lang.Runtime.getField(rewardCategory, "reward", 186260335, true);
					string defId = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward, "heroBoostConsumable", 1380487884, true))) );
					this.context.modules.heroes.addHeroBoostConsumables(defId, 1);
					return ((object) (new global::haxe.lang.DynamicObject(new int[]{1380487884}, new object[]{((string) (defId) )}, new int[0], new double[]{})) );
				}
				
				
				// A heroPart reward grants a count drawn from min to max inclusive.
				case "heroPart":
				{
					object reward = global::haxe.lang.Runtime.getField(rewardCategory, "reward", 186260335, true);
					object part = global::haxe.lang.Runtime.getField(reward, "heroPart", 1472908557, true);
					global::rambo.modules.HeroesModule heroes = this.context.modules.heroes;
					int min = ((int) (global::haxe.lang.Runtime.getField_f(part, "min", 5443986, true)) );
					int max = ((int) (global::haxe.lang.Runtime.getField_f(part, "max", 5442212, true)) );
					// The count is min + (int)(random() * (max - min + 1)). With min 2, max 4 and
					// random() 0.7, that is 2 + (int)2.1 = 4. This stays at or below max only
					// while random() is below 1. The random module is reached through
					// heroes.context, not this.context.
					object addResult = heroes.addHeroParts(((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(part, "defId", 1461859584, true))) ), min + ((int) (( heroes.context.modules.random.random() * (max - min + 1) )) ));
					// The raw addHeroParts result and its heroId are passed to
					// convertAddHeroPartsResult with false, and the converted value is returned
					// under the heroPart key.
					object result = this.context.modules.heroes.convertAddHeroPartsResult(((object) (((int) (global::haxe.lang.Runtime.getField_f(addResult, "heroId", 138734197, true)) )) ), ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(part, "defId", 1461859584, true))) ), false, addResult);
					return ((object) (new global::haxe.lang.DynamicObject(new int[]{1472908557}, new object[]{((object) (result) )}, new int[0], new double[]{})) );
				}
				
				
				// Any other reward kind throws.
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Checks whether one reward entry may be granted now. It looks up the definition behind
		/// the entry: heroes for hero and heroPart, heroBoostConsumables for consumables. That
		/// definition must exist or the method throws. The result is areRestrictionsMet on its
		/// restriction field, or true when there is none.
		/// </summary>
		public virtual bool isRewardCategoryValid(object reward)
		{
			global::rambo.modules.ChestsModule chestsModule = this;
			switch (((string) (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(reward, "reward", 186260335, true)).__get(0))) ))
			{
				case "hero":
				{
					object reward1 = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(reward, "reward", 186260335, true), "hero", 1158363130, true);
					string heroDefId = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward1, "defId", 1461859584, true))) );
					bool result = true;
					object heroDef = chestsModule.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"heroes", heroDefId})) ));
					if (( heroDef != null ))
					{
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:108: characters 3-42)");
					}
					
					// The restrictions module is consulted only when the definition carries a
					// restriction field.
					if (global::haxe.root.Reflect.hasField(heroDef, "restriction"))
					{
						if (chestsModule.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"heroes", heroDefId})) )) != null)
						{
						}
						else
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:108: characters 3-42)");
						}
						
						result = chestsModule.context.modules.restrictions.areRestrictionsMet(global::haxe.lang.Runtime.getField(heroDef, "restriction", 996864012, true));
					}
					
					return result;
				}
				
				
				case "heroBoostConsumable":
				{
					object reward2 = global::haxe.lang.Runtime.getField(reward, "reward", 186260335, true);
					string defId = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward2, "heroBoostConsumable", 1380487884, true))) );
					bool result1 = true;
					object boostConsumableDef = chestsModule.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"heroBoostConsumables", defId})) ));
					if (( boostConsumableDef != null ))
					{
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:114: characters 3-62)");
					}
					
					if (global::haxe.root.Reflect.hasField(boostConsumableDef, "restriction"))
					{
						if (chestsModule.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"heroBoostConsumables", defId})) )) != null)
						{
						}
						else
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:114: characters 3-62)");
						}
						
						result1 = chestsModule.context.modules.restrictions.areRestrictionsMet(global::haxe.lang.Runtime.getField(boostConsumableDef, "restriction", 996864012, true));
					}
					
					return result1;
				}
				
				
				// heroPart entries are judged by the hero definition named in the part, the same
				// way as whole heroes.
				case "heroPart":
				{
					object reward3 = global::haxe.lang.Runtime.getField(reward, "reward", 186260335, true);
					object part = global::haxe.lang.Runtime.getField(reward3, "heroPart", 1472908557, true);
					string heroDefId1 = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(part, "defId", 1461859584, true))) );
					bool result2 = true;
					object heroDef1 = chestsModule.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"heroes", heroDefId1})) ));
					if (( heroDef1 != null ))
					{
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:108: characters 3-42)");
					}
					
					if (global::haxe.root.Reflect.hasField(heroDef1, "restriction"))
					{
						if (chestsModule.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"heroes", heroDefId1})) )) != null)
						{
						}
						else
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:108: characters 3-42)");
						}
						
						result2 = chestsModule.context.modules.restrictions.areRestrictionsMet(global::haxe.lang.Runtime.getField(heroDef1, "restriction", 996864012, true));
					}
					
					return result2;
				}
				
				
				// An unknown reward kind throws here too, so getUnrestrictedRewards and
				// chooseRewardCategory fail on such entries instead of skipping them.
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns the categories of contents that still have a positive count and at least one
		/// entry in chestDef.rewardCategories that passes isRewardCategoryValid. The order follows
		/// orderedKeys. Example: for contents {a:2, b:0, c:1}, where every entry of c is
		/// restricted, the result is [a].
		/// </summary>
		public virtual global::haxe.root.Array getUnrestrictedRewards(object chestDef, object contents)
		{
			global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
			int categoryIndex = 0;
			global::haxe.root.Array categories = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(contents);
			while (( categoryIndex < categories.length ))
			{
				string category = ((string) (global::haxe.lang.Runtime.toString(categories.__get(categoryIndex))) );
				categoryIndex++;
				// Categories with a count of 0 or less are skipped without looking at their
				// entries.
				if (!( ( global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(contents, category)) > 0 ) ))
				{
					continue;
				}
				
				global::haxe.root.Array rewardIds = ((global::haxe.root.Array) (global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(chestDef, "rewardCategories", 2097871659, true), category)) );
				int rewardIndex = 0;
				while (( rewardIndex < rewardIds.length ))
				{
					object reward = rewardIds.__get(rewardIndex);
					
					rewardIndex++;
					// The first valid entry is enough, and the break keeps each category from
					// being pushed more than once.
					if (this.isRewardCategoryValid(reward))
					{
						result.push(category);
						break;
					}
					
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Draws count rewards from the chest's urn state at self/chestUrns/chestId. That state
		/// holds the current urnIndex and the remaining per-category counts as contents. A missing
		/// chest definition throws.
		/// </summary>
		public virtual global::haxe.root.Array getChestRewards(string chestId, int count)
		{
			object chestDef = this.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"chests", chestId})) ));
			if (( chestDef != null ))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:154: characters 23-63)");
			}
			
			int urnIndex = 0;
			object contents = default(object);
			object chestUrns = this.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId})) ));
			object storedUrns = ( ( chestUrns != null ) ? ((object) (chestUrns) ) : null );
			// On first use the state is seeded with a copyObjectDynamic of rewardUrns[0] as
			// contents and urnIndex 0, and stored before being read back below.
			if (storedUrns == null)
			{
				object initContents = global::elravan.core.CopyObject.copyObjectDynamic(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(chestDef, "rewardUrns", 331612913, true)) ).__get(0));
				storedUrns = ((object) (new global::haxe.lang.DynamicObject(new int[]{790889754}, new object[]{((object) (initContents) )}, new int[]{1965082081}, new double[]{0.0})) );
				this.context.storage._set(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId})) ), ((object) (storedUrns) ));
			}
			
			urnIndex = ((int) (global::haxe.lang.Runtime.getField_f(storedUrns, "urnIndex", 1965082081, true)) );
			contents = global::haxe.lang.Runtime.getField(storedUrns, "contents", 790889754, true);
			// Categories that are still allowed and not used up, from the current contents.
			global::haxe.root.Array unrestrictedRewardCategories = this.getUnrestrictedRewards(chestDef, contents);
			// A refill happens when the urn is empty or nothing left in it is currently allowed.
			// An empty urn shows as zero fields because chooseRewardCategory deletes keys that
			// reach 0.
			if (( global::haxe.root.Reflect.fields(contents).length == 0 ) || ( unrestrictedRewardCategories.length == 0 ))
			{
				// Only an empty urn can move on, and only while a later urn exists and has allowed
				// categories. Example: with three urns, urnIndex 0, contents {} and allowed
				// categories in urn 1, urnIndex becomes 1 and is stored. In every other case the
				// index stays, so the last urn keeps refilling itself.
				if (( global::haxe.root.Reflect.fields(contents).length == 0 ) && ( urnIndex < ( ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(chestDef, "rewardUrns", 331612913, true)) ).length - 1 ) ))
				{
					global::haxe.root.Array newUnrestrictedRewardCategories = this.getUnrestrictedRewards(chestDef, ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(chestDef, "rewardUrns", 331612913, true)) ).__get(urnIndex + 1));
					if (newUnrestrictedRewardCategories.length > 0)
					{
						urnIndex = urnIndex + 1;
						this.context.storage._set(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId, "urnIndex"})) ), ((object) (urnIndex) ));
						unrestrictedRewardCategories = newUnrestrictedRewardCategories;
					}
					
				}
				
				// The refill overwrites stored contents with a fresh copy of the urn at urnIndex.
				// Any leftover counts are dropped, restricted ones included.
				contents = global::elravan.core.CopyObject.copyObjectDynamic(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(chestDef, "rewardUrns", 331612913, true)) ).__get(urnIndex));
				// Recomputed against the refilled contents, because the list built before the
				// refill no longer matches them.
				unrestrictedRewardCategories = this.getUnrestrictedRewards(chestDef, contents);
				this.context.storage._set(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId, "contents"})) ), ((object) (contents) ));
			}
			
			global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
			int rewardIndex = 0;
			// The category list is computed once before this loop and is not recomputed between
			// draws, even though each draw lowers a stored count.
			while (( rewardIndex < count ))
			{
				rewardIndex = rewardIndex + 1;
				result.push(this.getRewardFromCategory(this.chooseRewardCategory(unrestrictedRewardCategories, contents, chestId, chestDef)));
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Draws one category and then one entry inside it. The category is picked by
		/// weightedRandom over categoryIds, using a function built over contents as the weight. The
		/// chosen category's stored count is then lowered by one.
		/// </summary>
		public virtual object chooseRewardCategory(global::haxe.root.Array categoryIds, object contents, string chestId, object chestDef)
		{
			string chosenCategoryId = ((string) (global::haxe.lang.Runtime.toString(this.context.modules.random.weightedRandom(categoryIds, new global::rambo.modules.ChestsModule_chooseRewardCategory_202__Fun(contents)))) );
			// Example: a stored count of 3 is written back as 2, and a count of 1 deletes the key.
			// Deleting at zero is what lets getChestRewards see an empty urn as zero fields.
			int count = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(contents, chosenCategoryId))) ) - 1;
			if (count > 0)
			{
				this.context.storage._set(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId, "contents", chosenCategoryId})) ), ((object) (count) ));
			}
			else
			{
				this.context.storage._delete(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId, "contents", chosenCategoryId})) ));
			}
			
			global::haxe.root.Array rewardIds = ((global::haxe.root.Array) (global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(chestDef, "rewardCategories", 2097871659, true), chosenCategoryId)) );
			// Chests flagged tutorial keep every entry of the category, restricted ones included.
			// All other chests keep only entries passing isRewardCategoryValid.
			if (!( global::haxe.root.Reflect.hasField(chestDef, "tutorial") ) || !( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(chestDef, "tutorial", 45453214, true)) ))
			{
				global::haxe.root.Array validReward = new global::haxe.root.Array(new object[]{});
				int rewardIndex = 0;
				while (( rewardIndex < rewardIds.length ))
				{
					object reward = rewardIds.__get(rewardIndex);
					
					rewardIndex++;
					if (this.isRewardCategoryValid(reward))
					{
						validReward.push(reward);
					}
					
				}
				
				rewardIds = validReward;
			}
			
			// The entry weight function is a shared instance kept in the static __hx_current slot.
			// It is created on first use and reused afterwards.
			global::rambo.modules.ChestsModule_chooseRewardCategory_227__Fun weightFunction = global::rambo.modules.ChestsModule_chooseRewardCategory_227__Fun.__hx_current;
			if (weightFunction == null)
			{
				weightFunction = new global::rambo.modules.ChestsModule_chooseRewardCategory_227__Fun();
				global::rambo.modules.ChestsModule_chooseRewardCategory_227__Fun.__hx_current = weightFunction;
			}
			
			// Returns the chosen entry itself, which getChestRewards passes to
			// getRewardFromCategory.
			return this.context.modules.random.weightedRandom(rewardIds, weightFunction);
		}
		
		
		/// <summary>
		/// Lists the reward objects a chest can give from its current urn, without changing
		/// storage. urnIndex comes from the stored urn state, or is 0 if the chest was never
		/// opened. Categories come from the urn definition, not the remaining contents, so used-up
		/// categories are still listed.
		/// </summary>
		public virtual global::haxe.root.Array getAllChestRewards(string chestId)
		{
			global::rambo.modules.ChestsModule chestsModule = this;
			global::haxe.root.Array rewards = new global::haxe.root.Array();
			int urnIndex = 0;
			object chestUrns = this.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId})) ));
			object storedUrns = ( ( chestUrns != null ) ? ((object) (chestUrns) ) : null );
			if (storedUrns != null)
			{
				urnIndex = ((int) (global::haxe.lang.Runtime.getField_f(storedUrns, "urnIndex", 1965082081, true)) );
			}
			
			// The definition lookup comes after the storage read, and a missing definition throws.
			object chestDef = this.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"chests", chestId})) ));
			if (( chestDef != null ))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:239: characters 23-63)");
			}
			
			int categoryIndex = 0;
			global::haxe.root.Array categories = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(chestDef, "rewardUrns", 331612913, true)) ).__get(urnIndex));
			while (( categoryIndex < categories.length ))
			{
				string category = ((string) (global::haxe.lang.Runtime.toString(categories.__get(categoryIndex))) );
				categoryIndex++;
				int rewardIndex = 0;
				global::haxe.root.Array rewardIds = ((global::haxe.root.Array) (global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(chestDef, "rewardCategories", 2097871659, true), category)) );
				while (( rewardIndex < rewardIds.length ))
				{
					object reward = rewardIds.__get(rewardIndex);
					rewardIndex++;
					// hero and heroPart entries are always listed here, without a restriction
					// check. Consumables are filtered by their restriction, and unknown kinds
					// throw.
					switch (((string) (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(reward, "reward", 186260335, true)).__get(0))) ))
					{
						case "hero":
						{
							break;
						}
						
						
						case "heroBoostConsumable":
						{
							object reward2 = global::haxe.lang.Runtime.getField(reward, "reward", 186260335, true);
							string defId = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward2, "heroBoostConsumable", 1380487884, true))) );
							bool consumableIsValid = true;
							object boostConsumableDef = chestsModule.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"heroBoostConsumables", defId})) ));
							if (( boostConsumableDef != null ))
							{
							}
							else
							{
								throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:247: characters 24-76)");
							}
							
							if (global::haxe.root.Reflect.hasField(boostConsumableDef, "restriction"))
							{
								if (chestsModule.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"heroBoostConsumables", defId})) )) != null)
								{
								}
								else
								{
									throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:247: characters 24-76)");
								}
								
								consumableIsValid = chestsModule.context.modules.restrictions.areRestrictionsMet(global::haxe.lang.Runtime.getField(boostConsumableDef, "restriction", 996864012, true));
							}
							
							if (!( consumableIsValid ))
							{
								// This continue applies to the enclosing while loop, so a
								// consumable whose restriction is not met is skipped before the
								// push below.
								continue;
							}
							
							break;
						}
						
						
						case "heroPart":
						{
							break;
						}
						
						
						default:
						{
							throw global::haxe.lang.HaxeException.wrap("invalid choice");
						}
						
					}
					
					// Pushes the entry's reward object, not the whole entry.
					rewards.push(global::haxe.lang.Runtime.getField(reward, "reward", 186260335, true));
				}
				
			}
			
			return rewards;
		}
		
		
		/// <summary>
		/// Claims the regular free chest once time reaches the stored free-chest time. It grants
		/// the chest of the current reward definition and writes the schedule for the next claim.
		/// An early claim throws with the remaining wait, freeChestTime - time.
		/// </summary>
		public virtual void claimFreeChest(double time)
		{
			double freeChestTime = this.getFreeChestTime();
			if (time < freeChestTime)
			{
				throw global::haxe.lang.HaxeException.wrap(((string) (global::haxe.lang.Runtime.concat("Время бесплатного сундука не настало! Будет доступно через ", global::haxe.lang.Runtime.toString(((object) (( freeChestTime - time )) )))) ));
			}
			
			object idx = this.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "freeChest", "regular", "idx"})) ));
			// The reward index starts at 0 when nothing is stored yet.
			int currRewardIdx = ( idx != null ) ? ((int) (global::haxe.lang.Runtime.toInt(idx)) ) : 0;
			object currReward = this.getRewardDef(currRewardIdx);
			// An explicit next field jumps to that index, and otherwise the index advances by one.
			// getRewardDef falls back to the nearest lower defined index, so indices past the end
			// keep reusing the last defined entry.
			int nextIdx = ( global::haxe.root.Reflect.hasField(currReward, "next") ) ? ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(currReward, "next", 1224901875, true))) ) : ( currRewardIdx + 1 );
			object nextReward = this.getRewardDef(nextIdx);
			int claimCount = 0;
			double nextTime = 0;
			// The next reward's timeoutType has a single key, daily or timeout, and that key sets
			// when the following claim opens.
			switch (((string) (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(nextReward, "timeoutType", 1995546107, true)).__get(0))) ))
			{
				case "daily":
				{
					int tzOffset = 0;
					object storedOffset = this.context.modules.timeZone.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "tzOffset"})) ));
					if (( storedOffset != null ))
					{
						tzOffset = ((int) (global::haxe.lang.Runtime.toInt(storedOffset)) );
					}
					else
					{
						tzOffset = 0;
					}
					
					// Rounds time down to a multiple of 86400000 in a frame shifted by tzOffset,
					// then adds one period. With tzOffset 0 and time 200000000, the remainder is
					// 27200000, the border is 172800000, and nextTime is 259200000. Taking the
					// floor of the value plus 0.5 rounds it to the nearest integer.
					nextTime = global::System.Math.Floor(time + ((double) (tzOffset) ) - ( ( time + ((double) (tzOffset) ) ) % 86400000 ) - ((double) (tzOffset) ) + 0.5) + 86400000;
					break;
				}
				
				
				case "timeout":
				{
					// A timeout reward opens the timeout amount after the claim moment.
					nextTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.plus(((object) (time) ), global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(nextReward, "timeoutType", 1995546107, true), "timeout", 1492589217, true)));
					break;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
			// A daily current reward can be claimed several times within one day, up to its count,
			// with timeout between claims. In that case it overrides the schedule computed above.
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(currReward, "timeoutType", 1995546107, true)).__get(0)), "daily"))
			{
				object dailyTimeout = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(currReward, "timeoutType", 1995546107, true), "daily", 1417658329, true);
				object dc = this.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "freeChest", "regular", "claimCount"})) ));
				int dailyClaimCount = ( dc != null ) ? ((int) (global::haxe.lang.Runtime.toInt(dc)) ) : 0;
				int claimTimeOffset = 0;
				object storedClaimTimeOffset = this.context.modules.timeZone.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "tzOffset"})) ));
				if (( storedClaimTimeOffset != null ))
				{
					claimTimeOffset = ((int) (global::haxe.lang.Runtime.toInt(storedClaimTimeOffset)) );
				}
				else
				{
					claimTimeOffset = 0;
				}
				
				// This border uses the scheduled time, not the claim time, so the repeat rule only
				// applies when the claim happens on the same day it was scheduled for.
				double claimTimeDayBorder = global::System.Math.Floor(freeChestTime + ((double) (claimTimeOffset) ) - ( ( freeChestTime + ((double) (claimTimeOffset) ) ) % 86400000 ) - ((double) (claimTimeOffset) ) + 0.5);
				int currentOffset = 0;
				object storedCurrentOffset = this.context.modules.timeZone.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "tzOffset"})) ));
				if (( storedCurrentOffset != null ))
				{
					currentOffset = ((int) (global::haxe.lang.Runtime.toInt(storedCurrentOffset)) );
				}
				else
				{
					currentOffset = 0;
				}
				
				double currentDayBorder = global::System.Math.Floor(time + ((double) (currentOffset) ) - ( ( time + ((double) (currentOffset) ) ) % 86400000 ) - ((double) (currentOffset) ) + 0.5);
				// Example: count 3 and a stored claimCount of 0 on the same day give 1 < 3, so the
				// same reward repeats with claimCount 1. The next claim repeats with 2. At 3 < 3
				// the override stops, and the reward advances with claimCount 0.
				if (( global::haxe.lang.Runtime.compare(((object) (( dailyClaimCount + 1 )) ), ((object) (((int) (global::haxe.lang.Runtime.getField_f(dailyTimeout, "count", 1248019663, true)) ))) ) < 0 ) && ( claimTimeDayBorder == currentDayBorder ))
				{
					double retryTime = time + global::haxe.lang.Runtime.getField_f(dailyTimeout, "timeout", 1492589217, true);
					int retryOffset = 0;
					object storedRetryOffset = this.context.modules.timeZone.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "tzOffset"})) ));
					if (( storedRetryOffset != null ))
					{
						retryOffset = ((int) (global::haxe.lang.Runtime.toInt(storedRetryOffset)) );
					}
					else
					{
						retryOffset = 0;
					}
					
					double retryTimeDayBorder = global::System.Math.Floor(retryTime + ((double) (retryOffset) ) - ( ( retryTime + ((double) (retryOffset) ) ) % 86400000 ) - ((double) (retryOffset) ) + 0.5);
					// If the retry would fall on a later day, the next claim opens at that day's
					// border instead. The index stays advanced and claimCount resets to 0.
					if (retryTimeDayBorder > currentDayBorder)
					{
						nextTime = retryTimeDayBorder;
						claimCount = 0;
					}
					else
					{
						// Otherwise the same reward index is kept, and the claim count grows by
						// one.
						nextTime = retryTime;
						nextIdx = currRewardIdx;
						claimCount = dailyClaimCount + 1;
					}
					
				}
				
			}
			
			object tc = this.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "freeChest", "regular", "totalCount"})) ));
			int totalClaimCount = ( tc != null ) ? ((int) (global::haxe.lang.Runtime.toInt(tc)) ) : 0;
			// Rewrites the whole regular record with the values nextIdx, claimCount, nextTime and
			// the previous total plus one. Fields not listed here are not carried over.
			this.context.storage._set(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "freeChest", "regular"})) ), ((object) (new global::haxe.lang.DynamicObject(new int[0], new object[]{}, new int[]{5243965, 126264243, 1291635725, 1359231595}, new double[]{((double) (nextIdx) ), ((double) (claimCount) ), nextTime, ((double) (( totalClaimCount + 1 )) )})) ));
			// The granted chest belongs to the reward being claimed now, not to the one scheduled
			// next.
			string chestId = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(currReward, "chest", 1169598145, true))) );
			// Goes through context.modules.chests rather than this instance.
			this.context.modules.chests.addChests(chestId, 1, global::rambo.ChestAddReason.FreeChest);
		}
		
		
		/// <summary>
		/// Moves the regular free-chest schedule forward when a daily reward was left unclaimed. On
		/// the first call it seeds the regular record with two zeros and the current time, then
		/// returns.
		/// </summary>
		public virtual void updateFreeChests(double time)
		{
			if (this.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "freeChest", "regular"})) )) == null)
			{
				this.context.storage._set(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "freeChest", "regular"})) ), ((object) (new global::haxe.lang.DynamicObject(new int[0], new object[]{}, new int[]{5243965, 126264243, 1291635725}, new double[]{0.0, 0.0, time})) ));
				return;
			}
			
			double nextFreeChestTime = this.getFreeChestTime();
			object idx = this.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "freeChest", "regular", "idx"})) ));
			int currRewardIdx = ( idx != null ) ? ((int) (global::haxe.lang.Runtime.toInt(idx)) ) : 0;
			object currReward = this.getRewardDef(currRewardIdx);
			// Only a daily current reward is moved forward here. Timeout rewards wait until they
			// are claimed.
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(currReward, "timeoutType", 1995546107, true)).__get(0)), "daily"))
			{
				int nextTimeOffset = 0;
				object storedNextTimeOffset = this.context.modules.timeZone.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "tzOffset"})) ));
				if (( storedNextTimeOffset != null ))
				{
					nextTimeOffset = ((int) (global::haxe.lang.Runtime.toInt(storedNextTimeOffset)) );
				}
				else
				{
					nextTimeOffset = 0;
				}
				
				double nextFreeChestTimeDayBorder = global::System.Math.Floor(nextFreeChestTime + ((double) (nextTimeOffset) ) - ( ( nextFreeChestTime + ((double) (nextTimeOffset) ) ) % 86400000 ) - ((double) (nextTimeOffset) ) + 0.5);
				int currentOffset = 0;
				object storedCurrentOffset = this.context.modules.timeZone.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "tzOffset"})) ));
				if (( storedCurrentOffset != null ))
				{
					currentOffset = ((int) (global::haxe.lang.Runtime.toInt(storedCurrentOffset)) );
				}
				else
				{
					currentOffset = 0;
				}
				
				double currentFreeChestTimeDayBorder = global::System.Math.Floor(time + ((double) (currentOffset) ) - ( ( time + ((double) (currentOffset) ) ) % 86400000 ) - ((double) (currentOffset) ) + 0.5);
				// Moves forward when the current day border is past the scheduled time's day
				// border. Example with offset 0: scheduled 100000000 has border 86400000, and now
				// at 200000000 has border 172800000, so it moves. Each call moves at most one
				// step.
				if (currentFreeChestTimeDayBorder > nextFreeChestTimeDayBorder)
				{
					int nextIdx1 = ( global::haxe.root.Reflect.hasField(currReward, "next") ) ? ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(currReward, "next", 1224901875, true))) ) : ( currRewardIdx + 1 );
					object nextReward = this.getRewardDef(nextIdx1);
					// By default the skipped-to reward opens at today's border.
					double nextTime = currentFreeChestTimeDayBorder;
					// If the next reward is timeout-based, it instead opens one period after the
					// scheduled day's border plus its timeout. Example: a scheduled border of
					// 86400000 and a timeout of 1000 give 172801000.
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(nextReward, "timeoutType", 1995546107, true)).__get(0)), "timeout"))
					{
						object timeoutSec = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(nextReward, "timeoutType", 1995546107, true), "timeout", 1492589217, true);
						int timeoutOffset = 0;
						object storedTimeoutOffset = this.context.modules.timeZone.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "tzOffset"})) ));
						if (( storedTimeoutOffset != null ))
						{
							timeoutOffset = ((int) (global::haxe.lang.Runtime.toInt(storedTimeoutOffset)) );
						}
						else
						{
							timeoutOffset = 0;
						}
						
						nextTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.plus(((object) (( global::System.Math.Floor(nextFreeChestTime + ((double) (timeoutOffset) ) - ( ( nextFreeChestTime + ((double) (timeoutOffset) ) ) % 86400000 ) - ((double) (timeoutOffset) ) + 0.5) + 86400000 )) ), timeoutSec));
					}
					
					object tc = this.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "freeChest", "regular", "totalCount"})) ));
					// Writes the advanced index, claimCount 0, the new time and the total plus
					// one, although no chest is granted here.
					this.context.storage._set(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "freeChest", "regular"})) ), ((object) (new global::haxe.lang.DynamicObject(new int[0], new object[]{}, new int[]{5243965, 126264243, 1291635725, 1359231595}, new double[]{((double) (nextIdx1) ), 0.0, nextTime, ((double) (( ( ( tc != null ) ? ((int) (global::haxe.lang.Runtime.toInt(tc)) ) : 0 ) + 1 )) )})) ));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Grants the one-off chest listed under freeChestSettings.unique[id], at most once per id.
		/// Ids are matched to settings keys through Std.string.
		/// </summary>
		public virtual void claimUniqueFreeChest(int id)
		{
			object freeChestSettings = this.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"freeChestSettings", "unique"})) ));
			if (!( global::haxe.root.Reflect.hasField(freeChestSettings, global::haxe.root.Std.@string(((object) (id) ))) ))
			{
				throw global::haxe.lang.HaxeException.wrap(((string) (global::haxe.lang.Runtime.concat("Нельзя забрать уникальный ежедневный сундук. Нет дефа для id = ", global::haxe.lang.Runtime.toString(((object) (id) )))) ));
			}
			
			// A missing dailySession in storage throws, so this claim cannot happen before a
			// session has been recorded.
			object sess = this.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "dailySession"})) ));
			int currentDailySession = 0;
			if (sess != null)
			{
				currentDailySession = ((int) (global::haxe.lang.Runtime.toInt(sess)) );
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:337: characters 34-79)");
			}
			
			// The stored session must be at least the entry's dailySession. Example: session 2
			// against a required 3 throws and names both numbers.
			if (global::haxe.lang.Runtime.compare(((object) (currentDailySession) ), ((object) (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(freeChestSettings, global::haxe.root.Std.@string(((object) (id) ))), "dailySession", 1228020861, true)) )) )) < 0)
			{
				throw global::haxe.lang.HaxeException.wrap(((string) (global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Нельзя забрать уникальный ежедневный сундук. Слишком рано (", global::haxe.lang.Runtime.toString(((object) (currentDailySession) ))), " < "), global::haxe.lang.Runtime.toString(((object) (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(freeChestSettings, global::haxe.root.Std.@string(((object) (id) ))), "dailySession", 1228020861, true)) )) ))), ")")) ));
			}
			
			global::haxe.root.Array claimed = new global::haxe.root.Array(new object[]{});
			// Once a unique record exists, its claimed array must exist too. A copy of it is
			// checked for id, and a duplicate id throws.
			if (this.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "freeChest", "unique"})) )) != null)
			{
				global::haxe.root.Array claimedArr = ((global::haxe.root.Array) (this.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "freeChest", "unique", "claimed"})) ))) );
				if (( claimedArr != null ))
				{
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:342: characters 33-90)");
				}
				
				claimed = ((global::haxe.root.Array) (global::elravan.core.CopyObject.copyObjectDynamic(claimedArr)) );
				if (claimed.indexOf(((object) (id) ), null) != -1)
				{
					throw global::haxe.lang.HaxeException.wrap(((string) (global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Нельзя забрать уникальный ежедневный сундук. Сундук с id = ", global::haxe.lang.Runtime.toString(((object) (id) ))), " уже забран")) ));
				}
				
			}
			
			string chestName = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(freeChestSettings, global::haxe.root.Std.@string(((object) (id) ))), "chest", 1169598145, true))) );
			// All checks pass before anything is written. The chest is then added before the
			// updated claimed list is stored.
			claimed.push(((object) (id) ));
			this.context.modules.chests.addChests(chestName, 1, global::rambo.ChestAddReason.FreeChest);
			// Replaces the unique record with one holding only the claimed list.
			this.context.storage._set(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "freeChest", "unique"})) ), ((object) (new global::haxe.lang.DynamicObject(new int[]{1659936475}, new object[]{((object) (claimed) )}, new int[]{}, new double[]{})) ));
		}
		
		
		/// <summary>
		/// Reads the stored free-chest time, or 0 when nothing is stored, so claimFreeChest accepts
		/// any non-negative time before updateFreeChests has seeded the record.
		/// </summary>
		public virtual double getFreeChestTime()
		{
			object claimTime = this.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "freeChest", "regular", "time"})) ));
			return ( ( claimTime != null ) ? global::haxe.lang.Runtime.toDouble(claimTime) : 0 );
		}
		
		
		/// <summary>
		/// Returns regular[rewardIdx], or the nearest lower defined index, searching down to 0.
		/// Example: with keys 0, 1 and 5 defined, index 3 gives entry 1 and index 7 gives entry 5.
		/// If no key down to 0 is found it throws, and a negative index that is not itself defined
		/// throws straight away.
		/// </summary>
		public virtual object getRewardDef(int rewardIdx)
		{
			object freeChestSettings = this.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"freeChestSettings"})) ));
			if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(freeChestSettings, "regular", 42488412, true), global::haxe.root.Std.@string(((object) (rewardIdx) ))))
			{
				return global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(freeChestSettings, "regular", 42488412, true), global::haxe.root.Std.@string(((object) (rewardIdx) )));
			}
			
			{
				int lowestIdx = 0;
				int candidateIdx = rewardIdx;
				while (( candidateIdx > lowestIdx ))
				{
					candidateIdx = candidateIdx - 1;
					if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(freeChestSettings, "regular", 42488412, true), global::haxe.root.Std.@string(((object) (candidateIdx) ))))
					{
						return global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(freeChestSettings, "regular", 42488412, true), global::haxe.root.Std.@string(((object) (candidateIdx) )));
					}
					
				}
				
			}
			
			throw global::haxe.lang.HaxeException.wrap("Неверные настройки ежедневных сундуков, нет 0-го элемента");
		}
		
		
		/// <summary>
		/// Returns the chest id of the current regular reward, using the same index default of 0
		/// and the same fallback as claimFreeChest.
		/// </summary>
		public virtual string getFreeChestId()
		{
			object idx = this.context.storage._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "freeChest", "regular", "idx"})) ));
			object currReward = this.getRewardDef(( idx != null ) ? ((int) (global::haxe.lang.Runtime.toInt(idx)) ) : 0);
			return ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(currReward, "chest", 1169598145, true))) );
		}
		
		
		/// <summary>
		/// Handles dynamic field writes. Only the context hash is handled here, and the value is
		/// cast to Context. Other hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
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
		/// Handles dynamic field reads. Method hashes return a Closure bound to this instance, and
		/// the context hash returns the field value. Anything else goes to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 916186298:
				{
					return new global::haxe.lang.Closure(this, "getFreeChestId", 916186298);
				}
				
				
				case 315752992:
				{
					return new global::haxe.lang.Closure(this, "getRewardDef", 315752992);
				}
				
				
				case 137595564:
				{
					return new global::haxe.lang.Closure(this, "getFreeChestTime", 137595564);
				}
				
				
				case 62017800:
				{
					return new global::haxe.lang.Closure(this, "claimUniqueFreeChest", 62017800);
				}
				
				
				case 1051126727:
				{
					return new global::haxe.lang.Closure(this, "updateFreeChests", 1051126727);
				}
				
				
				case 605334361:
				{
					return new global::haxe.lang.Closure(this, "claimFreeChest", 605334361);
				}
				
				
				case 1201980462:
				{
					return new global::haxe.lang.Closure(this, "getAllChestRewards", 1201980462);
				}
				
				
				case 2088641220:
				{
					return new global::haxe.lang.Closure(this, "chooseRewardCategory", 2088641220);
				}
				
				
				case 1846249241:
				{
					return new global::haxe.lang.Closure(this, "getChestRewards", 1846249241);
				}
				
				
				case 556289882:
				{
					return new global::haxe.lang.Closure(this, "getUnrestrictedRewards", 556289882);
				}
				
				
				case 1043337829:
				{
					return new global::haxe.lang.Closure(this, "isRewardCategoryValid", 1043337829);
				}
				
				
				case 1249696461:
				{
					return new global::haxe.lang.Closure(this, "getRewardFromCategory", 1249696461);
				}
				
				
				case 1958103021:
				{
					return new global::haxe.lang.Closure(this, "receiveChestReward", 1958103021);
				}
				
				
				case 953947799:
				{
					return new global::haxe.lang.Closure(this, "openChest", 953947799);
				}
				
				
				case 1916762003:
				{
					return new global::haxe.lang.Closure(this, "addChests", 1916762003);
				}
				
				
				case 182760349:
				{
					return new global::haxe.lang.Closure(this, "isChestActive", 182760349);
				}
				
				
				case 2060268152:
				{
					return new global::haxe.lang.Closure(this, "buyChests", 2060268152);
				}
				
				
				case 1215767060:
				{
					return new global::haxe.lang.Closure(this, "buyChestPack", 1215767060);
				}
				
				
				case 548517275:
				{
					return new global::haxe.lang.Closure(this, "buyChest", 548517275);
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
		/// Handles dynamic calls by hash. Arguments are converted from dynargs by position to each
		/// method's parameter types.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 1249696461:
				{
					return this.getRewardFromCategory(dynargs.__get(0));
				}
				
				
				case 1958103021:
				{
					return this.receiveChestReward(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				
				case 953947799:
				{
					return this.openChest(global::haxe.lang.Runtime.toString(dynargs.__get(0)), ((global::rambo.ChestOpenReason) (dynargs.__get(1)) ));
				}
				
				
				case 1916762003:
				{
					this.addChests(global::haxe.lang.Runtime.toString(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), ((global::rambo.ChestAddReason) (dynargs.__get(2)) ));
					break;
				}
				
				
				case 182760349:
				{
					return this.isChestActive(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
				}
				
				
				case 2060268152:
				{
					this.buyChests(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)), dynargs.__get(2), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(3))) ));
					break;
				}
				
				
				case 1215767060:
				{
					this.buyChestPack(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					break;
				}
				
				
				case 548517275:
				{
					this.buyChest(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					break;
				}
				
				
				case 315752992:
				{
					return this.getRewardDef(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ));
				}
				
				
				case 137595564:
				{
					return this.getFreeChestTime();
				}
				
				
				case 62017800:
				{
					this.claimUniqueFreeChest(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ));
					break;
				}
				
				
				case 1051126727:
				{
					this.updateFreeChests(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
					break;
				}
				
				
				case 605334361:
				{
					this.claimFreeChest(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
					break;
				}
				
				
				case 1201980462:
				{
					return this.getAllChestRewards(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				
				case 2088641220:
				{
					return this.chooseRewardCategory(((global::haxe.root.Array) (dynargs.__get(0)) ), ((object) (dynargs.__get(1)) ), global::haxe.lang.Runtime.toString(dynargs.__get(2)), ((object) (dynargs.__get(3)) ));
				}
				
				
				case 1846249241:
				{
					return this.getChestRewards(global::haxe.lang.Runtime.toString(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
				}
				
				
				case 556289882:
				{
					return this.getUnrestrictedRewards(((object) (dynargs.__get(0)) ), ((object) (dynargs.__get(1)) ));
				}
				
				
				case 1043337829:
				{
					return this.isRewardCategoryValid(((object) (dynargs.__get(0)) ));
				}
				
				
				case 916186298:
				{
					return this.getFreeChestId();
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			// Methods that return nothing break out of the switch and reach this line, which
			// returns null.
			return default(object);
		}
		
		
		/// <summary>
		/// Reports context as this class's field before adding the base class's fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
}
