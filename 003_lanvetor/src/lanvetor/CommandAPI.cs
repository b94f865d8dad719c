/*
 * Each method forwards one game command through a single delegate, which receives a command-name
 * string and a haxe Array holding the method's arguments in parameter order. Most methods discard
 * whatever the delegate returns. A few wrap that object in a result type, or cast it to an Array
 * and convert each element into a typed result. C# arrays and dictionaries are converted first
 * into a haxe Array or a DynamicObject. The class keeps no state besides the delegate and does not
 * enforce any call order. Because every method is virtual, a subclass can override individual
 * commands.
 */
using haxe.root;
using lanvetor.rambo.gameData;
using lanvetor.rambo.modules.battleModule;
using lanvetor.rambo.modules.heroesModule;
using lanvetor.rambo.modules.tournamentModule;
using System;
using System.Collections.Generic;
using Array = haxe.root.Array;

namespace lanvetor {
	public class CommandAPI{
		/// <summary>
		/// Set only in the constructor and not reassigned here. Its first parameter is the command
		/// name and its second the argument Array. Its return value is ignored by most callers, and
		/// is cast or wrapped by the methods that return results.
		/// </summary>
		protected Func<string, Array, object> executor;
		
		/// <summary>
		/// The delegate is stored without a null check. A null executor therefore surfaces only
		/// later, as a NullReferenceException on the first command call.
		/// </summary>
		public CommandAPI(Func<string, Array, object> executor) {
			this.executor = executor;
		}
		
		/// <summary>
		/// Arguments are boxed into the Array by position, so the executor must read them in the
		/// same order. For example, SessionStart(180) sends "sessionStart" with the one-element
		/// Array [180].
		/// </summary>
		virtual public void SessionStart(int tzOffset) { executor("sessionStart", new Array(new object[]{tzOffset})); }
		virtual public void SetRegion(String region) { executor("setRegion", new Array(new object[]{region})); }
		/// <summary>
		/// Commands without parameters still pass a new, empty Array rather than null, so the
		/// executor always receives an argument list.
		/// </summary>
		virtual public void ApplyMineCapture() { executor("applyMineCapture", new Array(new object[]{})); }
		/// <summary>
		/// The two values go in as [name, isTemp]; swapping them here would hand a bool where the
		/// executor expects the string.
		/// </summary>
		virtual public void SetPlayerName(String name, bool isTemp) { executor("setPlayerName", new Array(new object[]{name, isTemp})); }
		virtual public void SetTrackingId(String id, String source) { executor("setTrackingId", new Array(new object[]{id, source})); }
		virtual public void SkipTutorStage() { executor("skipTutorStage", new Array(new object[]{})); }
		
