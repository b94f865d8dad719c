/*
 * Converts one dynamically typed definitions object into strongly typed C# tables and exposes each
 * one through a get-only property. In the shown code the constructor is the only writer. For each
 * named input field it does one of three things: it wraps the value in a single definition object,
 * copies a keyed object into a Dictionary keyed by field name, or copies a Haxe array into a C#
 * array of the same length and order. Two fields nest one shape inside the other. Every public
 * property calls a protected _get_ method that returns the stored field itself, so all callers
 * share the same instances. Nothing is built lazily.
 */
namespace lanvetor.rambo.defData {
	/// <summary>
	/// All tables live in protected fields, so a subclass can read or reassign them directly. Code
	/// outside the hierarchy reaches them only through the get-only properties further down.
	/// </summary>
	public class DefData {
		/// <summary>
		/// Built from the input field spelled "_defIdToDef", with both keys and values converted to
		/// strings by the runtime. The public property with that single-underscore name returns
		/// this double-underscore field.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, string> __defIdToDef;
		/// <summary>
		/// Keyed tables like this one use the input object's own field names as keys, so a lookup
		/// needs the exact name used in the source data. TryGetValue avoids the
		/// KeyNotFoundException that the indexer throws for an absent key.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, AchievementDef> _achievements;
		protected global::System.Collections.Generic.Dictionary<string, ActionDef> _actions;
		protected AdsDef _ads;
		/// <summary>
		/// Array tables like this one keep the source order: element i here was built from element
		/// i of the input array. Code that indexes by position therefore depends on the data being
		/// ordered that way.
		/// </summary>
		protected AdviceDef[] _advices;
		protected global::System.Collections.Generic.Dictionary<string, BlackMarketLotDef> _blackMarketLots;
		protected BlackMarketSettings _blackMarketSettings;
		protected global::System.Collections.Generic.Dictionary<string, BuffDef> _buffs;
		protected CaptureRewardsDef _captureRewards;
		protected global::System.Collections.Generic.Dictionary<string, ChestDef> _chests;
		protected ClanDef _clan;
		/// <summary>
		/// Donation levels and clan levels come from two separate input arrays, so their lengths
		/// need not match. Code that pairs them by index must check both bounds.
		/// </summary>
		protected ClanDonateLevelDef[] _clanDonateLevels;
		protected ClanLevelDef[] _clanLevels;
		/// <summary>
		/// The only field whose type lives in the gameData namespace rather than defData. It is
		/// built from "clanMap" by MapData's constructor.
		/// </summary>
		protected global::lanvetor.rambo.gameData.MapData _clanMap;
		protected global::System.Collections.Generic.Dictionary<string, ClanPerksTreeDef> _clanPerksTrees;
		protected CommonVariablesDef _commonVariables;
		protected ContractSettingsDef _contractSettings;
		protected global::System.Collections.Generic.Dictionary<string, ContractDef> _contracts;
		protected global::System.Collections.Generic.Dictionary<string, DeployTypeDef> _deploy;
		/// <summary>
		/// Held as the type named DefData_freeChestSettings and read as one object, not as a table.
		/// </summary>
		protected DefData_freeChestSettings _freeChestSettings;
		protected GlobalMapDef _globalMap;
		/// <summary>
		/// Another string-to-string table. Each value passes through the runtime's toString, so a
		/// source value that is not a string arrives as whatever string the runtime produces for
		/// it.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, string> _globalMapCellIndex;
		protected global::System.Collections.Generic.Dictionary<string, HeroBoostConsumableDef> _heroBoostConsumables;
		/// <summary>
		/// Hero boost levels, fuses and part settings are three independent arrays. Nothing in this
		/// class ties their lengths or indexes together.
		/// </summary>
		protected HeroBoostDef[] _heroBoostLevels;
		protected HeroFuseLevelDef[] _heroFuses;
		protected HeroPartSettingDef[] _heroPartSettings;
		protected global::System.Collections.Generic.Dictionary<string, HeroSkillDef> _heroSkills;
		protected global::System.Collections.Generic.Dictionary<string, HeroDef> _heroes;
		protected InvitesDef _invites;
		protected global::System.Collections.Generic.Dictionary<string, LocationDef> _locations;
		protected global::System.Collections.Generic.Dictionary<string, MapItemDef> _mapItems;
		protected global::System.Collections.Generic.Dictionary<string, MapSlotDef> _mapSlots;
		protected MatchmakingCohortsDef _matchmakingCohorts;
		protected MinePower[] _minePowerTable;
		protected global::System.Collections.Generic.Dictionary<string, MissionDialogDef> _missionDialogs;
		protected global::System.Collections.Generic.Dictionary<string, MissionQuestRewardDef> _missionQuestRewards;
		protected global::System.Collections.Generic.Dictionary<string, MissionQuestDef> _missionQuests;
		protected global::System.Collections.Generic.Dictionary<string, MissionDef> _missions;
		protected global::System.Collections.Generic.Dictionary<string, NpcBaseDef> _npcBases;
		/// <summary>
		/// Each key maps to a whole array of packs rather than to one definition. An empty source
		/// array yields an empty C# array under that key, not null.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, NpcPackDef[]> _npcPacks;
		protected global::System.Collections.Generic.Dictionary<string, NpcDef> _npcs;
		protected global::System.Collections.Generic.Dictionary<string, OfferDef> _offerPacks;
		protected OfferSettingsDef _offerSettings;
		protected global::System.Collections.Generic.Dictionary<string, PerkDef> _perks;
		protected PlayerLevelDef[] _playerLevelsTable;
		protected global::System.Collections.Generic.Dictionary<string, PrizePackDef> _prizePacks;
		protected global::System.Collections.Generic.Dictionary<string, ProductValue> _productValues;
		protected global::System.Collections.Generic.Dictionary<string, string> _products;
		protected global::System.Collections.Generic.Dictionary<string, ResourceExchange> _resourceExchangeTable;
		protected global::System.Collections.Generic.Dictionary<string, RewardPackDef> _rewardPacks;
		protected global::System.Collections.Generic.Dictionary<string, SaleDef> _sales;
		protected SpawnEnemyDef _spawnSettings;
		protected TournamentDef _tournament;
		/// <summary>
		/// An outer array of keyed tables. Pick the position first, then look up by name in that
		/// position's Dictionary; each Dictionary was built from its own input object.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, TributeDef>[] _tributesTable;
		protected global::System.Collections.Generic.Dictionary<string, TutorStage> _tutorial;
		/// <summary>
		/// The only table with plain int values. Each source value is converted with the runtime's
		/// toInt rather than wrapped in a definition class.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, int> _tutorialSessionListeners;
		protected global::System.Collections.Generic.Dictionary<string, UnitDef> _units;
		protected UpgradeMineDef _upgradeMineSettings;
		/// <summary>
		/// A plain string array that keeps source order, converted element by element with the
		/// runtime's toString.
		/// </summary>
		protected string[] _videoOfferPrizePacks;

