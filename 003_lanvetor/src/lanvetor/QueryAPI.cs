using haxe.root;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using lanvetor.rambo.queries;
using System;
using System.Collections.Generic;
using Array = haxe.root.Array;

namespace lanvetor {
	/// <summary>
	/// The client's typed face of rambo.Queries: each method hands its arguments on, resource sets
	/// go as plain objects and come back as dictionaries, and definitions and results come back in
	/// their views. A null from the logic stays null.
	/// </summary>
	public class QueryAPI{
		protected global::rambo.Queries queries;
		
		public QueryAPI(global::rambo.Queries queries) {
			this.queries = queries;
		}
		
		/// <summary>
		/// A resource set as the logic keeps it: one field per resource.
		/// </summary>
		protected static object ToResources(Dictionary<string, int> resources) { object fields = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]); foreach(var entry in resources) { Reflect.setField(fields, entry.Key, entry.Value); } return fields; }
		
		protected static Dictionary<string, int> FromResources(object resources) { if (resources == null) return null; var result = new Dictionary<string, int>(); var names = Reflect.fields(resources); for (var i = 0; i < names.length; i++) { var name = (string)names.__get(i); result[name] = haxe.lang.Runtime.toInt(Reflect.field(resources, name)); } return result; }
		
		virtual public int GetLevel(int exp) { return queries.getLevel(exp); }
		virtual public string GetTimeZone() { return queries.getTimeZone(); }
		virtual public int GetResourceRate(string resourceType) { return queries.getResourceRate(resourceType); }
		virtual public Dictionary<string, int> GetSpeedUpCost(double remainTime, double duration) { return FromResources(queries.getSpeedUpCost(remainTime, duration)); }
		virtual public Dictionary<string, int> GetResourcesCost(Dictionary<string, int> cost) { return FromResources(queries.getResourcesCost(ToResources(cost))); }
		virtual public ReturnType_calculateClanWarUnitRecruit CalculateClanWarUnitRecruit(int attackId, int squadId, string unitId) { return new ReturnType_calculateClanWarUnitRecruit(queries.calculateClanWarUnitRecruit(attackId, squadId, unitId)); }
		virtual public Dictionary<string, int> CalculateUnitRecruitCost(int groundId, string unitDefId, bool instant) { return FromResources(queries.calculateUnitRecruitCost(groundId, unitDefId, instant)); }
		virtual public bool IsStorageFilledFor(string resType, int value) { return queries.isStorageFilledFor(resType, value); }
		virtual public bool IsPrimaryOwnedMap() { return queries.isPrimaryOwnedMap(); }
		virtual public bool IsCellLocked(string cellId) { return queries.isCellLocked(cellId); }
		virtual public bool IsCellBuyable(string cellId) { return queries.isCellBuyable(cellId); }
		virtual public int GetMineLevel() { return queries.getMineLevel(); }
		virtual public double CalculateSkillPower(string skillId, int fusionCounter, int effectIndex) { return queries.calculateSkillPower(skillId, fusionCounter, effectIndex); }
		virtual public ReturnType_calculateHeroStats CalculateHeroStats(string defId, int level, int fusionCounter) { return new ReturnType_calculateHeroStats(queries.calculateHeroStats(defId, level, fusionCounter)); }
		virtual public Dictionary<string, int> CalculateCellRewardResourceWithBonus(string cellId) { return FromResources(queries.calculateCellRewardResourceWithBonus(cellId)); }
		virtual public Dictionary<string, int> CalculateBattleReportRewardResourceWithBonus(int battleReportId) { return FromResources(queries.calculateBattleReportRewardResourceWithBonus(battleReportId)); }
		virtual public int GetZonesTributeRate(int zonesCount) { return queries.getZonesTributeRate(zonesCount); }
		virtual public int GetResTributeRate(string type) { return queries.getResTributeRate(type); }
		virtual public ReturnType_calculateHeroBoost CalculateHeroBoost(int heroId, Dictionary<string, int> consumables, int[] heroes) { return new ReturnType_calculateHeroBoost(queries.calculateHeroBoost(heroId, ToResources(consumables), new Array<int>(heroes))); }
		virtual public int CalculateHeroSacrificeExp(int heroId) { return queries.calculateHeroSacrificeExp(heroId); }
		virtual public double GetFirstActiveBuffOfTypeTimeLeft(string buffType, double time) { return queries.getFirstActiveBuffOfTypeTimeLeft(buffType, time); }
		virtual public bool IsBuffOfTypeActive(string buffType, double time) { return queries.isBuffOfTypeActive(buffType, time); }
		virtual public SaleDef GetCurrentSale(double time) { var sale = queries.getCurrentSale(time); return sale == null ? null : new SaleDef(sale); }
		virtual public OfferData GetActiveGlobalOffer(double time) { var offer = queries.getActiveGlobalOffer(time); return offer == null ? null : new OfferData(offer); }
		virtual public OfferData GetActiveLocalOffer(double time) { var offer = queries.getActiveLocalOffer(time); return offer == null ? null : new OfferData(offer); }
		virtual public bool IsFreeChestAvailable(double time) { return queries.isFreeChestAvailable(time); }
		virtual public double GetFreeChestTime() { return queries.getFreeChestTime(); }
		virtual public string GetFreeChestId() { return queries.getFreeChestId(); }
		virtual public FreeChestsDef GetRegularChestReward(int id) { var reward = queries.getRegularChestReward(id); return reward == null ? null : new FreeChestsDef(reward); }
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
		virtual public PrizePackDef GetPrizePack(string name) { var pack = queries.getPrizePack(name); return pack == null ? null : new PrizePackDef(pack); }
		virtual public double GetPerksValue(string type, string target) { return queries.getPerksValue(type, target); }
		virtual public double GetPerksValueFromSelf(string type, string target) { return queries.getPerksValueFromSelf(type, target); }
		virtual public int GetClanDonateLevel() { return queries.getClanDonateLevel(); }
		virtual public int ClanDonateExpToLevel(int exp) { return queries.clanDonateExpToLevel(exp); }
		virtual public ClanDonateLevelDef GetClanDonateLevelDef() { var def = queries.getClanDonateLevelDef(); return def == null ? null : new ClanDonateLevelDef(def); }
		virtual public ClanDonateLevelDef GetClanDonateNextLevelDef() { var def = queries.getClanDonateNextLevelDef(); return def == null ? null : new ClanDonateLevelDef(def); }
		virtual public int ClanDonateResourcesToExp(Dictionary<string, int> resources) { return queries.clanDonateResourcesToExp(ToResources(resources)); }
		virtual public bool IsClanPerkPackAvailable(string treeId, string packId) { return queries.isClanPerkPackAvailable(treeId, packId); }
		virtual public ClanPerkGradeDef GetClanPerkGrade(string treeId, string packId, int gradeIndex) { var grade = queries.getClanPerkGrade(treeId, packId, gradeIndex); return grade == null ? null : new ClanPerkGradeDef(grade); }
		virtual public int GetClanLevel(int exp) { return queries.getClanLevel(exp); }
		virtual public int GetAttacksCountPerWar() { return queries.getAttacksCountPerWar(); }
		/// <summary>
		/// The clan war points for a carrier brought down from full health to the given percent.
		/// </summary>
		virtual public int CalcPointsForCarrierDamage(int resultingHqHpPercent) { return queries.calcPointsForCarrierDamage(100, resultingHqHpPercent); }
	}
}
