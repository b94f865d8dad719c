/*
 * Wraps a rambo.Queries instance for C# callers. Every method forwards its arguments unchanged and
 * converts the result. Dictionaries going in become DynamicObjects through ToObject, and resource
 * objects coming back become dictionaries through ToResources. Object results are wrapped in def
 * or data classes, except that a null stays null. All methods are virtual, so a subclass can
 * replace any single query while keeping the rest.
 */
using haxe.lang;
using haxe.root;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using lanvetor.rambo.queries;
using System;
using System.Collections.Generic;
using Array = haxe.root.Array;

namespace lanvetor {
	/// <summary>
	/// The client's typed face of rambo.Queries: each method calls the query of the same name and
	/// turns the untyped Haxe result into the view or value the client reads. Resource sets cross
	/// as string to int dictionaries, and a null object result stays null.
	/// </summary>
	public class QueryAPI{
		/// <summary>
		/// Set only in the constructor, and no method checks it for null.
		/// </summary>
		protected global::rambo.Queries queries;
		
		public QueryAPI(global::rambo.Queries queries) {
			this.queries = queries;
		}
		
		virtual public int GetLevel(int exp) { return queries.getLevel(exp); }
		virtual public string GetTimeZone() { return queries.getTimeZone(); }
		virtual public int GetResourceRate(string resourceType) { return queries.getResourceRate(resourceType); }
		/// <summary>
		/// The cost depends on both the remaining time and the total duration, and comes back as a
		/// resource set converted by ToResources.
		/// </summary>
		virtual public Dictionary<string, int> GetSpeedUpCost(double remainTime, double duration) { return ToResources(queries.getSpeedUpCost(remainTime, duration)); }
		/// <summary>
		/// ToObject never returns null, so a null cost reaches the query as an empty object.
		/// </summary>
		virtual public Dictionary<string, int> GetResourcesCost(Dictionary<string, int> cost) { return ToResources(queries.getResourcesCost(ToObject(cost))); }
		/// <summary>
		/// ReturnType wrappers are constructed even if the query returns null, unlike the def
		/// wrappers below.
		/// </summary>
		virtual public ReturnType_calculateClanWarUnitRecruit CalculateClanWarUnitRecruit(int attackId, int squadId, string unitId) { return new ReturnType_calculateClanWarUnitRecruit(queries.calculateClanWarUnitRecruit(attackId, squadId, unitId)); }
		virtual public Dictionary<string, int> CalculateUnitRecruitCost(int groundId, string unitDefId, bool instant) { return ToResources(queries.calculateUnitRecruitCost(groundId, unitDefId, instant)); }
		virtual public bool IsStorageFilledFor(string resType, int value) { return queries.isStorageFilledFor(resType, value); }
		virtual public bool IsPrimaryOwnedMap() { return queries.isPrimaryOwnedMap(); }
		virtual public bool IsCellLocked(string cellId) { return queries.isCellLocked(cellId); }
		virtual public bool IsCellBuyable(string cellId) { return queries.isCellBuyable(cellId); }
		virtual public int GetMineLevel() { return queries.getMineLevel(); }
		virtual public double CalculateSkillPower(string skillId, int fusionCounter, int effectIndex) { return queries.calculateSkillPower(skillId, fusionCounter, effectIndex); }
		virtual public ReturnType_calculateHeroStats CalculateHeroStats(string defId, int level, int fusionCounter) { return new ReturnType_calculateHeroStats(queries.calculateHeroStats(defId, level, fusionCounter)); }
		virtual public Dictionary<string, int> CalculateCellRewardResourceWithBonus(string cellId) { return ToResources(queries.calculateCellRewardResourceWithBonus(cellId)); }
		virtual public Dictionary<string, int> CalculateBattleReportRewardResourceWithBonus(int battleReportId) { return ToResources(queries.calculateBattleReportRewardResourceWithBonus(battleReportId)); }
		virtual public int GetZonesTributeRate(int zonesCount) { return queries.getZonesTributeRate(zonesCount); }
		virtual public int GetResTributeRate(string type) { return queries.getResTributeRate(type); }
		/// <summary>
		/// The hero ids are wrapped in a Haxe Array&lt;int&gt;, while the consumables go through
		/// ToObject like any other resource set.
		/// </summary>
		virtual public ReturnType_calculateHeroBoost CalculateHeroBoost(int heroId, Dictionary<string, int> consumables, int[] heroes) { return new ReturnType_calculateHeroBoost(queries.calculateHeroBoost(heroId, ToObject(consumables), new Array<int>(heroes))); }
		virtual public int CalculateHeroSacrificeExp(int heroId) { return queries.calculateHeroSacrificeExp(heroId); }
		/// <summary>
		/// The caller passes the time, so these buff checks answer for any moment, not only the
		/// present.
		/// </summary>
		virtual public double GetFirstActiveBuffOfTypeTimeLeft(string buffType, double time) { return queries.getFirstActiveBuffOfTypeTimeLeft(buffType, time); }
		virtual public bool IsBuffOfTypeActive(string buffType, double time) { return queries.isBuffOfTypeActive(buffType, time); }
		virtual public SaleDef GetCurrentSale(double time) { object sale = queries.getCurrentSale(time); return sale == null ? null : new SaleDef(sale); }
		virtual public OfferData GetActiveGlobalOffer(double time) { object offer = queries.getActiveGlobalOffer(time); return offer == null ? null : new OfferData(offer); }
		/// <summary>
		/// Declared as OfferData but returns a LocalOfferData, which callers can downcast to.
		/// </summary>
		virtual public OfferData GetActiveLocalOffer(double time) { object offer = queries.getActiveLocalOffer(time); return offer == null ? null : new LocalOfferData(offer); }
		virtual public bool IsFreeChestAvailable(double time) { return queries.isFreeChestAvailable(time); }
		virtual public double GetFreeChestTime() { return queries.getFreeChestTime(); }
		virtual public string GetFreeChestId() { return queries.getFreeChestId(); }
		/// <summary>
		/// The reward is looked up by numeric id, and a missing one gives null.
		/// </summary>
		virtual public FreeChestsDef GetRegularChestReward(int id) { object reward = queries.getRegularChestReward(id); return reward == null ? null : new FreeChestsDef(reward); }
		virtual public double GetNextGlobalUpdateTime(double time) { return queries.getNextGlobalUpdateTime(time); }
		virtual public string GetCellIdByMapId(string mapId) { return queries.getCellIdByMapId(mapId); }
		virtual public string GetCellIdByMaterialId(string materialId) { return queries.getCellIdByMaterialId(materialId); }
		virtual public int GetRegisterRewardCount() { return queries.getRegisterRewardCount(); }
		virtual public int GetLevelRewardCount() { return queries.getLevelRewardCount(); }
		virtual public ReturnType_getMaxHeroLevel GetMaxHeroLevel(int heroId) { return new ReturnType_getMaxHeroLevel(queries.getMaxHeroLevel(heroId)); }
		virtual public int GetWinRating(string cellId) { return queries.getWinRating(cellId); }
		virtual public bool IsVideoOfferAvailable(string adContentId, double time) { return queries.isVideoOfferAvailable(adContentId, time); }
		virtual public double VideoAdWaitTimeLeft(string adContentId, double time) { return queries.videoAdWaitTimeLeft(adContentId, time); }
		virtual public string GetLastCapturedCell(string cellType) { return queries.getLastCapturedCell(cellType); }
		virtual public string GetFirstPlayerEnemyBaseCellId() { return queries.getFirstPlayerEnemyBaseCellId(); }
		virtual public PrizePackDef GetPrizePack(string name) { object pack = queries.getPrizePack(name); return pack == null ? null : new PrizePackDef(pack); }
		/// <summary>
		/// The query returns a double, and the cast to float can lose precision.
		/// </summary>
		virtual public float GetPerksValue(string type, string target) { return (float)queries.getPerksValue(type, target); }
		virtual public float GetPerksValueFromSelf(string type, string target) { return (float)queries.getPerksValueFromSelf(type, target); }
		virtual public int GetClanDonateLevel() { return queries.getClanDonateLevel(); }
		virtual public int ClanDonateExpToLevel(int exp) { return queries.clanDonateExpToLevel(exp); }
		virtual public ClanDonateLevelDef GetClanDonateLevelDef() { object def = queries.getClanDonateLevelDef(); return def == null ? null : new ClanDonateLevelDef(def); }
		virtual public ClanDonateLevelDef GetClanDonateNextLevelDef() { object def = queries.getClanDonateNextLevelDef(); return def == null ? null : new ClanDonateLevelDef(def); }
		virtual public int ClanDonateResourcesToExp(Dictionary<string, int> resources) { return queries.clanDonateResourcesToExp(ToObject(resources)); }
		virtual public bool IsClanPerkPackAvailable(string treeId, string packId) { return queries.isClanPerkPackAvailable(treeId, packId); }
		virtual public ClanPerkGradeDef GetClanPerkGrade(string treeId, string packId, int gradeIndex) { object grade = queries.getClanPerkGrade(treeId, packId, gradeIndex); return grade == null ? null : new ClanPerkGradeDef(grade); }
		virtual public int GetClanLevel(int exp) { return queries.getClanLevel(exp); }
		virtual public int GetAttacksCountPerWar() { return queries.getAttacksCountPerWar(); }
		virtual public int CalcPointsForCarrierDamage(int initialHqHpPercent, int resultingHqHpPercent) { return queries.calcPointsForCarrierDamage(initialHqHpPercent, resultingHqHpPercent); }
		/// <summary>
		/// Only the adviceId field of the chosen advice is returned, as an int; no advice gives
		/// null.
		/// </summary>
		virtual public int? ChooseAdvice() { object advice = queries.chooseAdvice(); return advice == null ? (int?)null : Runtime.toInt(Reflect.field(advice, "adviceId")); }
		/// <summary>
		/// The one-argument form gives the points still to win on a carrier: from its present health
		/// down to none.
		/// </summary>
		virtual public int CalcPointsForCarrierDamage(int initialHqHpPercent) { return CalcPointsForCarrierDamage(initialHqHpPercent, 0); }
		
		/// <summary>
		/// Copies a Haxe resource object field by field; counts arrive as numbers and are truncated
		/// to int.
		/// </summary>
		protected static Dictionary<string, int> ToResources(object value) {
			// A null result stays null instead of becoming an empty dictionary.
			if (value == null) {
				return null;
			}
			
			Dictionary<string, int> resources = new Dictionary<string, int>();
			// Each of the object's own fields becomes one dictionary key.
			Array fields = Reflect.fields(value);
			for (int i = 0; i < fields.length; i++) {
				string field = Runtime.toString(fields.__get(i));
				resources[field] = Runtime.toInt(Reflect.field(value, field));
			}
			return resources;
		}
		
		protected static object ToObject(Dictionary<string, int> resources) {
			// Starts as an empty DynamicObject built from empty field arrays.
			object value = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			// A null dictionary gives that empty object, never null.
			if (resources != null) {
				foreach (KeyValuePair<string, int> resource in resources) {
					// Each entry becomes one field holding its int value, and the dictionary's
					// keys are unique, so no field is set twice.
					Reflect.setField(value, resource.Key, resource.Value);
				}
			}
			return value;
		}
	}
}