	/// <summary>
	/// value is the raw definitions object, and each field below is read from it by name through
	/// the Haxe runtime. Every protected field is assigned exactly once, in the same order as the
	/// declarations. An exception in any nested constructor, cast or Add aborts the whole
	/// constructor, so no partly built DefData reaches the caller.
	/// </summary>
	public DefData(object value) {
		// Unchecked turns off overflow checks. The only arithmetic here is loop counters, which
		// stay between -1 and an array length.
		unchecked {
			{
				// Each keyed block follows one pattern. It fetches the sub-object by name, lists
				// its field names with Reflect.fields, then walks that list by index and adds one
				// entry per name, converting the value on the way.
				object v = global::haxe.lang.Runtime.getField(value, "_defIdToDef", 1904399113, true);
				global::System.Collections.Generic.Dictionary<string, string> output = new global::System.Collections.Generic.Dictionary<string, string>();
				int _g = 0;
				// Reflect.fields returns the names as a Haxe Array. .NET does not specify the
				// enumeration order of the resulting Dictionary, so callers should look entries up
				// by key and not rely on order.
				global::haxe.root.Array x = global::haxe.root.Reflect.fields(v);
				while (( _g < x.length )) {
					// Names come back untyped and are turned into C# strings by the runtime before
					// being used as keys.
					string field = global::haxe.lang.Runtime.toString(x.__get(_g));
					++_g;
					// Add, unlike the indexer, throws ArgumentException if a key is already
					// present, so a repeated name aborts the load instead of overwriting. Example:
					// a source object with fields a and b holding strings gives a two-entry
					// Dictionary mapping a and b to those strings.
					output.Add(field, global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(v, field)));
				}
				this.__defIdToDef = output;
			}
			{
				// From here on each keyed table holds typed definitions. The raw value for every
				// name goes to that definition type's own constructor, which parses its contents.
				object v1 = global::haxe.lang.Runtime.getField(value, "achievements", 107716900, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.AchievementDef> output1 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.AchievementDef>();
				int _g1 = 0;
				global::haxe.root.Array x1 = global::haxe.root.Reflect.fields(v1);
				while (( _g1 < x1.length )) {
					string field1 = global::haxe.lang.Runtime.toString(x1.__get(_g1));
					++_g1;
					output1.Add(field1, new global::lanvetor.rambo.defData.AchievementDef(global::haxe.root.Reflect.field(v1, field1)));
				}
				this._achievements = output1;
			}
			{
				// Same keyed pattern as above; only the source name, the definition type and the
				// local names change. Each block uses its own numbered locals, so blocks cannot
				// see each other's counters or lists.
				object v2 = global::haxe.lang.Runtime.getField(value, "actions", 1731068925, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActionDef> output2 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ActionDef>();
				int _g2 = 0;
				global::haxe.root.Array x2 = global::haxe.root.Reflect.fields(v2);
				while (( _g2 < x2.length )) {
					string field2 = global::haxe.lang.Runtime.toString(x2.__get(_g2));
					++_g2;
					output2.Add(field2, new global::lanvetor.rambo.defData.ActionDef(global::haxe.root.Reflect.field(v2, field2)));
				}
				this._actions = output2;
			}
			// Single-object fields skip the loop entirely: the whole sub-object is passed to one
			// constructor. How a missing or malformed value is handled is left to that
			// constructor.
			this._ads = new global::lanvetor.rambo.defData.AdsDef(global::haxe.lang.Runtime.getField(value, "ads", 4846128, true));
			{
				// Array blocks cast the fetched value to a Haxe Array. A value of another type
				// throws InvalidCastException here, and a null value passes the cast but makes the
				// length read below throw NullReferenceException.
				global::haxe.root.Array value3 = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "advices", 1951229563, true)) );
				// The C# array is sized from the source length up front, so its length always
				// equals the input's.
				int ii = value3.length;
				global::lanvetor.rambo.defData.AdviceDef[] m = new global::lanvetor.rambo.defData.AdviceDef[ii];
				// The post-decrement in the condition fills the array from the end. For length 3
				// the test sees 3, 2 and 1, and the body runs with ii at 2, 1 and 0; then the test
				// sees 0, fails, and leaves ii at -1. Length 0 fails at once and leaves an empty
				// array.
				while (( (ii--) > 0 )) {
					// Reading and writing with the same index ii keeps each element in its source
					// position, even though elements are constructed last to first. If element
					// constructors depend on each other, the last one is built first.
					m[ii] = new global::lanvetor.rambo.defData.AdviceDef(value3.__get(ii));
				}
				this._advices = m;
			}
			{
				// Lots are keyed by their source field name and each is parsed by
				// BlackMarketLotDef. The separate settings object is read right after this block.
				object v4 = global::haxe.lang.Runtime.getField(value, "blackMarketLots", 1581644093, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BlackMarketLotDef> output3 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BlackMarketLotDef>();
				int _g3 = 0;
				global::haxe.root.Array x3 = global::haxe.root.Reflect.fields(v4);
				while (( _g3 < x3.length )) {
					string field3 = global::haxe.lang.Runtime.toString(x3.__get(_g3));
					++_g3;
					output3.Add(field3, new global::lanvetor.rambo.defData.BlackMarketLotDef(global::haxe.root.Reflect.field(v4, field3)));
				}
				this._blackMarketLots = output3;
			}
			this._blackMarketSettings = new global::lanvetor.rambo.defData.BlackMarketSettings(global::haxe.lang.Runtime.getField(value, "blackMarketSettings", 341058782, true));
			{
				object v5 = global::haxe.lang.Runtime.getField(value, "buffs", 988319552, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BuffDef> output4 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.BuffDef>();
				int _g4 = 0;
				global::haxe.root.Array x4 = global::haxe.root.Reflect.fields(v5);
				while (( _g4 < x4.length )) {
					string field4 = global::haxe.lang.Runtime.toString(x4.__get(_g4));
					++_g4;
					output4.Add(field4, new global::lanvetor.rambo.defData.BuffDef(global::haxe.root.Reflect.field(v5, field4)));
				}
				this._buffs = output4;
			}
			// captureRewards is a single object, not a table, so it has no per-key entries and is
			// read in one call.
			this._captureRewards = new global::lanvetor.rambo.defData.CaptureRewardsDef(global::haxe.lang.Runtime.getField(value, "captureRewards", 989788734, true));
			{
				object v6 = global::haxe.lang.Runtime.getField(value, "chests", 974865042, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChestDef> output5 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChestDef>();
				int _g5 = 0;
				global::haxe.root.Array x5 = global::haxe.root.Reflect.fields(v6);
				while (( _g5 < x5.length )) {
					string field5 = global::haxe.lang.Runtime.toString(x5.__get(_g5));
					++_g5;
					output5.Add(field5, new global::lanvetor.rambo.defData.ChestDef(global::haxe.root.Reflect.field(v6, field5)));
				}
				this._chests = output5;
			}
			// The clan, clanDonateLevels, clanLevels, clanMap and clanPerksTrees reads are
			// independent of one another. Nothing in this constructor checks that levels,
			// donations and perk trees agree.
			this._clan = new global::lanvetor.rambo.defData.ClanDef(global::haxe.lang.Runtime.getField(value, "clan", 1103259606, true));
			{
				// Donation levels use the same back-to-front fill, so index 0 here is the first
				// element of the source array.
				global::haxe.root.Array value6 = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "clanDonateLevels", 782466612, true)) );
				int ii1 = value6.length;
				global::lanvetor.rambo.defData.ClanDonateLevelDef[] m1 = new global::lanvetor.rambo.defData.ClanDonateLevelDef[ii1];
				while (( (ii1--) > 0 )) {
					m1[ii1] = new global::lanvetor.rambo.defData.ClanDonateLevelDef(value6.__get(ii1));
				}
				this._clanDonateLevels = m1;
			}
			{
				global::haxe.root.Array value7 = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "clanLevels", 1038032613, true)) );
				int ii2 = value7.length;
				global::lanvetor.rambo.defData.ClanLevelDef[] m2 = new global::lanvetor.rambo.defData.ClanLevelDef[ii2];
				while (( (ii2--) > 0 )) {
					m2[ii2] = new global::lanvetor.rambo.defData.ClanLevelDef(value7.__get(ii2));
				}
				this._clanLevels = m2;
			}
			// Built by the MapData constructor from the gameData namespace, with the same call
			// shape as the other single-object fields.
			this._clanMap = new global::lanvetor.rambo.gameData.MapData(global::haxe.lang.Runtime.getField(value, "clanMap", 1713792102, true));
			{
				// Perk trees are keyed by source name, so the key set is exactly the names the
				// source object carries.
				object v7 = global::haxe.lang.Runtime.getField(value, "clanPerksTrees", 1311026886, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ClanPerksTreeDef> output6 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ClanPerksTreeDef>();
				int _g6 = 0;
				global::haxe.root.Array x6 = global::haxe.root.Reflect.fields(v7);
				while (( _g6 < x6.length )) {
					string field6 = global::haxe.lang.Runtime.toString(x6.__get(_g6));
					++_g6;
					output6.Add(field6, new global::lanvetor.rambo.defData.ClanPerksTreeDef(global::haxe.root.Reflect.field(v7, field6)));
				}
				this._clanPerksTrees = output6;
			}
			this._commonVariables = new global::lanvetor.rambo.defData.CommonVariablesDef(global::haxe.lang.Runtime.getField(value, "commonVariables", 1553125388, true));
			this._contractSettings = new global::lanvetor.rambo.defData.ContractSettingsDef(global::haxe.lang.Runtime.getField(value, "contractSettings", 1427208725, true));
			{
				object v8 = global::haxe.lang.Runtime.getField(value, "contracts", 66146593, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ContractDef> output7 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ContractDef>();
				int _g7 = 0;
				global::haxe.root.Array x7 = global::haxe.root.Reflect.fields(v8);
				while (( _g7 < x7.length )) {
					string field7 = global::haxe.lang.Runtime.toString(x7.__get(_g7));
					++_g7;
					output7.Add(field7, new global::lanvetor.rambo.defData.ContractDef(global::haxe.root.Reflect.field(v8, field7)));
				}
				this._contracts = output7;
			}
			{
				// deploy holds DeployTypeDef values under the source names, and the property that
				// exposes it has the same name.
				object v9 = global::haxe.lang.Runtime.getField(value, "deploy", 1837295143, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.DeployTypeDef> output8 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.DeployTypeDef>();
				int _g8 = 0;
				global::haxe.root.Array x8 = global::haxe.root.Reflect.fields(v9);
				while (( _g8 < x8.length )) {
					string field8 = global::haxe.lang.Runtime.toString(x8.__get(_g8));
					++_g8;
					output8.Add(field8, new global::lanvetor.rambo.defData.DeployTypeDef(global::haxe.root.Reflect.field(v9, field8)));
				}
				this._deploy = output8;
			}
			// Read like any other single object, but into the type named
			// DefData_freeChestSettings.
			this._freeChestSettings = new global::lanvetor.rambo.defData.DefData_freeChestSettings(global::haxe.lang.Runtime.getField(value, "freeChestSettings", 552353912, true));
			this._globalMap = new global::lanvetor.rambo.defData.GlobalMapDef(global::haxe.lang.Runtime.getField(value, "globalMap", 1487753465, true));
			{
				// Same string-valued conversion as the first block. No definition class is
				// involved; values go through the runtime's toString.
				object v10 = global::haxe.lang.Runtime.getField(value, "globalMapCellIndex", 1216865751, true);
				global::System.Collections.Generic.Dictionary<string, string> output9 = new global::System.Collections.Generic.Dictionary<string, string>();
				int _g9 = 0;
				global::haxe.root.Array x9 = global::haxe.root.Reflect.fields(v10);
				while (( _g9 < x9.length )) {
					string field9 = global::haxe.lang.Runtime.toString(x9.__get(_g9));
					++_g9;
					output9.Add(field9, global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(v10, field9)));
				}
				this._globalMapCellIndex = output9;
			}
			{
				object v11 = global::haxe.lang.Runtime.getField(value, "heroBoostConsumables", 758636583, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroBoostConsumableDef> output10 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroBoostConsumableDef>();
				int _g10 = 0;
				global::haxe.root.Array x10 = global::haxe.root.Reflect.fields(v11);
				while (( _g10 < x10.length )) {
					string field10 = global::haxe.lang.Runtime.toString(x10.__get(_g10));
					++_g10;
					output10.Add(field10, new global::lanvetor.rambo.defData.HeroBoostConsumableDef(global::haxe.root.Reflect.field(v11, field10)));
				}
				this._heroBoostConsumables = output10;
			}
			{
				// Three hero arrays follow. Each keeps source order, so a level number used as an
				// index must match the data's ordering and stay below the array's length.
				global::haxe.root.Array value8 = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "heroBoostLevels", 1491641368, true)) );
				int ii3 = value8.length;
				global::lanvetor.rambo.defData.HeroBoostDef[] m3 = new global::lanvetor.rambo.defData.HeroBoostDef[ii3];
				while (( (ii3--) > 0 )) {
					m3[ii3] = new global::lanvetor.rambo.defData.HeroBoostDef(value8.__get(ii3));
				}
				this._heroBoostLevels = m3;
			}
			{
				global::haxe.root.Array value9 = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "heroFuses", 1155517272, true)) );
				int ii4 = value9.length;
				global::lanvetor.rambo.defData.HeroFuseLevelDef[] m4 = new global::lanvetor.rambo.defData.HeroFuseLevelDef[ii4];
				while (( (ii4--) > 0 )) {
					m4[ii4] = new global::lanvetor.rambo.defData.HeroFuseLevelDef(value9.__get(ii4));
				}
				this._heroFuses = m4;
			}
			{
				global::haxe.root.Array value10 = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "heroPartSettings", 504453904, true)) );
				int ii5 = value10.length;
				global::lanvetor.rambo.defData.HeroPartSettingDef[] m5 = new global::lanvetor.rambo.defData.HeroPartSettingDef[ii5];
				while (( (ii5--) > 0 )) {
					m5[ii5] = new global::lanvetor.rambo.defData.HeroPartSettingDef(value10.__get(ii5));
				}
				this._heroPartSettings = m5;
			}
			{
				// Skills are a keyed table rather than an array, so they are found by name, not by
				// position.
				object v12 = global::haxe.lang.Runtime.getField(value, "heroSkills", 1761422684, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroSkillDef> output11 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroSkillDef>();
				int _g11 = 0;
				global::haxe.root.Array x11 = global::haxe.root.Reflect.fields(v12);
				while (( _g11 < x11.length )) {
					string field11 = global::haxe.lang.Runtime.toString(x11.__get(_g11));
					++_g11;
					output11.Add(field11, new global::lanvetor.rambo.defData.HeroSkillDef(global::haxe.root.Reflect.field(v12, field11)));
				}
				this._heroSkills = output11;
			}
			{
				object v13 = global::haxe.lang.Runtime.getField(value, "heroes", 138740456, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroDef> output12 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.HeroDef>();
				int _g12 = 0;
				global::haxe.root.Array x12 = global::haxe.root.Reflect.fields(v13);
				while (( _g12 < x12.length )) {
					string field12 = global::haxe.lang.Runtime.toString(x12.__get(_g12));
					++_g12;
					output12.Add(field12, new global::lanvetor.rambo.defData.HeroDef(global::haxe.root.Reflect.field(v13, field12)));
				}
				this._heroes = output12;
			}
			// invites is a single object read in one call, between the two keyed tables around it.
			this._invites = new global::lanvetor.rambo.defData.InvitesDef(global::haxe.lang.Runtime.getField(value, "invites", 1083678346, true));
			{
				object v14 = global::haxe.lang.Runtime.getField(value, "locations", 945422494, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.LocationDef> output13 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.LocationDef>();
				int _g13 = 0;
				global::haxe.root.Array x13 = global::haxe.root.Reflect.fields(v14);
				while (( _g13 < x13.length )) {
					string field13 = global::haxe.lang.Runtime.toString(x13.__get(_g13));
					++_g13;
					output13.Add(field13, new global::lanvetor.rambo.defData.LocationDef(global::haxe.root.Reflect.field(v14, field13)));
				}
				this._locations = output13;
			}
			{
				object v15 = global::haxe.lang.Runtime.getField(value, "mapItems", 961485764, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MapItemDef> output14 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MapItemDef>();
				int _g14 = 0;
				global::haxe.root.Array x14 = global::haxe.root.Reflect.fields(v15);
				while (( _g14 < x14.length )) {
					string field14 = global::haxe.lang.Runtime.toString(x14.__get(_g14));
					++_g14;
					// mapItems is the only table whose values are not built with new.
					// ChildClassFactory.create receives the type name as a string plus the raw
					// value, and its result is cast to MapItemDef; the cast throws
					// InvalidCastException if the factory returns another type. Renaming or moving
					// MapItemDef also requires updating that string, because the compiler does not
					// check it.
					output14.Add(field14, ((global::lanvetor.rambo.defData.MapItemDef)(ChildClassFactory.create<object>("lanvetor.rambo.defData.MapItemDef", global::haxe.root.Reflect.field(v15, field14))) ));
				}
				this._mapItems = output14;
			}
			{
				object v16 = global::haxe.lang.Runtime.getField(value, "mapSlots", 1980682361, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MapSlotDef> output15 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MapSlotDef>();
				int _g15 = 0;
				global::haxe.root.Array x15 = global::haxe.root.Reflect.fields(v16);
				while (( _g15 < x15.length )) {
					string field15 = global::haxe.lang.Runtime.toString(x15.__get(_g15));
					++_g15;
					output15.Add(field15, new global::lanvetor.rambo.defData.MapSlotDef(global::haxe.root.Reflect.field(v16, field15)));
				}
				this._mapSlots = output15;
			}
			// matchmakingCohorts is one object, not a table.
			this._matchmakingCohorts = new global::lanvetor.rambo.defData.MatchmakingCohortsDef(global::haxe.lang.Runtime.getField(value, "matchmakingCohorts", 1453235150, true));
			{
				// The mine power table keeps source order like the other arrays; an empty source
				// gives an empty C# array, not null.
				global::haxe.root.Array value11 = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "minePowerTable", 1457427004, true)) );
				int ii6 = value11.length;
				global::lanvetor.rambo.defData.MinePower[] m6 = new global::lanvetor.rambo.defData.MinePower[ii6];
				while (( (ii6--) > 0 )) {
					m6[ii6] = new global::lanvetor.rambo.defData.MinePower(value11.__get(ii6));
				}
				this._minePowerTable = m6;
			}
			{
				// The four mission tables (dialogs, quest rewards, quests, missions) are filled
				// independently. Any ids linking them are neither resolved nor checked in this
				// constructor.
				object v17 = global::haxe.lang.Runtime.getField(value, "missionDialogs", 2119136191, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MissionDialogDef> output16 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MissionDialogDef>();
				int _g16 = 0;
				global::haxe.root.Array x16 = global::haxe.root.Reflect.fields(v17);
				while (( _g16 < x16.length )) {
					string field16 = global::haxe.lang.Runtime.toString(x16.__get(_g16));
					++_g16;
					output16.Add(field16, new global::lanvetor.rambo.defData.MissionDialogDef(global::haxe.root.Reflect.field(v17, field16)));
				}
				this._missionDialogs = output16;
			}
			{
				object v18 = global::haxe.lang.Runtime.getField(value, "missionQuestRewards", 868282574, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MissionQuestRewardDef> output17 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MissionQuestRewardDef>();
				int _g17 = 0;
				global::haxe.root.Array x17 = global::haxe.root.Reflect.fields(v18);
				while (( _g17 < x17.length )) {
					string field17 = global::haxe.lang.Runtime.toString(x17.__get(_g17));
					++_g17;
					output17.Add(field17, new global::lanvetor.rambo.defData.MissionQuestRewardDef(global::haxe.root.Reflect.field(v18, field17)));
				}
				this._missionQuestRewards = output17;
			}
			{
				object v19 = global::haxe.lang.Runtime.getField(value, "missionQuests", 601378749, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MissionQuestDef> output18 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MissionQuestDef>();
				int _g18 = 0;
				global::haxe.root.Array x18 = global::haxe.root.Reflect.fields(v19);
				while (( _g18 < x18.length )) {
					string field18 = global::haxe.lang.Runtime.toString(x18.__get(_g18));
					++_g18;
					output18.Add(field18, new global::lanvetor.rambo.defData.MissionQuestDef(global::haxe.root.Reflect.field(v19, field18)));
				}
				this._missionQuests = output18;
			}
			{
				object v20 = global::haxe.lang.Runtime.getField(value, "missions", 1621328551, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MissionDef> output19 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.MissionDef>();
				int _g19 = 0;
				global::haxe.root.Array x19 = global::haxe.root.Reflect.fields(v20);
				while (( _g19 < x19.length )) {
					string field19 = global::haxe.lang.Runtime.toString(x19.__get(_g19));
					++_g19;
					output19.Add(field19, new global::lanvetor.rambo.defData.MissionDef(global::haxe.root.Reflect.field(v20, field19)));
				}
				this._missions = output19;
			}
			{
				object v21 = global::haxe.lang.Runtime.getField(value, "npcBases", 458050977, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.NpcBaseDef> output20 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.NpcBaseDef>();
				int _g20 = 0;
				global::haxe.root.Array x20 = global::haxe.root.Reflect.fields(v21);
				while (( _g20 < x20.length )) {
					string field20 = global::haxe.lang.Runtime.toString(x20.__get(_g20));
					++_g20;
					output20.Add(field20, new global::lanvetor.rambo.defData.NpcBaseDef(global::haxe.root.Reflect.field(v21, field20)));
				}
				this._npcBases = output20;
			}
			{
				// npcPacks nests the array pattern inside the keyed pattern. For each name, the
				// value must itself be a Haxe array, which becomes its own NpcPackDef array.
				object v22 = global::haxe.lang.Runtime.getField(value, "npcPacks", 719146457, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.NpcPackDef[]> output21 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.NpcPackDef[]>();
				int _g21 = 0;
				global::haxe.root.Array x21 = global::haxe.root.Reflect.fields(v22);
				while (( _g21 < x21.length )) {
					string field21 = global::haxe.lang.Runtime.toString(x21.__get(_g21));
					++_g21;
					// A key whose value is not an array throws InvalidCastException here and
					// aborts the load.
					global::haxe.root.Array field22 = ((global::haxe.root.Array)(global::haxe.root.Reflect.field(v22, field21)) );
					int ii7 = field22.length;
					global::lanvetor.rambo.defData.NpcPackDef[] m7 = new global::lanvetor.rambo.defData.NpcPackDef[ii7];
					// The inner fill runs back to front with a fresh counter per key. For example,
					// a key holding two packs builds index 1 and then index 0, and an empty array
					// gives an empty C# array under that key.
					while (( (ii7--) > 0 )) {
						m7[ii7] = new global::lanvetor.rambo.defData.NpcPackDef(field22.__get(ii7));
					}
					// Each key gets its own newly allocated array, so no two keys share an array
					// instance.
					output21.Add(field21, m7);
				}
				this._npcPacks = output21;
			}
			{
				object v23 = global::haxe.lang.Runtime.getField(value, "npcs", 1225444210, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.NpcDef> output22 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.NpcDef>();
				int _g22 = 0;
				global::haxe.root.Array x22 = global::haxe.root.Reflect.fields(v23);
				while (( _g22 < x22.length )) {
					string field23 = global::haxe.lang.Runtime.toString(x22.__get(_g22));
					++_g22;
					output22.Add(field23, new global::lanvetor.rambo.defData.NpcDef(global::haxe.root.Reflect.field(v23, field23)));
				}
				this._npcs = output22;
			}
			{
				object v24 = global::haxe.lang.Runtime.getField(value, "offerPacks", 61987902, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.OfferDef> output23 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.OfferDef>();
				int _g23 = 0;
				global::haxe.root.Array x23 = global::haxe.root.Reflect.fields(v24);
				while (( _g23 < x23.length )) {
					string field24 = global::haxe.lang.Runtime.toString(x23.__get(_g23));
					++_g23;
					output23.Add(field24, new global::lanvetor.rambo.defData.OfferDef(global::haxe.root.Reflect.field(v24, field24)));
				}
				this._offerPacks = output23;
			}
			// offerSettings is a single object read between the offer packs and the perks.
			this._offerSettings = new global::lanvetor.rambo.defData.OfferSettingsDef(global::haxe.lang.Runtime.getField(value, "offerSettings", 2066487967, true));
			{
				object v25 = global::haxe.lang.Runtime.getField(value, "perks", 1073374149, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PerkDef> output24 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PerkDef>();
				int _g24 = 0;
				global::haxe.root.Array x24 = global::haxe.root.Reflect.fields(v25);
				while (( _g24 < x24.length )) {
					string field25 = global::haxe.lang.Runtime.toString(x24.__get(_g24));
					++_g24;
					output24.Add(field25, new global::lanvetor.rambo.defData.PerkDef(global::haxe.root.Reflect.field(v25, field25)));
				}
				this._perks = output24;
			}
			{
				// Player levels keep source order. With the reverse fill, the last source level is
				// built first but still lands at the last index.
				global::haxe.root.Array value12 = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "playerLevelsTable", 640798014, true)) );
				int ii8 = value12.length;
				global::lanvetor.rambo.defData.PlayerLevelDef[] m8 = new global::lanvetor.rambo.defData.PlayerLevelDef[ii8];
				while (( (ii8--) > 0 )) {
					m8[ii8] = new global::lanvetor.rambo.defData.PlayerLevelDef(value12.__get(ii8));
				}
				this._playerLevelsTable = m8;
			}
			{
				object v26 = global::haxe.lang.Runtime.getField(value, "prizePacks", 159622024, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PrizePackDef> output25 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PrizePackDef>();
				int _g25 = 0;
				global::haxe.root.Array x25 = global::haxe.root.Reflect.fields(v26);
				while (( _g25 < x25.length )) {
					string field26 = global::haxe.lang.Runtime.toString(x25.__get(_g25));
					++_g25;
					output25.Add(field26, new global::lanvetor.rambo.defData.PrizePackDef(global::haxe.root.Reflect.field(v26, field26)));
				}
				this._prizePacks = output25;
			}
			{
				// productValues wraps each value in ProductValue, while products below keeps raw
				// strings. Each is keyed by the names in its own source object, and nothing here
				// requires the two key sets to match.
				object v27 = global::haxe.lang.Runtime.getField(value, "productValues", 735671409, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ProductValue> output26 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ProductValue>();
				int _g26 = 0;
				global::haxe.root.Array x26 = global::haxe.root.Reflect.fields(v27);
				while (( _g26 < x26.length )) {
					string field27 = global::haxe.lang.Runtime.toString(x26.__get(_g26));
					++_g26;
					output26.Add(field27, new global::lanvetor.rambo.defData.ProductValue(global::haxe.root.Reflect.field(v27, field27)));
				}
				this._productValues = output26;
			}
			{
				object v28 = global::haxe.lang.Runtime.getField(value, "products", 1307662948, true);
				global::System.Collections.Generic.Dictionary<string, string> output27 = new global::System.Collections.Generic.Dictionary<string, string>();
				int _g27 = 0;
				global::haxe.root.Array x27 = global::haxe.root.Reflect.fields(v28);
				while (( _g27 < x27.length )) {
					string field28 = global::haxe.lang.Runtime.toString(x27.__get(_g27));
					++_g27;
					// Product values are stored as plain strings via the runtime's toString, not
					// wrapped in a definition class.
					output27.Add(field28, global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(v28, field28)));
				}
				this._products = output27;
			}
			{
				object v29 = global::haxe.lang.Runtime.getField(value, "resourceExchangeTable", 169201981, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ResourceExchange> output28 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ResourceExchange>();
				int _g28 = 0;
				global::haxe.root.Array x28 = global::haxe.root.Reflect.fields(v29);
				while (( _g28 < x28.length )) {
					string field29 = global::haxe.lang.Runtime.toString(x28.__get(_g28));
					++_g28;
					output28.Add(field29, new global::lanvetor.rambo.defData.ResourceExchange(global::haxe.root.Reflect.field(v29, field29)));
				}
				this._resourceExchangeTable = output28;
			}
			{
				object v30 = global::haxe.lang.Runtime.getField(value, "rewardPacks", 1266198923, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.RewardPackDef> output29 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.RewardPackDef>();
				int _g29 = 0;
				global::haxe.root.Array x29 = global::haxe.root.Reflect.fields(v30);
				while (( _g29 < x29.length )) {
					string field30 = global::haxe.lang.Runtime.toString(x29.__get(_g29));
					++_g29;
					output29.Add(field30, new global::lanvetor.rambo.defData.RewardPackDef(global::haxe.root.Reflect.field(v30, field30)));
				}
				this._rewardPacks = output29;
			}
			{
				object v31 = global::haxe.lang.Runtime.getField(value, "sales", 2005185548, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.SaleDef> output30 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.SaleDef>();
				int _g30 = 0;
				global::haxe.root.Array x30 = global::haxe.root.Reflect.fields(v31);
				while (( _g30 < x30.length )) {
					string field31 = global::haxe.lang.Runtime.toString(x30.__get(_g30));
					++_g30;
					output30.Add(field31, new global::lanvetor.rambo.defData.SaleDef(global::haxe.root.Reflect.field(v31, field31)));
				}
				this._sales = output30;
			}
			// spawnSettings and tournament are two single-object reads, each from its own named
			// field.
			this._spawnSettings = new global::lanvetor.rambo.defData.SpawnEnemyDef(global::haxe.lang.Runtime.getField(value, "spawnSettings", 1489439294, true));
			this._tournament = new global::lanvetor.rambo.defData.TournamentDef(global::haxe.lang.Runtime.getField(value, "tournament", 1585520105, true));
			{
				// tributesTable nests the keyed pattern inside the array pattern. Each element of
				// the source array is itself a keyed object and becomes its own Dictionary at the
				// same index.
				global::haxe.root.Array value13 = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "tributesTable", 779601034, true)) );
				int ii9 = value13.length;
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.TributeDef>[] m9 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.TributeDef>[ii9];
				while (( (ii9--) > 0 )) {
					// The element is read at the already decremented index. For a two-element
					// source, the Dictionary for index 1 is built before the one for index 0.
					object v32 = value13.__get(ii9);
					// Each element gets a fresh Dictionary and counter, so the same key can appear
					// at two positions without clashing.
					global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.TributeDef> output31 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.TributeDef>();
					int _g31 = 0;
					global::haxe.root.Array x31 = global::haxe.root.Reflect.fields(v32);
					while (( _g31 < x31.length )) {
						string field32 = global::haxe.lang.Runtime.toString(x31.__get(_g31));
						++_g31;
						output31.Add(field32, new global::lanvetor.rambo.defData.TributeDef(global::haxe.root.Reflect.field(v32, field32)));
					}
					m9[ii9] = output31;
				}
				this._tributesTable = m9;
			}
			{
				object v33 = global::haxe.lang.Runtime.getField(value, "tutorial", 45453214, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.TutorStage> output32 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.TutorStage>();
				int _g32 = 0;
				global::haxe.root.Array x32 = global::haxe.root.Reflect.fields(v33);
				while (( _g32 < x32.length )) {
					string field33 = global::haxe.lang.Runtime.toString(x32.__get(_g32));
					++_g32;
					output32.Add(field33, new global::lanvetor.rambo.defData.TutorStage(global::haxe.root.Reflect.field(v33, field33)));
				}
				this._tutorial = output32;
			}
			{
				// tutorialSessionListeners converts each value with the runtime's toInt instead of
				// a definition constructor. How non-numeric values convert is left to the runtime.
				object v34 = global::haxe.lang.Runtime.getField(value, "tutorialSessionListeners", 873241351, true);
				global::System.Collections.Generic.Dictionary<string, int> output33 = new global::System.Collections.Generic.Dictionary<string, int>();
				int _g33 = 0;
				global::haxe.root.Array x33 = global::haxe.root.Reflect.fields(v34);
				while (( _g33 < x33.length )) {
					string field34 = global::haxe.lang.Runtime.toString(x33.__get(_g33));
					++_g33;
					output33.Add(field34, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(v34, field34)));
				}
				this._tutorialSessionListeners = output33;
			}
			{
				object v35 = global::haxe.lang.Runtime.getField(value, "units", 652700015, true);
				global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.UnitDef> output34 = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.UnitDef>();
				int _g34 = 0;
				global::haxe.root.Array x34 = global::haxe.root.Reflect.fields(v35);
				while (( _g34 < x34.length )) {
					string field35 = global::haxe.lang.Runtime.toString(x34.__get(_g34));
					++_g34;
					output34.Add(field35, new global::lanvetor.rambo.defData.UnitDef(global::haxe.root.Reflect.field(v35, field35)));
				}
				this._units = output34;
			}
			// upgradeMineSettings is the last single-object read.
			this._upgradeMineSettings = new global::lanvetor.rambo.defData.UpgradeMineDef(global::haxe.lang.Runtime.getField(value, "upgradeMineSettings", 574049618, true));
			{
				// The last block is a plain string array, filled back to front like the other
				// arrays, with each element passed through the runtime's toString.
				global::haxe.root.Array value14 = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "videoOfferPrizePacks", 621567497, true)) );
				int ii10 = value14.length;
				string[] m10 = new string[ii10];
				while (( (ii10--) > 0 )) {
					m10[ii10] = global::haxe.lang.Runtime.toString(value14.__get(ii10));
				}
				// Once the constructor returns, every protected field holds a non-null object,
				// because each was made with new. Individual entries, such as the mapItems values
				// that come from ChildClassFactory, are not covered by that.
				this._videoOfferPrizePacks = m10;
			}
		}
	}

		/// <summary>
		/// These properties have getters only, so callers cannot replace a table. Each getter
		/// returns the stored reference itself, though, so adding to a returned Dictionary or
		/// writing into a returned array changes what every later caller sees.
		/// </summary>
		public string[] videoOfferPrizePacks {
			get { return this._get_videoOfferPrizePacks(); }
		}

		public UpgradeMineDef upgradeMineSettings {
			get { return this._get_upgradeMineSettings(); }
		}

		/// <summary>
		/// Units are looked up by their source field name; an unknown name makes the Dictionary
		/// indexer throw KeyNotFoundException.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, UnitDef> units {
			get { return this._get_units(); }
		}

		public global::System.Collections.Generic.Dictionary<string, int> tutorialSessionListeners {
			get { return this._get_tutorialSessionListeners(); }
		}

		public global::System.Collections.Generic.Dictionary<string, TutorStage> tutorial {
			get { return this._get_tutorial(); }
		}

		/// <summary>
		/// Index first, then key: tributesTable[i][name] reaches the Dictionary built from element
		/// i of the source array. An index at or past the array's length throws
		/// IndexOutOfRangeException.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, TributeDef>[] tributesTable {
			get { return this._get_tributesTable(); }
		}

		public TournamentDef tournament {
			get { return this._get_tournament(); }
		}

		public SpawnEnemyDef spawnSettings {
			get { return this._get_spawnSettings(); }
		}

		public global::System.Collections.Generic.Dictionary<string, SaleDef> sales {
			get { return this._get_sales(); }
		}

		public global::System.Collections.Generic.Dictionary<string, RewardPackDef> rewardPacks {
			get { return this._get_rewardPacks(); }
		}

		public global::System.Collections.Generic.Dictionary<string, ResourceExchange> resourceExchangeTable {
			get { return this._get_resourceExchangeTable(); }
		}

		public global::System.Collections.Generic.Dictionary<string, string> products {
			get { return this._get_products(); }
		}

		public global::System.Collections.Generic.Dictionary<string, ProductValue> productValues {
			get { return this._get_productValues(); }
		}

		public global::System.Collections.Generic.Dictionary<string, PrizePackDef> prizePacks {
			get { return this._get_prizePacks(); }
		}

		public PlayerLevelDef[] playerLevelsTable {
			get { return this._get_playerLevelsTable(); }
		}

		public global::System.Collections.Generic.Dictionary<string, PerkDef> perks {
			get { return this._get_perks(); }
		}

		public OfferSettingsDef offerSettings {
			get { return this._get_offerSettings(); }
		}

		public global::System.Collections.Generic.Dictionary<string, OfferDef> offerPacks {
			get { return this._get_offerPacks(); }
		}

		public global::System.Collections.Generic.Dictionary<string, NpcDef> npcs {
			get { return this._get_npcs(); }
		}

		/// <summary>
		/// Returns arrays per key. Replacing an element in one of them changes the shared table
		/// that every other reader of npcPacks sees.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, NpcPackDef[]> npcPacks {
			get { return this._get_npcPacks(); }
		}

		public global::System.Collections.Generic.Dictionary<string, NpcBaseDef> npcBases {
			get { return this._get_npcBases(); }
		}

		public global::System.Collections.Generic.Dictionary<string, MissionDef> missions {
			get { return this._get_missions(); }
		}

		public global::System.Collections.Generic.Dictionary<string, MissionQuestDef> missionQuests {
			get { return this._get_missionQuests(); }
		}

		public global::System.Collections.Generic.Dictionary<string, MissionQuestRewardDef> missionQuestRewards {
			get { return this._get_missionQuestRewards(); }
		}

		public global::System.Collections.Generic.Dictionary<string, MissionDialogDef> missionDialogs {
			get { return this._get_missionDialogs(); }
		}

		public MinePower[] minePowerTable {
			get { return this._get_minePowerTable(); }
		}

		public MatchmakingCohortsDef matchmakingCohorts {
			get { return this._get_matchmakingCohorts(); }
		}

		public global::System.Collections.Generic.Dictionary<string, MapSlotDef> mapSlots {
			get { return this._get_mapSlots(); }
		}

		/// <summary>
		/// Values are whatever ChildClassFactory produced, cast to MapItemDef during construction.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, MapItemDef> mapItems {
			get { return this._get_mapItems(); }
		}

		public global::System.Collections.Generic.Dictionary<string, LocationDef> locations {
			get { return this._get_locations(); }
		}

		public InvitesDef invites {
			get { return this._get_invites(); }
		}

		public global::System.Collections.Generic.Dictionary<string, HeroDef> heroes {
			get { return this._get_heroes(); }
		}

		public global::System.Collections.Generic.Dictionary<string, HeroSkillDef> heroSkills {
			get { return this._get_heroSkills(); }
		}

		public HeroPartSettingDef[] heroPartSettings {
			get { return this._get_heroPartSettings(); }
		}

		public HeroFuseLevelDef[] heroFuses {
			get { return this._get_heroFuses(); }
		}

		public HeroBoostDef[] heroBoostLevels {
			get { return this._get_heroBoostLevels(); }
		}

		public global::System.Collections.Generic.Dictionary<string, HeroBoostConsumableDef> heroBoostConsumables {
			get { return this._get_heroBoostConsumables(); }
		}

		public global::System.Collections.Generic.Dictionary<string, string> globalMapCellIndex {
			get { return this._get_globalMapCellIndex(); }
		}

		public GlobalMapDef globalMap {
			get { return this._get_globalMap(); }
		}

		public DefData_freeChestSettings freeChestSettings {
			get { return this._get_freeChestSettings(); }
		}

		public global::System.Collections.Generic.Dictionary<string, DeployTypeDef> deploy {
			get { return this._get_deploy(); }
		}

		public global::System.Collections.Generic.Dictionary<string, ContractDef> contracts {
			get { return this._get_contracts(); }
		}

		public ContractSettingsDef contractSettings {
			get { return this._get_contractSettings(); }
		}

		public CommonVariablesDef commonVariables {
			get { return this._get_commonVariables(); }
		}

		public global::System.Collections.Generic.Dictionary<string, ClanPerksTreeDef> clanPerksTrees {
			get { return this._get_clanPerksTrees(); }
		}

		/// <summary>
		/// The one property whose type comes from the gameData namespace; it returns the MapData
		/// built in the constructor.
		/// </summary>
		public global::lanvetor.rambo.gameData.MapData clanMap {
			get { return this._get_clanMap(); }
		}

		public ClanLevelDef[] clanLevels {
			get { return this._get_clanLevels(); }
		}

		public ClanDonateLevelDef[] clanDonateLevels {
			get { return this._get_clanDonateLevels(); }
		}

		public ClanDef clan {
			get { return this._get_clan(); }
		}

		public global::System.Collections.Generic.Dictionary<string, ChestDef> chests {
			get { return this._get_chests(); }
		}

		public CaptureRewardsDef captureRewards {
			get { return this._get_captureRewards(); }
		}

		public global::System.Collections.Generic.Dictionary<string, BuffDef> buffs {
			get { return this._get_buffs(); }
		}

		public BlackMarketSettings blackMarketSettings {
			get { return this._get_blackMarketSettings(); }
		}

		public global::System.Collections.Generic.Dictionary<string, BlackMarketLotDef> blackMarketLots {
			get { return this._get_blackMarketLots(); }
		}

		/// <summary>
		/// Advices keep source order, so advices[0] came from the first element of the source
		/// array.
		/// </summary>
		public AdviceDef[] advices {
			get { return this._get_advices(); }
		}

		public AdsDef ads {
			get { return this._get_ads(); }
		}

		public global::System.Collections.Generic.Dictionary<string, ActionDef> actions {
			get { return this._get_actions(); }
		}

		public global::System.Collections.Generic.Dictionary<string, AchievementDef> achievements {
			get { return this._get_achievements(); }
		}

		/// <summary>
		/// The property has one leading underscore and the field it returns has two; the source key
		/// matches the property's spelling.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, string> _defIdToDef {
			get { return this._get__defIdToDef(); }
		}

		/// <summary>
		/// Each protected getter returns its field unchanged. These methods are not virtual, so a
		/// subclass method with the same name hides them rather than overriding them, and the
		/// properties here keep calling this version.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, string> _get__defIdToDef() {
			return this.__defIdToDef;
		}

		protected global::System.Collections.Generic.Dictionary<string, AchievementDef> _get_achievements() {
			return this._achievements;
		}

		protected global::System.Collections.Generic.Dictionary<string, ActionDef> _get_actions() {
			return this._actions;
		}

		protected AdsDef _get_ads() {
			return this._ads;
		}

		protected AdviceDef[] _get_advices() {
			return this._advices;
		}

		protected global::System.Collections.Generic.Dictionary<string, BlackMarketLotDef> _get_blackMarketLots() {
			return this._blackMarketLots;
		}

		protected BlackMarketSettings _get_blackMarketSettings() {
			return this._blackMarketSettings;
		}

		protected global::System.Collections.Generic.Dictionary<string, BuffDef> _get_buffs() {
			return this._buffs;
		}

		protected CaptureRewardsDef _get_captureRewards() {
			return this._captureRewards;
		}

		protected global::System.Collections.Generic.Dictionary<string, ChestDef> _get_chests() {
			return this._chests;
		}

		protected ClanDef _get_clan() {
			return this._clan;
		}

		protected ClanDonateLevelDef[] _get_clanDonateLevels() {
			return this._clanDonateLevels;
		}

		protected ClanLevelDef[] _get_clanLevels() {
			return this._clanLevels;
		}

		/// <summary>
		/// Returns the same MapData instance on every call; nothing is copied or rebuilt.
		/// </summary>
		protected global::lanvetor.rambo.gameData.MapData _get_clanMap() {
			return this._clanMap;
		}

		protected global::System.Collections.Generic.Dictionary<string, ClanPerksTreeDef> _get_clanPerksTrees() {
			return this._clanPerksTrees;
		}

		protected CommonVariablesDef _get_commonVariables() {
			return this._commonVariables;
		}

		protected ContractSettingsDef _get_contractSettings() {
			return this._contractSettings;
		}

		protected global::System.Collections.Generic.Dictionary<string, ContractDef> _get_contracts() {
			return this._contracts;
		}

		protected global::System.Collections.Generic.Dictionary<string, DeployTypeDef> _get_deploy() {
			return this._deploy;
		}

		/// <summary>
		/// Returns the DefData_freeChestSettings object made in the constructor.
		/// </summary>
		protected DefData_freeChestSettings _get_freeChestSettings() {
			return this._freeChestSettings;
		}

		protected GlobalMapDef _get_globalMap() {
			return this._globalMap;
		}

		protected global::System.Collections.Generic.Dictionary<string, string> _get_globalMapCellIndex() {
			return this._globalMapCellIndex;
		}

		protected global::System.Collections.Generic.Dictionary<string, HeroBoostConsumableDef> _get_heroBoostConsumables() {
			return this._heroBoostConsumables;
		}

		protected HeroBoostDef[] _get_heroBoostLevels() {
			return this._heroBoostLevels;
		}

		protected HeroFuseLevelDef[] _get_heroFuses() {
			return this._heroFuses;
		}

		protected HeroPartSettingDef[] _get_heroPartSettings() {
			return this._heroPartSettings;
		}

		protected global::System.Collections.Generic.Dictionary<string, HeroSkillDef> _get_heroSkills() {
			return this._heroSkills;
		}

		protected global::System.Collections.Generic.Dictionary<string, HeroDef> _get_heroes() {
			return this._heroes;
		}

		protected InvitesDef _get_invites() {
			return this._invites;
		}

		protected global::System.Collections.Generic.Dictionary<string, LocationDef> _get_locations() {
			return this._locations;
		}

		/// <summary>
		/// Returns the factory-built map items without copying them.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, MapItemDef> _get_mapItems() {
			return this._mapItems;
		}

		protected global::System.Collections.Generic.Dictionary<string, MapSlotDef> _get_mapSlots() {
			return this._mapSlots;
		}

		protected MatchmakingCohortsDef _get_matchmakingCohorts() {
			return this._matchmakingCohorts;
		}

		protected MinePower[] _get_minePowerTable() {
			return this._minePowerTable;
		}

		protected global::System.Collections.Generic.Dictionary<string, MissionDialogDef> _get_missionDialogs() {
			return this._missionDialogs;
		}

		protected global::System.Collections.Generic.Dictionary<string, MissionQuestRewardDef> _get_missionQuestRewards() {
			return this._missionQuestRewards;
		}

		protected global::System.Collections.Generic.Dictionary<string, MissionQuestDef> _get_missionQuests() {
			return this._missionQuests;
		}

		protected global::System.Collections.Generic.Dictionary<string, MissionDef> _get_missions() {
			return this._missions;
		}

		protected global::System.Collections.Generic.Dictionary<string, NpcBaseDef> _get_npcBases() {
			return this._npcBases;
		}

		/// <summary>
		/// Returns the shared Dictionary of NpcPackDef arrays; the inner arrays are not copied
		/// either.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, NpcPackDef[]> _get_npcPacks() {
			return this._npcPacks;
		}

		protected global::System.Collections.Generic.Dictionary<string, NpcDef> _get_npcs() {
			return this._npcs;
		}

		protected global::System.Collections.Generic.Dictionary<string, OfferDef> _get_offerPacks() {
			return this._offerPacks;
		}

		protected OfferSettingsDef _get_offerSettings() {
			return this._offerSettings;
		}

		protected global::System.Collections.Generic.Dictionary<string, PerkDef> _get_perks() {
			return this._perks;
		}

		protected PlayerLevelDef[] _get_playerLevelsTable() {
			return this._playerLevelsTable;
		}

		protected global::System.Collections.Generic.Dictionary<string, PrizePackDef> _get_prizePacks() {
			return this._prizePacks;
		}

		protected global::System.Collections.Generic.Dictionary<string, ProductValue> _get_productValues() {
			return this._productValues;
		}

		protected global::System.Collections.Generic.Dictionary<string, string> _get_products() {
			return this._products;
		}

		protected global::System.Collections.Generic.Dictionary<string, ResourceExchange> _get_resourceExchangeTable() {
			return this._resourceExchangeTable;
		}

		protected global::System.Collections.Generic.Dictionary<string, RewardPackDef> _get_rewardPacks() {
			return this._rewardPacks;
		}

		protected global::System.Collections.Generic.Dictionary<string, SaleDef> _get_sales() {
			return this._sales;
		}

		protected SpawnEnemyDef _get_spawnSettings() {
			return this._spawnSettings;
		}

		protected TournamentDef _get_tournament() {
			return this._tournament;
		}

		/// <summary>
		/// Returns the outer array itself; both the array and the dictionaries inside it are shared
		/// with every caller.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, TributeDef>[] _get_tributesTable() {
			return this._tributesTable;
		}

		protected global::System.Collections.Generic.Dictionary<string, TutorStage> _get_tutorial() {
			return this._tutorial;
		}

		/// <summary>
		/// Returns the int table filled by toInt in the constructor.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, int> _get_tutorialSessionListeners() {
			return this._tutorialSessionListeners;
		}

		protected global::System.Collections.Generic.Dictionary<string, UnitDef> _get_units() {
			return this._units;
		}

		protected UpgradeMineDef _get_upgradeMineSettings() {
			return this._upgradeMineSettings;
		}

		/// <summary>
		/// Returns the string array built last in the constructor, in source order.
		/// </summary>
		protected string[] _get_videoOfferPrizePacks() {
			return this._videoOfferPrizePacks;
		}
	}
}