		virtual public void ClearMapItemDamage(int itemId) { executor("clearMapItemDamage", new Array(new object[]{itemId})); }
		/// <summary>
		/// Coordinates follow the definition id, and the currency flag comes last. For example,
		/// BuyMapItem("a", 3, 5, false) sends ["a", 3, 5, false].
		/// </summary>
		virtual public void BuyMapItem(String defId, int x, int y, bool spendReal) { executor("buyMapItem", new Array(new object[]{defId, x, y, spendReal})); }
		virtual public void BuyMapItemInSlot(String defId, String slotId, bool spendReal) { executor("buyMapItemInSlot", new Array(new object[]{defId, slotId, spendReal})); }
		virtual public void FinishMapItemBuilding(int itemId) { executor("finishMapItemBuilding", new Array(new object[]{itemId})); }
		virtual public void AbortMapItemBuilding(int itemId) { executor("abortMapItemBuilding", new Array(new object[]{itemId})); }
		virtual public void SpeedUpMapItemBuilding(int itemId) { executor("speedUpMapItemBuilding", new Array(new object[]{itemId})); }
		virtual public void SellMapItem(int itemId) { executor("sellMapItem", new Array(new object[]{itemId})); }
		virtual public void MoveMapItem(int itemId, int x, int y) { executor("moveMapItem", new Array(new object[]{itemId, x, y})); }
		/// <summary>
		/// The six values stay grouped per item: first item id with its x and y, then the second
		/// item id with its x and y. The result is a six-element Array such as [7, 1, 2, 9, 4, 4].
		/// </summary>
		virtual public void SwapMapItems(int itemId1, int x1, int y1, int itemId2, int x2, int y2) { executor("swapMapItems", new Array(new object[]{itemId1, x1, y1, itemId2, x2, y2})); }
		virtual public void CollectResource(int itemId) { executor("collectResource", new Array(new object[]{itemId})); }
		/// <summary>
		/// The two flags keep their parameter order [itemId, instantly, spendReal]. The same layout
		/// is used by the unit, action and mine upgrade starters below.
		/// </summary>
		virtual public void StartMapItemUpgrade(int itemId, bool instantly, bool spendReal) { executor("startMapItemUpgrade", new Array(new object[]{itemId, instantly, spendReal})); }
		virtual public void FinishMapItemUpgrade(int itemId) { executor("finishMapItemUpgrade", new Array(new object[]{itemId})); }
		virtual public void AbortMapItemUpgrade(int itemId) { executor("abortMapItemUpgrade", new Array(new object[]{itemId})); }
		virtual public void SpeedUpMapItemUpgrade(int itemId) { executor("speedUpMapItemUpgrade", new Array(new object[]{itemId})); }
		virtual public void StoreServices() { executor("storeServices", new Array(new object[]{})); }
		virtual public void UseServiceResult(String serviceId) { executor("useServiceResult", new Array(new object[]{serviceId})); }
		virtual public void ChangeEnemy(String cellId) { executor("changeEnemy", new Array(new object[]{cellId})); }
		/// <summary>
		/// The squad id comes first, then the unit id and both flags, in the order [groundId,
		/// unitId, spendReal, instant]. Note that the flag order differs from the upgrade starters,
		/// which place instantly before spendReal.
		/// </summary>
		virtual public void RecruitUnits(int groundId, String unitId, bool spendReal, bool instant) { executor("recruitUnits", new Array(new object[]{groundId, unitId, spendReal, instant})); }
		virtual public void RecruitUnitsToAllSquads(bool spendReal, bool instant) { executor("recruitUnitsToAllSquads", new Array(new object[]{spendReal, instant})); }
		virtual public void StartUnitUpgrade(String unitDefId, bool instantly, bool spendReal) { executor("startUnitUpgrade", new Array(new object[]{unitDefId, instantly, spendReal})); }
		virtual public void FinishUnitUpgrade(String unitDefId) { executor("finishUnitUpgrade", new Array(new object[]{unitDefId})); }
		virtual public void SpeedUpUnitUpgrade(String unitDefId) { executor("speedUpUnitUpgrade", new Array(new object[]{unitDefId})); }
		virtual public void AbortUnitUpgrade(String unitDefId) { executor("abortUnitUpgrade", new Array(new object[]{unitDefId})); }
		virtual public void StartActionUpgrade(String actionDefId, bool instantly, bool spendReal) { executor("startActionUpgrade", new Array(new object[]{actionDefId, instantly, spendReal})); }
		virtual public void FinishActionUpgrade(String actionDefId) { executor("finishActionUpgrade", new Array(new object[]{actionDefId})); }
		virtual public void SpeedUpActionUpgrade(String actionDefId) { executor("speedUpActionUpgrade", new Array(new object[]{actionDefId})); }
		virtual public void AbortActionUpgrade(String actionDefId) { executor("abortActionUpgrade", new Array(new object[]{actionDefId})); }
		virtual public void StartMineUpgrade(String mineDefId, bool instantly, bool spendReal) { executor("startMineUpgrade", new Array(new object[]{mineDefId, instantly, spendReal})); }
		virtual public void FinishMineUpgrade(String mineDefId) { executor("finishMineUpgrade", new Array(new object[]{mineDefId})); }
		virtual public void SpeedUpMineUpgrade(String mineDefId) { executor("speedUpMineUpgrade", new Array(new object[]{mineDefId})); }
		virtual public void AbortMineUpgrade(String mineDefId) { executor("abortMineUpgrade", new Array(new object[]{mineDefId})); }
		virtual public void UpdateUnits(int groundId) { executor("updateUnits", new Array(new object[]{groundId})); }
		virtual public void BattleRetreat() { executor("battleRetreat", new Array(new object[]{})); }
		virtual public void UpdateAllSquads() { executor("updateAllSquads", new Array(new object[]{})); }
		virtual public void SpeedUpTraining(int groundId) { executor("speedUpTraining", new Array(new object[]{groundId})); }
		virtual public void AbortTraining(int groundId) { executor("abortTraining", new Array(new object[]{groundId})); }
		virtual public void StartCellBattle(String cellId, bool spendReal) { executor("startCellBattle", new Array(new object[]{cellId, spendReal})); }
		virtual public void StartBattleReportBattle(int battleReportId, bool spendReal) { executor("startBattleReportBattle", new Array(new object[]{battleReportId, spendReal})); }
		/// <summary>
		/// The actions are copied element by element into a new Array of the same length. That
		/// Array is then nested as the first argument, so the executor receives two entries,
		/// [actionList, duration], not a flattened list. A null actions array throws before any
		/// command is sent, and an empty one sends an empty list. The delegate's return value is
		/// passed unchanged to the EndBattleResult constructor.
		/// </summary>
		virtual public EndBattleResult BattleEnd(Object[] actions, int duration) { var actionList = new Array(new object[actions.Length]); for(var i = 0; i < actions.Length; i++) { actionList.__set(i, actions[i]); } return new EndBattleResult(executor("battleEnd", new Array(new object[]{actionList, duration}))); }
		virtual public void OpenGlobalMapCell(String cellId, bool spendReal) { executor("openGlobalMapCell", new Array(new object[]{cellId, spendReal})); }
		virtual public void UpdateMineLevel(String cellId) { executor("updateMineLevel", new Array(new object[]{cellId})); }
		virtual public void UpdateCellLevel(String cellId) { executor("updateCellLevel", new Array(new object[]{cellId})); }
		virtual public void SetCellBattleReward(String cellId) { executor("setCellBattleReward", new Array(new object[]{cellId})); }
		virtual public void SetBattleReportBattleReward(int battleReportId) { executor("setBattleReportBattleReward", new Array(new object[]{battleReportId})); }
		
