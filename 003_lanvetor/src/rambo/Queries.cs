/*
 * Answers read-only game queries from the shared Context: each method either forwards to one of
 * the context's modules or reads values from context.storage and context.defs by key path and
 * combines them. Storage lookups that must exist throw a wrapped HaxeException when they come back
 * null, while optional ones fall back to 0 or an empty array. Results are mostly loose dynamic
 * objects built with DynamicObject or returned as the modules give them. No method here writes to
 * storage; createFakeMapItemObject only builds and returns a map item after checking its slot
 * rules against current storage.
 */
namespace rambo {

public class Queries
{
	
	/// <summary>
	/// Keeps the context that every query reads from; nothing else is set up, so all methods depend
	/// on this reference being non-null.
	/// </summary>
	public Queries(global::rambo.Context context)
	{
		this.context = context;
	}
	
	
	/// <summary>
	/// Builds an in-memory map item without adding it to storage. The item always gets an idle
	/// state, the given coordinates, defId and itemId; a slot is attached only when the def is a
	/// training ground and slotId is not null, after that slot passes the occupancy and type
	/// checks.
	/// </summary>
	public virtual   object createFakeMapItemObject(int itemId, string defId, int x, int y, string slotId)
	{
		object item = null;
		{
			// Position object holding x and y as its numeric fields.
			object position = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{x, y});
			// Initial state with the string "idle" and two numeric fields set to 0.
			object state = new haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{0, 0});
			// Item object: state, position and defId as object fields, plus itemId and a 0 as
			// numeric fields.
			item = new haxe.lang.DynamicObject(new int[]{67859985, 1216652318, 1461859584}, new object[]{state, position, defId}, new int[]{151629774, 1919096196}, new double[]{itemId, 0});
		}
		// The def must exist under mapItems for any item, slotted or not; a missing def throws
		// before any slot logic runs.
		object defObj = this.context.defs._get(new global::haxe.root.Array<string>(new string[]{"mapItems", ((string) (defId) )}));
		if (defObj == null)
		{
			throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:38: characters 18-58)");
		}
		
		// Defs that do not cast to a training ground skip the whole slot block, so any slotId
		// passed for them is ignored and the item has no slotId field.
		object trainingGroundDef = CastTools.as_TrainingGroundDef(defObj);
		// The cast to object makes this a null test on slotId, so a null slotId also skips slot
		// validation.
		if (trainingGroundDef != null && ! (string.Equals(slotId, ((object) (default(object)) ))))
		{
			// A slotted building must declare slotType; without it the call throws.
			if (haxe.root.Reflect.hasField(trainingGroundDef, "slotType") == false)
			{
				throw haxe.lang.HaxeException.wrap("Попытка построить в слоте здание не имеющее привязки слоту");
			}
			
			// Current map items are required to check occupancy; a missing map.items entry throws
			// rather than treating the map as empty.
			object mapItems = this.context.storage._get(new global::haxe.root.Array<string>(new string[]{"map", ((string) ("items") )}));
			if (mapItems == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:43: characters 27-64)");
			}
			
			{
				int index = 0;
				// Iterates the field names of map.items, which are the existing item ids used in
				// the error text.
				global::haxe.root.Array<object> itemIds = global::haxe.root.Reflect.fields(mapItems);
				while (index < itemIds.length)
				{
					string item1 = ((string) (itemIds[index]) );
					index = index + 1;
					// Throws as soon as any existing item's slotId, converted to a string, equals
					// the requested slot, naming that item id. For example, if item "17" already
					// has slotId "s3", requesting "s3" fails.
					if (string.Equals(((string) (haxe.lang.Runtime.toString(((object) (haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(mapItems, item1), "slotId", 1946687865, true)) ))) ), slotId))
					{
						throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Слот ", ((object) (slotId) )), " уже занят зданием "), ((object) (item1) )));
					}
					
				}
				
			}
			
			// The slot itself must be defined under mapSlots, or the call throws.
			object slotDefObj = this.context.defs._get(new global::haxe.root.Array<string>(new string[]{"mapSlots", ((string) (slotId) )}));
			if (slotDefObj == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:49: characters 26-67)");
			}
			
			string slotType = null;
			if (haxe.root.Reflect.hasField(trainingGroundDef, "slotType"))
			{
				slotType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(trainingGroundDef, "slotType", 548525016, true));
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Field \"slotType\" is missing");
			}
			
			// The slot def's type must equal the building's slotType exactly; a mismatch throws
			// with both values in the message.
			if (! (string.Equals(((string) (haxe.lang.Runtime.toString(((object) (haxe.lang.Runtime.getField(slotDefObj, "type", 1292432058, true)) ))) ), slotType)))
			{
				throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Попытка поставить здание не в тот слот (", ((object) (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(slotDefObj, "type", 1292432058, true))) )), " != "), ((object) (slotType) )), ")"));
			}
			
			// slotId is written onto the item only after every check has passed.
			haxe.lang.Runtime.setField(item, "slotId", 1946687865, slotId);
		}
		
		return item;
	}
	
	
	public virtual   int getLevel(int exp)
	{
		return this.context.modules.player.getLevel(exp);
	}
	
	
	public virtual   string getTimeZone()
	{
		object tmp = this.context.storage._get(new global::haxe.root.Array<string>(new string[]{"self", ((string) ("tzOffset") )}));
		// A missing tzOffset counts as 0 before it is formatted.
		int timeZoneOffset = (tmp != null) ? haxe.lang.Runtime.toInt(((object) (tmp) )) : 0;
		return global::rambo.Utils.formatTimeZone(((int) (timeZoneOffset) ));
	}
	
	
	public virtual   int getResourceLimit(string resourceType)
	{
		return this.context.modules.player.getResourceLimit(resourceType);
	}
	
	
	public virtual   int getResourceRate(string resourceType)
	{
		return this.context.modules.player.getResourceRate(resourceType);
	}
	
	
	public virtual   object getSpeedUpCost(double remainTime, double duration)
	{
		// Wraps the module's exchange price for the remaining time in a DynamicObject created by
		// make under the key "real".
		return global::haxe.root._DynamicObject.DynamicObject_Impl_.make(((string) ("real") ), ((object) (this.context.modules.resourceExchange.exchangeTime(((double) (remainTime) ), ((double) (duration) ))) ));
	}
	
	
	public virtual   object getResourcesCost(object cost)
	{
		// Converts a resource cost through the exchange module and wraps it the same way, under
		// "real".
		return global::haxe.root._DynamicObject.DynamicObject_Impl_.make(((string) ("real") ), ((object) (this.context.modules.resourceExchange.getResourcesCost(cost)) ));
	}
	
	
	/// <summary>
	/// Returns the clan war recruit cost net of any refund, together with the unit count.
	/// </summary>
	public virtual   object calculateClanWarUnitRecruit(int attackId, int squadId, string unitId)
	{
		object recruitCalcResult = this.context.modules.clan.calculateClanWarUnitRecruit(((int) (attackId) ), ((int) (squadId) ), ((string) (unitId) ));
		object obj_cost = haxe.lang.Runtime.getField(recruitCalcResult, "cost", 1103412813, true);
		if (haxe.root.Reflect.hasField(recruitCalcResult, "refund"))
		{
			// The refund is subtracted from the cost only when the module result has a refund
			// field; otherwise cost passes through unchanged.
			obj_cost = global::rambo.ResourceTools.sub(((object) (obj_cost) ), ((object) (haxe.lang.Runtime.getField(recruitCalcResult, "refund", 2146215032, true)) ));
		}
		
		int obj_count = ((int) (haxe.lang.Runtime.getField_f(recruitCalcResult, "count", 1248019663, true)) );
		
		// Result object whose fields are cost and count.
		object obj = new haxe.lang.DynamicObject(new int[]{1103412813}, new object[]{obj_cost}, new int[]{1248019663}, new double[]{obj_count});
		return obj;
	}
	
	
	/// <summary>
	/// Prices recruiting a unit on the training ground whose item id is groundId. An id with no
	/// entry under map.items throws.
	/// </summary>
	public virtual   object calculateUnitRecruitCost(int groundId, string unitDefId, bool instant)
	{
		object obj = this.context.storage._get(new global::haxe.root.Array<string>(new string[]{"map", ((string) ("items") ), ((string) (global::haxe.root.Std.@string(((int) (groundId) ))) )}));
		if (obj == null)
		{
			throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:100: characters 21-68)");
		}
		
		object ground = CastTools.to_TrainingGround(((object) (obj) ));
		object recruitCalcResult = this.context.modules.units.calculateUnitRecruit(((object) (ground) ), ((string) (unitDefId) ), ((bool) (instant) ));
		// An instant recruit is priced by instantCost alone, wrapped under "real"; the recruit
		// type is ignored.
		if (instant)
		{
			return global::haxe.root._DynamicObject.DynamicObject_Impl_.make(((string) ("real") ), ((object) (((int) (haxe.lang.Runtime.getField_f(recruitCalcResult, "instantCost", 1552172494, true)) )) ));
		}
		else
		{
			global::rambo.modules._UnitsModule.RecruitType type = ((global::rambo.modules._UnitsModule.RecruitType) (haxe.lang.Runtime.getField(recruitCalcResult, "type", 1292432058, true)) );
			{
				global::rambo.modules._UnitsModule.RecruitType recruitType = type;
				// The module result's type is an enum value read by index.
				switch (((int) (recruitType.index) ))
				{
					// For index 2 the enum's first parameter is subtracted from cost through
					// ResourceTools.sub.
					case 2:
					{
						object @params = ((object) (recruitType.@params[0]) );
						return global::rambo.ResourceTools.sub(((object) (haxe.lang.Runtime.getField(recruitCalcResult, "cost", 1103412813, true)) ), ((object) (@params) ));
					}
					
					
					// Every other recruit type returns cost as the module computed it.
					default:
					{
						return haxe.lang.Runtime.getField(recruitCalcResult, "cost", 1103412813, true);
					}
					
				}
				
			}
			
		}
		
	}
	
	
	public virtual   int getAvailableContracts()
	{
		return this.context.modules.contracts.getAvailableContracts();
	}
	
	
	public virtual   bool isStorageFilledFor(string resType, int value)
	{
		// True when the remaining capacity cannot hold value in full. For example, 50 free and
		// value 80 gives true; 80 free and value 80 gives false.
		return this.context.modules.player.getRemainStorageCapacity(resType) < value;
	}
	
	
	public virtual   bool isPrimaryOwnedMap()
	{
		return this.context.modules.map.isPrimaryOwnedMap();
	}
	
	
	public virtual   bool isCellLocked(string cellId)
	{
		return this.context.modules.globalMap.isCellLocked(cellId);
	}
	
	
	public virtual   bool isCellBuyable(string cellId)
	{
		return this.context.modules.globalMap.isCellBuyable(cellId);
	}
	
	
	public virtual   int getMineLevel()
	{
		// A missing mineLevel reads as level 0.
		object obj = this.context.storage._get(new global::haxe.root.Array<string>(new string[]{"map", ((string) ("mineLevel") )}));
		if (obj != null)
		{
			return haxe.lang.Runtime.toInt(((object) (obj) ));
		}
		
		return 0;
	}
	
	
	public virtual   double calculateSkillPower(string skillId, int fusionCounter, int effectIndex)
	{
		return this.context.modules.heroes.calculateSkillPower(((string) (skillId) ), ((int) (fusionCounter) ), ((int) (effectIndex) ));
	}
	
	
	public virtual   object calculateHeroStats(string defId, int level, int fusionCounter)
	{
		// The hero def must exist; an unknown defId throws before the heroes module is called.
		object heroDef = this.context.defs._get(new global::haxe.root.Array<string>(new string[]{"heroes", ((string) (defId) )}));
		if (heroDef == null)
		{
			throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:145: characters 18-56)");
		}
		
		return this.context.modules.heroes.calculateHeroStats(((object) (heroDef) ), ((int) (level) ), ((int) (fusionCounter) ));
	}
	
	
	/// <summary>
	/// Applies the battle module's bonus to the stored battle reward of an open global-map cell.
	/// </summary>
	public virtual   object calculateCellRewardResourceWithBonus(string cellId)
	{
		// The cell must be among openCells and have a battleReward; otherwise the call throws.
		object obj = this.context.storage._get(new global::haxe.root.Array<string>(new string[]{"self", "globalMap", "openCells", ((string) (cellId) ), "battleReward"}));
		if (obj == null)
		{
			throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:150: characters 21-94)");
		}
		
		object battleReward = ((object) (obj) );
		global::rambo.modules.BattleModule battleModule = this.context.modules.battle;
		object rewardResource = null;
		// A battleReward without a resources field throws instead of returning an empty reward.
		if (haxe.root.Reflect.hasField(battleReward, "resources"))
		{
			rewardResource = haxe.lang.Runtime.getField(battleReward, "resources", 967890917, true);
		}
		else
		{
			throw haxe.lang.HaxeException.wrap("Field \"resources\" is missing");
		}
		
		return battleModule.calculateRewardResourceWithBonus(((object) (rewardResource) ));
	}
	
	
	/// <summary>
	/// Same bonus calculation, with the reward taken from a stored battle report whose numeric id
	/// is turned into the storage key.
	/// </summary>
	public virtual   object calculateBattleReportRewardResourceWithBonus(int battleReportId)
	{
		object obj = this.context.storage._get(new global::haxe.root.Array<string>(new string[]{"self", "battleReports", ((string) (global::haxe.root.Std.@string(((int) (battleReportId) ))) ), "battleReward"}));
		if (obj == null)
		{
			throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:155: characters 21-96)");
		}
		
		object battleReward = ((object) (obj) );
		global::rambo.modules.BattleModule battleModule = this.context.modules.battle;
		object rewardResource = null;
		if (haxe.root.Reflect.hasField(battleReward, "resources"))
		{
			rewardResource = haxe.lang.Runtime.getField(battleReward, "resources", 967890917, true);
		}
		else
		{
			throw haxe.lang.HaxeException.wrap("Field \"resources\" is missing");
		}
		
		return battleModule.calculateRewardResourceWithBonus(((object) (rewardResource) ));
	}
	
	
	public virtual   int getZonesTributeRate(int zonesCount)
	{
		object result = this.context.modules.globalMap.getZonesTributeRate(((int) (zonesCount) ));
		// Only the bucks field of the module's result is used; when it is absent the rate is 0.
		if (haxe.root.Reflect.hasField(result, "bucks"))
		{
			return haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(result, "bucks"));
		}
		
		return 0;
	}
	
	
	public virtual   int getResTributeRate(string type)
	{
		return this.context.modules.globalMap.getResTributeRate(((string) (type) ));
	}
	
	
	public virtual   object calculateHeroBoost(int heroId, object consumables, global::haxe.root.Array<int> heroes)
	{
		return this.context.modules.heroes.calculateHeroBoost(((int) (heroId) ), ((object) (consumables) ), ((global::haxe.root.Array<int>) (heroes) ));
	}
	
	
	public virtual   int calculateHeroSacrificeExp(int heroId)
	{
		return this.context.modules.heroes.calculateHeroSacrificeExp(((int) (heroId) ));
	}
	
	
	public virtual   double getFirstActiveBuffOfTypeTimeLeft(string buffType, double time)
	{
		return this.context.modules.buffs.getFirstActiveBuffOfTypeTimeLeft(((string) (buffType) ), ((double) (time) ));
	}
	
	
	public virtual   bool isBuffOfTypeActive(string buffType, double time)
	{
		// A buff counts as active only when its time left is strictly positive; 0 or a negative
		// value gives false.
		double result = this.context.modules.buffs.getFirstActiveBuffOfTypeTimeLeft(((string) (buffType) ), ((double) (time) ));
		if (result > 0)
		{
			return true;
		}
		
		return false;
	}
	
	
	public virtual   object getCurrentSale(double time)
	{
		return this.context.modules.sales.getCurrentSale(((double) (time) ));
	}
	
	
	public virtual   object getActiveGlobalOffer(double time)
	{
		return this.context.modules.offers.getActiveGlobalOffer(((double) (time) ));
	}
	
	
	public virtual   object getActiveLocalOffer(double time)
	{
		return this.context.modules.offers.getActiveLocalOffer(((double) (time) ));
	}
	
	
	/// <summary>
	/// Reports whether a free chest can be taken at the given time. Either the timed free chest is
	/// due, or some unique free chest not yet claimed has a dailySession requirement the player's
	/// current dailySession meets.
	/// </summary>
	public virtual   bool isFreeChestAvailable(double time)
	{
		// Reaching the timed chest's time is enough; the unique chests are checked only before
		// then.
		if (time >= this.context.modules.chests.getFreeChestTime())
		{
			return true;
		}
		
		object tmp = this.context.storage._get(new global::haxe.root.Array<string>(new string[]{"self", "dailySession"}));
		// A missing dailySession counts as 0 and a missing claimed list counts as empty, so with
		// no data only unique chests that require 0 sessions qualify.
		int dailySession = (tmp != null) ? haxe.lang.Runtime.toInt(((object) (tmp) )) : 0;
		object tmp1 = this.context.storage._get(new global::haxe.root.Array<string>(new string[]{"self", "freeChest", "unique", "claimed"}));
		global::haxe.root.Array<int> tmp2 = new global::haxe.root.Array<int>(new int[]{});
		global::haxe.root.Array<int> tmp3 = (global::haxe.root.Array<int>) ((tmp1 != null) ? tmp1 : tmp2 );
		object freeChestSettings = this.context.defs._get(new global::haxe.root.Array<string>(new string[]{"freeChestSettings"}));
		{
			int index = 0;
			global::haxe.root.Array<object> freeChestIds = global::haxe.root.Reflect.fields(haxe.lang.Runtime.getField(freeChestSettings, "unique", 1670550289, true));
			while (index < freeChestIds.length)
			{
				string freeChestId = ((string) (freeChestIds[index]) );
				index = index + 1;
				// Unique chest keys are strings in the defs but are stored as integers in the
				// claimed list, so each key is parsed before the lookup; claimed chests are
				// skipped.
				if (tmp3.indexOf(haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(freeChestId)), default(global::haxe.lang.Null<int>)) != -1)
				{
					continue;
				}
				
				// The first unclaimed chest whose requirement is at or below dailySession makes
				// the result true. For example, with dailySession 3, chest "1" claimed and chest
				// "2" requiring 5, no chest qualifies and the method returns false.
				if (haxe.lang.Runtime.compare(((object) (dailySession) ), ((object) (((int) (haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(haxe.lang.Runtime.getField(freeChestSettings, "unique", 1670550289, true), freeChestId), "dailySession", 1228020861, true)) )) )) >= 0)
				{
					return true;
				}
				
			}
			
		}
		
		return false;
	}
	
	
	public virtual   double getFreeChestTime()
	{
		return this.context.modules.chests.getFreeChestTime();
	}
	
	
	public virtual   string getFreeChestId()
	{
		return this.context.modules.chests.getFreeChestId();
	}
	
	
	public virtual   object getRegularChestReward(int id)
	{
		return this.context.modules.chests.getRewardDef(((int) (id) ));
	}
	
	
	/// <summary>
	/// Computes the next global update: the start of the current day, shifted by the player's
	/// tzOffset, plus one day plus the globalUpdateTimeOffset from commonVariables.
	/// </summary>
	public virtual   double getNextGlobalUpdateTime(double time)
	{
		global::rambo.modules.TimeZoneModule timeZoneModule = this.context.modules.timeZone;
		int dayOffsetSec = 0;
		// tzOffset is read through the time zone module's context and added directly to time, so
		// it must use the same unit as time; missing means 0.
		object obj = timeZoneModule.context.storage._get(new global::haxe.root.Array<string>(new string[]{"self", "tzOffset"}));
		if (obj != null)
		{
			dayOffsetSec = haxe.lang.Runtime.toInt(((object) (obj) ));
		}
		else
		{
			dayOffsetSec = 0;
		}
		
		// Rounds time down to a multiple of 86400000 in offset-shifted terms, then removes the
		// shift. For example, time 93,600,000 with no offset floors to 86,400,000 and gives
		// 172,800,000 plus the def offset; with an offset of 3,600,000, (97,200,000 minus its
		// remainder 10,800,000) minus 3,600,000 gives 82,800,000, then 169,200,000 plus the def
		// offset.
		return System.Math.Floor(((time + dayOffsetSec) - ((time + dayOffsetSec) % 86400000)) - dayOffsetSec + 0.5) + 86400000 + haxe.lang.Runtime.toDouble(((object) (timeZoneModule.context.defs._get(new global::haxe.root.Array<string>(new string[]{"commonVariables", "globalUpdateTimeOffset"}))) ));
	}
	
	
	public virtual   string getCellIdByMapId(string mapId)
	{
		// Returns null when no cell has the given map id, rather than throwing.
		object cell = this.context.modules.globalMap.getCellByMapId(((string) (mapId) ));
		if (cell != null)
		{
			return ((string) (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cell, "cellId", 75664925, true))) );
		}
		
		return default(string);
	}
	
	
	public virtual   string getCellIdByMaterialId(string materialId)
	{
		return this.context.modules.globalMap.getCellIdByMaterialId(((string) (materialId) ));
	}
	
	
	public virtual   int getRegisterRewardCount()
	{
		return this.context.modules.invites.getRegisterRewardCount();
	}
	
	
	public virtual   int getLevelRewardCount()
	{
		return this.context.modules.invites.getLevelRewardCount();
	}
	
	
	public virtual   object chooseAdvice()
	{
		return this.context.modules.advices.chooseAdvice();
	}
	
	
	public virtual   bool checkAdviceCondition(int adviceId, string data)
	{
		// adviceId is used as a position in the advices def array, not as a key.
		object adviceDef = ((global::haxe.root.Array<object>) (this.context.defs._get(new global::haxe.root.Array<string>(new string[]{"advices"}))) )[adviceId];
		// The advice counts as satisfied only when checkCondition returns the enum value at index
		// 0; every other index gives false.
		if (haxe.lang.Runtime.toInt(this.context.modules.advices.checkCondition(haxe.lang.Runtime.getField(adviceDef, "condition", 2083776923, true), ((string) (data) )).index) == 0)
		{
			return true;
		}
		
		return false;
	}
	
	
	public virtual   bool adviceConditionRequiresPrimaryMap(int adviceId)
	{
		object adviceDef = ((global::haxe.root.Array<object>) (this.context.defs._get(new global::haxe.root.Array<string>(new string[]{"advices"}))) )[adviceId];
		return this.context.modules.advices.conditionRequiresPrimaryMap(haxe.lang.Runtime.getField(adviceDef, "condition", 2083776923, true));
	}
	
	
	/// <summary>
	/// Returns an object with a boolean field and a level field. The boolean is true when the hero
	/// is already at the last heroBoostLevels entry, and level then carries the current level.
	/// </summary>
	public virtual   object getMaxHeroLevel(int heroId)
	{
		object obj = this.context.storage._get(new global::haxe.root.Array<string>(new string[]{"self", "heroes", ((string) (global::haxe.root.Std.@string(((int) (heroId) ))) )}));
		if (obj == null)
		{
			throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:260: characters 19-66)");
		}
		
		object hero = ((object) (obj) );
		global::haxe.root.Array<object> heroBoostLevels = ((global::haxe.root.Array<object>) (this.context.defs._get(new global::haxe.root.Array<string>(new string[]{"heroBoostLevels"}))) );
		// The top level is taken as heroBoostLevels.length - 1. For example, with 31 entries a
		// hero at level 30 returns true and 30.
		if (((int) (haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) ) == heroBoostLevels.length - 1)
		{
			int level = ((int) (haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) );
			
			return new haxe.lang.DynamicObject(new int[]{478177344}, new object[]{true}, new int[]{1919096196}, new double[]{level});
		}
		
		// Below the top, the cap comes from the hero's fusionCounter through the heroes module,
		// and the boolean is false.
		int fusionCounter = ((int) (haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) );
		int maxLevel = this.context.modules.heroes.getMaxHeroLevel(((int) (fusionCounter) ));
		return new haxe.lang.DynamicObject(new int[]{478177344}, new object[]{false}, new int[]{1919096196}, new double[]{maxLevel});
	}
	
	
	public virtual   int getWinRating(string cellId)
	{
		return this.context.modules.battle.getWinRating(((string) (cellId) ));
	}
	
	
	public virtual   bool isVideoOfferAvailable(string adConentId, double time)
	{
		return this.context.modules.videoOffers.isAvailable(((string) (adConentId) ), ((double) (time) ));
	}
	
	
	public virtual   double videoAdWaitTimeLeft(string adContentId, double time)
	{
		return this.context.modules.videoOffers.adWaitTimeLeft(((string) (adContentId) ), ((double) (time) ));
	}
	
	
	public virtual   string getLastCapturedCell(string cellType)
	{
		return this.context.modules.globalMap.getLastCapturedCell(((string) (cellType) ));
	}
	
	
	public virtual   string getFirstPlayerEnemyBaseCellId()
	{
		return this.context.modules.globalMap.getFirstPlayerEnemyBaseCellId();
	}
	
	
	public virtual   object getPrizePack(string name)
	{
		return this.context.modules.prizes.getPrizePack(((string) (name) ));
	}
	
	
	public virtual   global::haxe.root.Array getAllChestRewards(string chestId)
	{
		return this.context.modules.chests.getAllChestRewards(((string) (chestId) ));
	}
	
	
	public virtual   double getPerksValue(string type, string target)
	{
		return this.context.modules.perks.getPerksValue(((string) (type) ), ((string) (target) ));
	}
	
	
	public virtual   double getPerksValueFromSelf(string type, string target)
	{
		return this.context.modules.perks.getPerksValueFromSelf(((string) (type) ), ((string) (target) ));
	}
	
	
	public virtual   int getClanDonateLevel()
	{
		global::rambo.modules.PlayerModule playerModule = this.context.modules.player;
		object tmp = playerModule.context.storage._get(new global::haxe.root.Array<string>(new string[]{"self", "player", "clanDonateExp"}));
		// A missing clanDonateExp counts as 0 and is converted to a level by the player module.
		int clanDonateExp = (tmp != null) ? haxe.lang.Runtime.toInt(((object) (tmp) )) : 0;
		return playerModule.clanDonateExpToLevel(((int) (clanDonateExp) ));
	}
	
	
	public virtual   int clanDonateExpToLevel(int exp)
	{
		return this.context.modules.player.clanDonateExpToLevel(((int) (exp) ));
	}
	
	
	public virtual   object getClanDonateLevelDef()
	{
		global::rambo.modules.PlayerModule playerModule = this.context.modules.player;
		object tmp = playerModule.context.storage._get(new global::haxe.root.Array<string>(new string[]{"self", "player", "clanDonateExp"}));
		// Same exp lookup as getClanDonateLevel, but returns the level's def instead of its
		// number.
		int clanDonateExp = (tmp != null) ? haxe.lang.Runtime.toInt(((object) (tmp) )) : 0;
		return playerModule.clanDonateExpToLevelDef(((int) (clanDonateExp) ));
	}
	
	
	public virtual   object getClanDonateNextLevelDef()
	{
		return this.context.modules.player.getClanDonateNextLevelDef();
	}
	
	
	public virtual   int clanDonateResourcesToExp(object resources)
	{
		return this.context.modules.player.clanDonateResourcesToExp(((object) (resources) ));
	}
	
	
	public virtual   bool isClanPerkPackAvailable(string treeId, string packId)
	{
		// The third argument is always passed as null here.
		return this.context.modules.clanPerks.isPackAvailable(((string) (treeId) ), ((string) (packId) ), null);
	}
	
	
	public virtual   object getClanPerkGrade(string treeId, string packId, int gradeIndex)
	{
		return this.context.modules.clanPerks.getGrade(((string) (treeId) ), ((string) (packId) ), ((int) (gradeIndex) ));
	}
	
	
	public virtual   int getClanLevel(int exp)
	{
		return this.context.modules.clan.getLevel(((int) (exp) ));
	}
	
	
	public virtual   int getAttacksCountPerWar()
	{
		return this.context.modules.clan.getAttacksCountPerWar();
	}
	
	
	public virtual   int calcPointsForCarrierDamage(int initialHqHpPercent, int resultingHqHpPercent)
	{
		return this.context.modules.battle.calcPointsForCarrierDamage(((int) (initialHqHpPercent) ), ((int) (resultingHqHpPercent) ));
	}
	
	
	/// <summary>
	/// Shared by every query; only the constructor assigns it, and each storage, defs and module
	/// access goes through it.
	/// </summary>
	public global::rambo.Context context;
	
}


}