		/// <summary>
		/// The hero id is followed by its target position, giving [heroId, x, y].
		/// </summary>
		virtual public void PlaceHero(int heroId, int x, int y) { executor("placeHero", new Array(new object[]{heroId, x, y})); }
		/// <summary>
		/// This command string starts with a capital letter, unlike most others, as does the one
		/// below. It is sent exactly as written, so the executor must match this spelling.
		/// </summary>
		virtual public void AddTutorialBattleCoins() { executor("AddTutorialBattleCoins", new Array(new object[]{})); }
		virtual public void AddTutorialOpenCellCoins() { executor("AddTutorialOpenCellCoins", new Array(new object[]{})); }
		virtual public void AddHeroToTrainingGround(int squadId, int heroId) { executor("addHeroToTrainingGround", new Array(new object[]{squadId, heroId})); }
		virtual public void MoveHeroToStorage(int heroId) { executor("moveHeroToStorage", new Array(new object[]{heroId})); }
		virtual public void SpeedUpHeroDeath(int heroId) { executor("speedUpHeroDeath", new Array(new object[]{heroId})); }
		virtual public void TickHeroDeath(int heroId) { executor("tickHeroDeath", new Array(new object[]{heroId})); }
		
		virtual public void BuyChest(String defId) { executor("buyChest", new Array(new object[]{defId})); }
		virtual public void BuyChestPack(String defId) { executor("buyChestPack", new Array(new object[]{defId})); }
		/// <summary>
		/// The delegate's return value is cast to a haxe Array. Any other runtime type throws
		/// InvalidCastException, and a null result throws on reading length. The loop fills the
		/// typed array from the last index down, but each result keeps its position: with three
		/// results, entries 2, 1 and 0 are set in that order. An empty Array yields an empty C#
		/// array.
		/// </summary>
		virtual public OpenChestResult[] OpenChest(String defId) { var results = (Array)executor("openChest", new Array(new object[]{defId})); var count = results.length; var chestResults = new OpenChestResult[count]; for(int i = count - 1; i >= 0; --i) { chestResults[i] = new OpenChestResult(results.__get(i)); } return chestResults; }
		virtual public void ClaimFreeChest() { executor("claimFreeChest", new Array(new object[]{})); }
		virtual public void ClaimUniqueFreeChest(int id) { executor("claimUniqueFreeChest", new Array(new object[]{id})); }
		virtual public void ClearObstacle(int itemId, bool spendReal) { executor("clearObstacle", new Array(new object[]{itemId, spendReal})); }
		virtual public void CollectTribute(String resType) { executor("collectTribute", new Array(new object[]{resType})); }
		virtual public void CollectClanWarReward() { executor("collectClanWarReward", new Array(new object[]{})); }
		
		virtual public void FuseHero(int heroId, bool spendReal) { executor("fuseHero", new Array(new object[]{heroId, spendReal})); }
		/// <summary>
		/// An empty DynamicObject is created, and each dictionary entry becomes one field on it via
		/// Reflect.setField. For example, an entry "k" → 2 produces a field k with value 2, and an
		/// empty dictionary sends an object with no fields. The hero ids are boxed into a new Array
		/// of matching length. The four arguments are sent in the order [heroId, consumableFields,
		/// heroList, spendReal]. A null dictionary or null heroes array throws before the call.
		/// </summary>
		virtual public BoostResult BoostHero(int heroId, Dictionary<string, int> consumables, int[] heroes, bool spendReal) { object consumableFields = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]); foreach(var entry in consumables) { Reflect.setField(consumableFields, entry.Key, entry.Value); } var heroList = new Array(new object[heroes.Length]); for(var i = 0; i < heroes.Length; i++) { heroList.__set(i, heroes[i]); } return new BoostResult(executor("boostHero", new Array(new object[]{heroId, consumableFields, heroList, spendReal}))); }
		virtual public void SellBoostConsumables(String boostConsumableId, int value) { executor("sellBoostConsumables", new Array(new object[]{boostConsumableId, value})); }
		
		virtual public void ActivateBuff(String buffId, bool free) { executor("activateBuff", new Array(new object[]{buffId, free})); }
		virtual public void DeactivateBuff(String buffId) { executor("deactivateBuff", new Array(new object[]{buffId})); }
		
		virtual public void TryStartTutorialShieldOff() { executor("tryStartTutorialShieldOff", new Array(new object[]{})); }
		
		/// <summary>
		/// The string array is copied into a haxe Array of the same length, which becomes the only
		/// argument. The next method does the same under a different command name.
		/// </summary>
		virtual public void MarkReportsAsViewed(String[] types) { var typeList = new Array(new object[types.Length]); for(var i = 0; i < types.Length; i++) { typeList.__set(i, types[i]); } executor("markReportsAsViewed", new Array(new object[]{typeList})); }
		virtual public void RemoveBattleReports(String[] types) { var typeList = new Array(new object[types.Length]); for(var i = 0; i < types.Length; i++) { typeList.__set(i, types[i]); } executor("removeBattleReports", new Array(new object[]{typeList})); }
		
		virtual public void SpawnEnemy() { executor("spawnEnemy", new Array(new object[]{})); }
		
		virtual public void UpdateMissions() { executor("updateMissions", new Array(new object[]{})); }
		virtual public void StartMissionStageQuest(String missionType, String reputation) { executor("startMissionStageQuest", new Array(new object[]{missionType, reputation})); }
		virtual public void MarkMissionAsSeen() { executor("markMissionAsSeen", new Array(new object[]{})); }
		virtual public void FinishMissionByTime(String missionType) { executor("finishMissionByTime", new Array(new object[]{missionType})); }
		/// <summary>
		/// The delegate's result is wrapped in CollectQuestRewardResult without any inspection
		/// here. The following method wraps its result the same way, but adds forceCollect as a
		/// second argument.
		/// </summary>
		virtual public CollectQuestRewardResult RemoveFinishedMission(String missionType) { return new CollectQuestRewardResult(executor("removeFinishedMission", new Array(new object[]{missionType}))); }
		virtual public CollectQuestRewardResult CollectMissionQuestReward(String missionType, bool forceCollect) { return new CollectQuestRewardResult(executor("collectMissionQuestReward", new Array(new object[]{missionType, forceCollect}))); }
		
		virtual public void CollectHeroTombs() { executor("collectHeroTombs", new Array(new object[]{})); }
		virtual public void CollectAchievementReward(String achievementId) { executor("collectAchievementReward", new Array(new object[]{achievementId})); }
		
		/// <summary>
		/// The request id is sent first, followed by the user ids copied into a nested Array. The
		/// executor therefore gets two arguments however many users are listed.
		/// </summary>
		virtual public void InviteFbFriends(String requestId, String[] userIds) { var userIdList = new Array(new object[userIds.Length]); for(var i = 0; i < userIds.Length; i++) { userIdList.__set(i, userIds[i]); } executor("inviteFbFriends", new Array(new object[]{requestId, userIdList})); }
		virtual public void ClaimRegisterReward(int rewardIdx) { executor("claimRegisterReward", new Array(new object[]{rewardIdx})); }
		virtual public void ClaimLevelReward(String userId) { executor("claimLevelReward", new Array(new object[]{userId})); }
		virtual public void DeleteInboxMessage(String id) { executor("deleteInboxMessage", new Array(new object[]{id})); }
		virtual public void MarkInboxMessageAsViewed(String id) { executor("markInboxMessageAsViewed", new Array(new object[]{id})); }
		/// <summary>
		/// This follows the same conversion as OpenChest: the returned value is cast to an Array,
		/// read from the last index down, and each element is wrapped in OpenChestResultInfo at its
		/// original index. An empty result gives an empty array.
		/// </summary>
		virtual public OpenChestResultInfo[] ClaimInboxMessageRewards(String id) { var results = (Array)executor("claimInboxMessageRewards", new Array(new object[]{id})); var count = results.length; var rewardInfos = new OpenChestResultInfo[count]; for(int i = count - 1; i >= 0; --i) { rewardInfos[i] = new OpenChestResultInfo(results.__get(i)); } return rewardInfos; }
		
		virtual public void ClearCurrentAdviceId() { executor("clearCurrentAdviceId", new Array(new object[]{})); }
		/// <summary>
		/// The advice id and its data string are sent together as [adviceId, data]. The clearing
		/// command above takes no arguments.
		/// </summary>
		virtual public void SetCurrentAdviceId(int adviceId, String data) { executor("setCurrentAdviceId", new Array(new object[]{adviceId, data})); }
		
		virtual public void SetMellanoId(String id) { executor("setMellanoId", new Array(new object[]{id})); }
		virtual public void ClearLastPackBought(String productValueId) { executor("clearLastPackBought", new Array(new object[]{productValueId})); }
		
		virtual public void ApplyFacebookReward(bool applyReward) { executor("applyFacebookReward", new Array(new object[]{applyReward})); }
		
		virtual public void StartWatchVideo(String adContentOption) { executor("startWatchVideo", new Array(new object[]{adContentOption})); }
		/// <summary>
		/// Uses the same dictionary-to-DynamicObject conversion as BoostHero, sending one field per
		/// entry. Unlike BoostHero, the delegate's return value is discarded.
		/// </summary>
		virtual public void ReceiveAdReward(String adContentOption, Dictionary<string, int> args) { object argFields = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]); foreach(var entry in args) { Reflect.setField(argFields, entry.Key, entry.Value); } executor("receiveAdReward", new Array(new object[]{adContentOption, argFields})); }
		virtual public void ReceiveVideoOfferReward(String adContentId) { executor("receiveVideoOfferReward", new Array(new object[]{adContentId})); }
		
		virtual public void TickTournamentEnd() { executor("tickTournamentEnd", new Array(new object[]{})); }
		/// <summary>
		/// No arguments are sent. The whole return value is handed to
		/// TournamentRewardReceiveResult.
		/// </summary>
		virtual public TournamentRewardReceiveResult ReceiveTournamentReward() { return new TournamentRewardReceiveResult(executor("receiveTournamentReward", new Array(new object[]{}))); }
		
		virtual public void PreprocessPrizePack(String name) { executor("preprocessPrizePack", new Array(new object[]{name})); }
		
		virtual public void UpdateContracts() { executor("updateContracts", new Array(new object[]{})); }
		/// <summary>
		/// The two flags are positional after the slot id, as [contractSlotId,
		/// needAvailableToAddCheck, speedUp]. Mixing them up would not be caught at compile time,
		/// because both are bool.
		/// </summary>
		virtual public void UpdateContract(int contractSlotId, bool needAvailableToAddCheck, bool speedUp) { executor("updateContract", new Array(new object[]{contractSlotId, needAvailableToAddCheck, speedUp})); }
		virtual public void StartContract(int contractSlotId, bool spendReal) { executor("startContract", new Array(new object[]{contractSlotId, spendReal})); }
		virtual public void FinishContract(int contractSlotId, bool speedUp) { executor("finishContract", new Array(new object[]{contractSlotId, speedUp})); }
		virtual public void ResetCompletedContractsCount() { executor("resetCompletedContractsCount", new Array(new object[]{})); }
		/// <summary>
		/// This is the only contract command here whose return value is kept. It is wrapped in
		/// CollectContractRewardResult.
		/// </summary>
		virtual public CollectContractRewardResult CollectContractReward(int contractSlotId) { return new CollectContractRewardResult(executor("collectContractReward", new Array(new object[]{contractSlotId}))); }
		virtual public void CollectAirportOverheadResources() { executor("collectAirportOverheadResources", new Array(new object[]{})); }
		virtual public void ReplaceContract(int contractSlotId) { executor("replaceContract", new Array(new object[]{contractSlotId})); }
		
		virtual public void RefreshBlackMarket(bool force) { executor("refreshBlackMarket", new Array(new object[]{force})); }
		/// <summary>
		/// Sends [id, count, spendReal]. The count is passed through as given, with no range check
		/// in this method.
		/// </summary>
		virtual public void BuyBlackMarketItem(String id, int count, bool spendReal) { executor("buyBlackMarketItem", new Array(new object[]{id, count, spendReal})); }
		
		/// <summary>
		/// Seven values are sent positionally: [name, desc, open, minLevel, minRating, logo,
		/// spendReal]. The several int parameters next to each other can be swapped without a
		/// compile error, so callers must keep this order.
		/// </summary>
		virtual public void CreateClan(String name, String desc, bool open, int minLevel, int minRating, int logo, bool spendReal) { executor("createClan", new Array(new object[]{name, desc, open, minLevel, minRating, logo, spendReal})); }
		
		virtual public void TryResetClanDonateResourcesLimit() { executor("tryResetClanDonateResourcesLimit", new Array(new object[]{})); }
		/// <summary>
		/// The Try variant above and this one differ here only in the command name they send. Both
		/// send an empty argument list.
		/// </summary>
		virtual public void ResetClanDonateResourcesLimitForReal() { executor("resetClanDonateResourcesLimitForReal", new Array(new object[]{})); }
		
		/// <summary>
		/// Sends [attackId, squadId, heroId], all ints, so their order is only checked by the
		/// executor.
		/// </summary>
		virtual public void SetClanWarHero(int attackId, int squadId, int heroId) { executor("setClanWarHero", new Array(new object[]{attackId, squadId, heroId})); }
		/// <summary>
		/// The attack and squad ids come first, then the unit id and the currency flag, giving
		/// [attackId, squadId, unitId, spendReal].
		/// </summary>
		virtual public void SetClanWarUnits(int attackId, int squadId, String unitId, bool spendReal) { executor("setClanWarUnits", new Array(new object[]{attackId, squadId, unitId, spendReal})); }
		
	}
}
